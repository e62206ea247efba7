/*
 * Disposable handler that subscribes to an event server connection, receives its events and names
 * its sender.
 */
using System;
using Solrovan.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers
{
    public interface IDjinSubscriber : IDisposable
    {
        string Sender { get; }


        void OnEvent(IEvent evt);

        void Subscribe(IEventServerConnection connection);
    }
}
