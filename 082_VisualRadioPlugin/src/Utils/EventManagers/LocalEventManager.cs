using System;
using System.Collections.Generic;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.EventManagers
{
    /// <summary>
    /// The plug-in's local event bus: an event is handed to every subscriber, in the order they
    /// subscribed, on the thread that fires it. A subscriber that throws is logged and the others
    /// still get the event.
    /// </summary>
    public class LocalEventManager : ILocalEventManager
    {
        private readonly List<ILocalEventSubscriber> _subscribers = new List<ILocalEventSubscriber>();
        private readonly object _lock = new object();

        public void Subscribe(ILocalEventSubscriber subscriber)
        {
            lock (_lock)
                if (!_subscribers.Contains(subscriber))
                    _subscribers.Add(subscriber);
        }

        public void Unsubscribe(ILocalEventSubscriber subscriber)
        {
            lock (_lock)
                _subscribers.Remove(subscriber);
        }

        public void FireEvent(ILocalEvent evt)
        {
            ILocalEventSubscriber[] subscribers;
            lock (_lock)
                subscribers = _subscribers.ToArray();

            foreach (var subscriber in subscribers)
            {
                try
                {
                    subscriber.OnLocalEvent(evt);
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                }
            }
        }

        public void Dispose()
        {
            lock (_lock)
                _subscribers.Clear();
        }
    }
}
