/*
 * Movement direction for speed actions; Stop is 1, between Left at 0 and Right at 2.
 */
namespace VisualRadioPlugin.Drivers.Panasonic
{
    public enum SpeedActionType
    {
        Left,
        Stop,
        Right
    }
}
