using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Solrovan.Events;

// The host facades and the event bus are process-wide: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace InfoSources.Tests
{
    /// <summary>
    /// An Axia node of the test's own: one listener on 127.0.0.1 that takes one client.
    /// </summary>
    public sealed class Peer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private Socket _client;
        private readonly List<byte> _received = new List<byte>();

        public Peer()
        {
            _listener.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public void Accept(int timeout_ms)
        {
            var accept = _listener.AcceptSocketAsync();
            if (!accept.Wait(timeout_ms))
                throw new TimeoutException("no client connected");
            _client = accept.Result;
            _client.ReceiveTimeout = 10000;
        }

        /// <summary>
        /// Reads until the received text holds the marker; returns the text up to and with it.
        /// </summary>
        public string ReadUntil(string marker)
        {
            var buf = new byte[1024];
            while (true)
            {
                var text = Encoding.ASCII.GetString(_received.ToArray());
                int at = text.IndexOf(marker, StringComparison.Ordinal);
                if (at >= 0)
                {
                    _received.RemoveRange(0, at + marker.Length);
                    return text.Substring(0, at + marker.Length);
                }
                int n = _client.Receive(buf);
                if (n == 0)
                    throw new IOException("peer closed");
                _received.AddRange(new ArraySegment<byte>(buf, 0, n));
            }
        }

        public void Write(string text)
        {
            _client.Send(Encoding.ASCII.GetBytes(text));
        }

        public void Dispose()
        {
            _client?.Close();
            _listener.Stop();
        }
    }

    /// <summary>
    /// A bus end point of the test's own (a player, a commutator, a panel) that collects the
    /// events it gets.
    /// </summary>
    public sealed class Catcher : IEventEndPoint
    {
        private readonly BlockingCollection<IEvent> _events = new BlockingCollection<IEvent>();

        public Catcher(string name)
        {
            EventEndPointName = name;
            Connection = EventManager.Connect(this, name);
        }

        public IEventServerConnection Connection { get; }
        public string EventEndPointName { get; }
        public bool OnAcceptEvent(IEvent evt) => true;

        public IEvent OnEvent(IEvent incoming)
        {
            _events.Add(incoming);
            return null;
        }

        /// <summary>
        /// The next event that fits, skipping others.
        /// </summary>
        public IEvent Next(Func<IEvent, bool> fits, int timeout_ms = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (_events.TryTake(out var evt, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (fits(evt))
                    return evt;
            throw new TimeoutException("no such event");
        }

        public IEvent Next(string type, int timeout_ms = 15000)
        {
            return Next(e => e.Type == type, timeout_ms);
        }

        public static IEvent Fire(string type, string sender, string receiver)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Sender = sender;
            evt.Receiver = receiver;
            return evt;
        }
    }
}
