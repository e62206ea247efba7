/*
 * Shutter actions for IDeviceDriver; Up is 0, so it is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum CameraShutterType
    {
        Up,
        Down,
        Auto,
        Manual
    }
}
