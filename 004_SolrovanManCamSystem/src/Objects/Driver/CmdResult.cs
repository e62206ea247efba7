/*
 * CmdResult pairs a device command with its result; CameraControlDriver unpacks both fields when
 * relaying to subscribers.
 */
namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class CmdResult
    {
        public CmdResult(DeviceCommand devCmd, DeviceCommandResult cmdResult)
        {
            DeviceCommand = devCmd;
            DeviceCommandResult = cmdResult;
        }

        public DeviceCommand DeviceCommand { get; set; }

        public DeviceCommandResult DeviceCommandResult { get; set; }
    }
}
