/*
 * Named, disposable receiver of events passed to OnLocalEvent.
 */
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.Utils.EventManagers
{
    public interface ILocalEventSubscriber : System.IDisposable
    {
        string LocalSubscriberName { get; }

        void OnLocalEvent(ILocalEvent incoming);
    }
}
