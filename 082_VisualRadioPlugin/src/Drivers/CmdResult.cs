/*
 * Immutable pair of a device command and its outcome, the payload handed to ICallbackReceived
 * listeners.
 */
namespace VisualRadioPlugin.Drivers
{
	public class CmdResult
	{
		public DeviceCommand DeviceCommand { get; }
		public DeviceCommandResult DeviceCommandResult { get; }

		public CmdResult(DeviceCommand devCmd, DeviceCommandResult cmdResult)
		{
			this.DeviceCommand = devCmd;
			this.DeviceCommandResult = cmdResult;
		}
	}
}
