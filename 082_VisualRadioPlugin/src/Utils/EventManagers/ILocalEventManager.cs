/*
 * Contract that registers and removes subscribers and delivers events through FireEvent;
 * disposable.
 */
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.EventManagers
{
    public interface ILocalEventManager : System.IDisposable
    {
        void Subscribe(ILocalEventSubscriber subscriber);
        void Unsubscribe(ILocalEventSubscriber subscriber);

        void FireEvent(ILocalEvent evt);
    }
}
