/*
 * Action that names a device and one of its presets by id.
 */
namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
	public interface IDeviceBaseAction
	{
		int DeviceId { get; }

		int PresetId { get; }
	}
}
