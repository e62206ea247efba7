/*
 * Client side of the event-bus TCP link. It listens for CONNECTION_STATE and ON_DATA_RECEIVE from
 * the endpoint named by address and sends SEND_DATA to it, so the socket itself lives in another
 * endpoint such as DoTcpConnect. OnEvent routes incoming events to the overridable OnReceive,
 * OnError and OnConnectedState, which raise the public events. _WaitEvent gates receiving and
 * sending so a data handler and a send do not overlap. _ReceiveThreadId lets a send made inside a
 * receive handler skip the gate that thread already holds.
 */
using System;
using Solrovan.Events;
using D3API.Common;
using System.Threading;
using Solrovan;

namespace GalroTor.Connection.Plugins
{
    public class TcpConnectClient : IEventEndPoint, IDisposable
    {
        public event TCPConnectionBytes.DataHandler Receive;
        public event Action<String> Error;
        public event Action<bool> ConnectionState;

        private IEventServerConnection EventSubscription;

        public String UniqueID;
        public String TCPConnectAddress;
        private SolrovanModuleId TCPConnectAddressMID;
        /// <summary>
        /// Starts signalled, so the first waiter passes; as an AutoResetEvent it lets one holder
        /// through per Set.
        /// </summary>
        protected AutoResetEvent _WaitEvent = new AutoResetEvent(true);
        protected string _LogEventID;
        /// <summary>
        /// Id of the thread currently inside OnReceive, or 0 when there is none.
        /// </summary>
        private volatile int _ReceiveThreadId;

        public TcpConnectClient(String uniqueID, String log_event_id, String address)
        {
            UniqueID = uniqueID;
            TCPConnectAddress = address;
            _LogEventID = log_event_id;
            if (string.IsNullOrEmpty(_LogEventID))
                _LogEventID = "MAIN";

            EventSubscription = EventManager.Connect(this);
            // The address is parsed into an event address and an optional host. Both events are
            // then subscribed from that endpoint, limited to that host when one is given.
            if (!String.IsNullOrEmpty(address))
                TCPConnectAddressMID = new SolrovanModuleId(address);
            if (string.IsNullOrEmpty(TCPConnectAddressMID.Host))
            {
                EventSubscription.Subscribe("CONNECTION_STATE", null, TCPConnectAddressMID.EventAddress);
                EventSubscription.Subscribe("ON_DATA_RECEIVE", null, TCPConnectAddressMID.EventAddress);
            }
            else
            {
                EventSubscription.Subscribe("CONNECTION_STATE", null, TCPConnectAddressMID.EventAddress, TCPConnectAddressMID.Host);
                EventSubscription.Subscribe("ON_DATA_RECEIVE", null, TCPConnectAddressMID.EventAddress, TCPConnectAddressMID.Host);
            }
        }

        public string EventEndPointName { get { return UniqueID; } }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        /// <summary>
        /// Always returns null, so no reply event goes back to the sender.
        /// </summary>
        public IEvent OnEvent(IEvent incoming)
        {
            switch (incoming.Type)
            {
                case "ERROR":
                    String description = (String)incoming.GetValue("description");
                    OnError(description);
                    break;
                case "CONNECTION_STATE":
                    // DoTcpConnect sends Connected as an int (1 or 0).
                    uint connect_state = Convert.ToUInt32(incoming.GetValue("Connected"));
                    OnConnectedState(connect_state == 1);

                    Object error = incoming.GetValue("Error");
                    if (error != null)
                        OnError((string)error);
                    break;
                case "ON_DATA_RECEIVE":
                    OnReceive((byte[])incoming.GetValue("Data"));
                    break;
            }
            return null;
        }

        /// <summary>
        /// Waits up to 5 s for the gate. If the gate is not free, the data is not delivered, but
        /// finally still sets the gate.
        /// </summary>
        protected virtual void OnReceive(byte[] data)
        {
            try
            {
                if (!_WaitEvent.WaitOne(5000))
                    return;
                _ReceiveThreadId = Thread.CurrentThread.ManagedThreadId;

                if (Receive != null)
                    Receive.Invoke(data);
            }
            finally
            {
                // Clears the id only if this thread is the one that set it.
                if (_ReceiveThreadId == Thread.CurrentThread.ManagedThreadId)
                    _ReceiveThreadId = 0;
                _WaitEvent.Set();
            }
        }

        protected virtual void OnError(string message)
        {
            if (Error != null)
                Error.Invoke(message);
        }

        protected virtual void OnConnectedState(bool state)
        {
            if (ConnectionState != null)
                ConnectionState.Invoke(state);
        }

        public void Dispose()
        {
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        /// <summary>
        /// Fires SEND_DATA to TCPConnectAddress and returns FireEvent's result. It returns false
        /// for null data or when the gate is not taken within 5 s.
        /// </summary>
        public bool Send(byte[] data)
        {
            if (data == null)
                return false;
            // True when Send is called from a Receive handler on the thread that holds the gate.
            bool reentered = _ReceiveThreadId == Thread.CurrentThread.ManagedThreadId;
            try
            {
                // Waits up to 5 s for the gate unless this thread already holds it in OnReceive.
                // Any other send sets the gate when it ends, even after a timed-out wait, which
                // frees the gate that AxiaNodeTcpConnectClient holds from BEGIN to END.
                if (!reentered && !_WaitEvent.WaitOne(5000))
                    return false;

                IEvent evt = EventManager.CreateDigiEvent();
                evt.Type = "SEND_DATA";
                evt.Receiver = TCPConnectAddress;
                evt.Sender = UniqueID;
                evt.SetValue("Data", data);
                return EventManager.FireEvent(evt);
            }
            finally
            {
                if (!reentered)
                    _WaitEvent.Set();
            }
        }
    }
}
