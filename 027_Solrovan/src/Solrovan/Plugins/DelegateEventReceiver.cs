/*
 * Turns one delegate into an event endpoint. Every event delivered to it is accepted and passed to
 * the delegate, whose return value becomes the reply. The first Subscribe opens the connection
 * through the environment's event manager, and later Subscribe calls reuse it. After Disconnect
 * drops the connection, the next Subscribe connects again.
 */
namespace Solrovan.Plugins
{
    using Solrovan.Events;
    using System;

    public class DelegateEventReceiver : IEventEndPoint
    {
        private IEventServerConnection Connection;
        private OnEventDelegate eventDelegate;
        private string ModuleName;
        private string NotifyThreadName;

        public DelegateEventReceiver(OnEventDelegate event_delegate, string module_name = null, string notify_thread = null)
        {
            // Defaults are applied before validation, so only an explicitly empty module name
            // fails; a null name becomes "DER:" plus a fresh Guid, which differs per instance.
            this.NotifyThreadName = notify_thread ?? "DelegateEventReceiver";
            this.ModuleName = module_name ?? ("DER:" + Guid.NewGuid().ToString());
            this.eventDelegate = event_delegate;
            if (string.IsNullOrEmpty(this.ModuleName))
            {
                throw new DigiException("Module address should by specified");
            }
            if (this.eventDelegate == null)
            {
                throw new DigiException("Delegate should by specified");
            }
        }

        public void Disconnect()
        {
            if (this.Connection != null)
            {
                this.Connection.Disconnect();
                this.Connection = null;
            }
        }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent incoming)
        {
            return this.eventDelegate(incoming);
        }

        public void Subscribe(string evt, string receiver, string sender, string host)
        {
            if (this.Connection == null)
            {
                this.Connection = D23Environment.EventManagerImpl.Connect(this, this.NotifyThreadName);
            }
            this.Connection.Subscribe(evt, receiver, sender, host);
        }

        public bool CheckConnection
        {
            get
            {
                // False before the first Subscribe and after Disconnect.
                return ((this.Connection != null) && this.Connection.Connected);
            }
        }

        public string EventEndPointName
        {
            get
            {
                return this.ModuleName;
            }
        }
    }
}
