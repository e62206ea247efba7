/*
 * Pan and tilt moves for IDeviceDriver.MoveDevice; Up is 0, so it is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum CameraMoveType
    {
        Up,
        Down,
        Left,
        Right,
        Stop,
        Home
    }
}
