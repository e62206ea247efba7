using System;

namespace VisualRadioPlugin.Utils.EventManagers.Events
{
    /// <summary>
    /// Base of the plug-in's local events: sender, type and the Guid that ties a reply to its
    /// request (a new one where none is given).
    /// </summary>
    public abstract class BaseLocalEvent : ILocalEvent
    {
        protected BaseLocalEvent(object sender, LocalEventType type, Guid? guid)
        {
            Sender = sender;
            Type = type;
            Guid = guid ?? Guid.NewGuid();
        }

        public Guid Guid { get; }
        public object Sender { get; set; }
        public LocalEventType Type { get; }

        public virtual string GetDescription()
        {
            return $"{GetType().Name} - {Type}";
        }
    }
}
