// Stand-in for the host's event server: an in-process bus behind 049's EventManager. Each
// connection has its own notification thread; events reach the end point named as their
// receiver and every connection whose subscription matches.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solrovan.Events;

namespace Host
{
    public class EventBus : IEventManager
    {
        public const string HostConnected = "HOST_CONNECTED";

        private readonly List<Connection> _connections = new List<Connection>();

        public string HostName => Environment.MachineName;

        public IEvent CreateDigiEvent()
        {
            return new HostEvent();
        }

        /// <summary>
        /// Queues the event for each target; false when nobody takes it.
        /// </summary>
        public bool FireEvent(IEvent evt)
        {
            var targets = TargetsOf(evt);
            foreach (var c in targets)
            {
                // Each receiver gets its own copy, as if the event had crossed the network.
                var copy = (IEvent)evt.Clone();
                c.Post(() => Deliver(c, copy, true));
            }
            return targets.Count > 0;
        }

        /// <summary>
        /// Delivers to the targets in turn and returns the first reply, or null when none
        /// answers within the timeout.
        /// </summary>
        public IEvent SendEvent(IEvent evt, int timeout_ms = 10000)
        {
            foreach (var c in TargetsOf(evt))
            {
                var copy = (IEvent)evt.Clone();
                IEvent reply;
                if (c.IsCurrentThread)
                    reply = Deliver(c, copy, false);
                else
                {
                    var done = new TaskCompletionSource<IEvent>();
                    c.Post(() => done.TrySetResult(Deliver(c, copy, false)));
                    reply = done.Task.Wait(timeout_ms) ? done.Task.Result : null;
                }
                if (reply != null)
                    return reply;
            }
            return null;
        }

        public IEventServerConnection Connect(IEventEndPoint target, string notification_thread_name)
        {
            var c = new Connection(this, target, notification_thread_name);
            lock (_connections)
                _connections.Add(c);
            return c;
        }

        public void DisableLog(string evt_type, string sender, string receiver)
        {
        }

        /// <summary>
        /// Stops every connection's thread.
        /// </summary>
        public void Shutdown()
        {
            Connection[] all;
            lock (_connections)
                all = _connections.ToArray();
            foreach (var c in all)
                c.Disconnect();
        }

        private List<Connection> TargetsOf(IEvent evt)
        {
            var receiver = Module(evt.Receiver);
            lock (_connections)
                return _connections.Where(c => c.Connected && (c.Name == receiver || c.Matches(evt))).ToList();
        }

        private IEvent Deliver(Connection c, IEvent evt, bool fire)
        {
            try
            {
                // OnAcceptEvent sees the event first; false passes it on (049's IEventEndPoint), so OnEvent follows.
                c.Target.OnAcceptEvent(evt);
                var reply = c.Target.OnEvent(evt);
                if (reply != null && fire)
                {
                    // The answer to a fired event goes back to its sender.
                    if (string.IsNullOrEmpty(reply.Receiver))
                        reply.Receiver = evt.Sender;
                    if (string.IsNullOrEmpty(reply.Sender))
                        reply.Sender = c.Name;
                    FireEvent(reply);
                }
                return reply;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("Event {0} to {1} failed: {2}", evt, c.Name, ex);
                return null;
            }
        }

        private void Remove(Connection c)
        {
            lock (_connections)
                _connections.Remove(c);
        }

        /// <summary>
        /// The module part of an address: "/host.module" gives "module".
        /// </summary>
        internal static string Module(string address)
        {
            return string.IsNullOrEmpty(address) ? address : new EvtAddress(address).Module;
        }

        private class Subscription
        {
            public string Type, Receiver, Sender;
        }

        public class Connection : IEventServerConnection
        {
            private readonly EventBus _bus;
            private readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
            private readonly List<Subscription> _subscriptions = new List<Subscription>();
            private readonly Thread _thread;

            public Connection(EventBus bus, IEventEndPoint target, string thread_name)
            {
                _bus = bus;
                Target = target;
                _thread = new Thread(Run) { IsBackground = true, Name = thread_name };
                _thread.Start();
                Connected = true;
            }

            public IEventEndPoint Target { get; private set; }

            /// <summary>
            /// The end point's name; read at each delivery, since a plug-in may name itself
            /// after its site is set.
            /// </summary>
            public string Name
            {
                get
                {
                    try { return Target.EventEndPointName; }
                    catch (NullReferenceException) { return null; }
                }
            }

            public bool Connected { get; private set; }

            public bool IsCurrentThread => Thread.CurrentThread == _thread;

            public void Disconnect()
            {
                if (!Connected)
                    return;
                Connected = false;
                _bus.Remove(this);
                _queue.CompleteAdding();
            }

            public void Subscribe(string type, string receiver, string sender, string host_name)
            {
                Subscribe(type, receiver, sender);
            }

            /// <summary>
            /// A null or empty argument matches anything; type "T" also matches "T:...".
            /// Subscribing to HOST_CONNECTED is answered at once, the host being connected.
            /// </summary>
            public void Subscribe(string type, string receiver, string sender)
            {
                lock (_subscriptions)
                    _subscriptions.Add(new Subscription { Type = type, Receiver = Module(receiver), Sender = Module(sender) });
                if (type == HostConnected)
                {
                    var evt = _bus.CreateDigiEvent();
                    evt.Type = HostConnected;
                    evt.Receiver = Name;
                    Post(() => _bus.Deliver(this, evt, true));
                }
            }

            public void UnSubscribe()
            {
                lock (_subscriptions)
                    _subscriptions.Clear();
            }

            internal bool Matches(IEvent evt)
            {
                lock (_subscriptions)
                    return _subscriptions.Any(s =>
                        (string.IsNullOrEmpty(s.Type) || evt.Type == s.Type || (evt.Type != null && evt.Type.StartsWith(s.Type + ":")))
                        && (string.IsNullOrEmpty(s.Receiver) || s.Receiver == Module(evt.Receiver))
                        && (string.IsNullOrEmpty(s.Sender) || s.Sender == Module(evt.Sender)));
            }

            internal void Post(Action action)
            {
                try
                {
                    _queue.Add(action);
                }
                catch (InvalidOperationException)
                {
                    // disconnected
                }
            }

            private void Run()
            {
                foreach (var action in _queue.GetConsumingEnumerable())
                    action();
            }
        }
    }
}
