using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.HotKeyActions.Events
{
    /// <summary>
    /// A hot key that runs the action sequence number FastActionIndex (from 1) of those shown on
    /// the main screen.
    /// </summary>
    public class HotKeyFastActionEvent : BaseLocalEvent
    {
        public int FastActionIndex { get; }

        public HotKeyFastActionEvent(object sender, LocalEventType type, Guid? guid, int fast_action_index) : base(sender, type, guid)
        {
            FastActionIndex = fast_action_index;
        }
    }
}
