using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.HotKeyActions.Events
{
    /// <summary>
    /// A hot key that puts the scene's source number SourceIndex (from 1) on air.
    /// </summary>
    public class HotKeySourceEvent : BaseLocalEvent
    {
        public int SourceIndex { get; }

        public HotKeySourceEvent(object sender, LocalEventType type, Guid? guid, int source_index) : base(sender, type, guid)
        {
            SourceIndex = source_index;
        }
    }
}
