/*
 * Outcomes of a device command; Undefined is 0 and is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum DeviceCommandResult
    {
        Undefined = 0,
        DeviceDisabled,
        CommandNotFound,
        CommandComplete
    }
}
