/*
 * Iris actions for IDeviceDriver; Up is 0, so it is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum CameraIrisType
    {
        Up,
        Down,
        Auto,
        Manual
    }
}
