using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.Helpers
{
    public static class EventTypeHelpers
    {
        /// <summary>
        /// A handler's result as the type of its reply: true is Done, false is Failed.
        /// </summary>
        public static LocalEventType ToEventType(this bool result)
        {
            return result ? LocalEventType.Done : LocalEventType.Failed;
        }
    }
}
