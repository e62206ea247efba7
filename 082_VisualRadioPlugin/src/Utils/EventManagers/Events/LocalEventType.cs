/*
 * Event kinds; Info is 0 and is the default.
 */
namespace VisualRadioPlugin.Utils.EventManagers.Events
{
    public enum LocalEventType
    {
        Info,
        Request,
        Done,
        Failed
    }
}
