using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Solrovan.Events;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TcpAxia.Tests
{
    /// <summary>
    /// A device or node of the test's own: one listener on 127.0.0.1 that takes one client.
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

        public Socket Accept(int timeout_ms)
        {
            var accept = _listener.AcceptSocketAsync();
            if (!accept.Wait(timeout_ms))
                throw new TimeoutException("no client connected");
            _client?.Close();
            _client = accept.Result;
            _client.ReceiveTimeout = 10000;
            _received.Clear();
            return _client;
        }

        /// <summary>
        /// Reads until the received text holds the marker; returns the text up to and with it.
        /// </summary>
        public string ReadUntil(string marker)
        {
            var buf = new byte[1024];
            while (true)
            {
                var text = Encoding.UTF8.GetString(_received.ToArray());
                int at = text.IndexOf(marker, StringComparison.Ordinal);
                if (at >= 0)
                {
                    var upto = text.Substring(0, at + marker.Length);
                    _received.RemoveRange(0, Encoding.UTF8.GetByteCount(upto));
                    return upto;
                }
                int n = _client.Receive(buf);
                if (n == 0)
                    throw new IOException("peer closed");
                _received.AddRange(new ArraySegment<byte>(buf, 0, n));
            }
        }

        /// <summary>
        /// True when the client closes the link within the time.
        /// </summary>
        public bool ClosedWithin(int timeout_ms)
        {
            return _client.Poll(timeout_ms * 1000, SelectMode.SelectRead) && _client.Available == 0;
        }

        public void Write(string text)
        {
            _client.Send(Encoding.UTF8.GetBytes(text));
        }

        public void Dispose()
        {
            _client?.Close();
            _listener.Stop();
        }
    }

    /// <summary>
    /// A bus end point of the test's own that collects the events it gets.
    /// </summary>
    public sealed class Catcher : IEventEndPoint
    {
        public readonly BlockingCollection<IEvent> Events = new BlockingCollection<IEvent>();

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
            Events.Add(incoming);
            return null;
        }

        /// <summary>
        /// The next event of the type, skipping others.
        /// </summary>
        public IEvent Next(string type, int timeout_ms = 15000)
        {
            var end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (Events.TryTake(out var evt, Math.Max(0, (int)(end - DateTime.Now).TotalMilliseconds)))
                if (evt.Type == type)
                    return evt;
            throw new TimeoutException("no " + type);
        }
    }
}
