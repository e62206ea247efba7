/*
 * Focus actions for IDeviceDriver.SetFocus; None is 0 and is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum CameraFocusType
    {
        None = 0,
        Up,
        Down,
        Auto,
        Manual,
        /// <summary>
        /// Implicit counting already gives Stop 5, so adding a member before Stop would give two
        /// members the value 5.
        /// </summary>
        Stop = 5
    }
}
