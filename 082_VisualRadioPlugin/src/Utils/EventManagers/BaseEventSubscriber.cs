using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.EventManagers
{
    /// <summary>
    /// A subscriber of the local event manager: subscribed when created, unsubscribed when
    /// disposed.
    /// </summary>
    public abstract class BaseEventSubscriber : ILocalEventSubscriber
    {
        protected ILocalEventManager EventManager { get; }

        protected BaseEventSubscriber(ILocalEventManager event_manager)
        {
            EventManager = event_manager;
            EventManager.Subscribe(this);
        }

        public abstract string LocalSubscriberName { get; }

        public abstract void OnLocalEvent(ILocalEvent incoming);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                EventManager.Unsubscribe(this);
        }
    }
}
