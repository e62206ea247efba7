/*
 * Exposure mode states; None is 0 and is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum StateMode
    {
        None,
        Auto,
        Manual
    }
}
