/*
 * Direction of a value step; Increment is 0 and is the default.
 */
namespace VisualRadioPlugin.Drivers
{
    public enum ValueChangeType
    {
        Increment,
        Decrement
    }
}
