using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 that keeps each request as "METHOD path body" and answers
    /// 200 with the text the test gives for it.
    /// </summary>
    public class HttpPeer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly Func<string, string> _answer;
        private readonly string _headers;
        public readonly BlockingCollection<string> Requests = new BlockingCollection<string>();

        public HttpPeer(Func<string, string> answer = null, string headers = "")
        {
            _answer = answer ?? (r => "OK");
            _headers = headers;
            _listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = _listener.AcceptTcpClient();
                        Task.Run(() => Serve(client));
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private void Serve(TcpClient client)
        {
            using (client)
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8);
                var request = reader.ReadLine();
                int length = 0;
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        length = int.Parse(line.Substring(15).Trim());
                var body = new char[length];
                int read = 0;
                while (read < length)
                    read += reader.Read(body, read, length - read);
                var text = request.Substring(0, request.LastIndexOf(' ')) + (length > 0 ? " " + new string(body) : "");
                Requests.Add(text);
                var answer = Encoding.UTF8.GetBytes(_answer(text));
                var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + answer.Length + "\r\n" + _headers + "Connection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(answer, 0, answer.Length);
            }
        }

        /// <summary>
        /// The next request that contains the text, skipping others.
        /// </summary>
        public string Next(string part)
        {
            string found = null;
            if (!ManCamHost.PumpUntil(() =>
            {
                string request;
                while (found == null && Requests.TryTake(out request))
                    if (request.Contains(part))
                        found = request;
                return found != null;
            }, 10000))
                throw new TimeoutException("no request with " + part);
            return found;
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    /// <summary>
    /// A TCP listener on 127.0.0.1 that keeps all it receives (bytes as Latin-1 text), greets each
    /// connection and answers each received line with the text the test gives (null: nothing).
    /// </summary>
    public class TcpPeer : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly StringBuilder _received = new StringBuilder();
        private readonly ConcurrentBag<TcpClient> _clients = new ConcurrentBag<TcpClient>();
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        public TcpPeer(string greeting = "", Func<string, string> answer = null)
        {
            _listener.Start();
            Task.Run(() =>
            {
                try
                {
                    while (true)
                    {
                        var client = _listener.AcceptTcpClient();
                        _clients.Add(client);
                        Task.Run(() => Serve(client, greeting, answer));
                    }
                }
                catch (SocketException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            });
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public string Received
        {
            get { lock (_received) return _received.ToString(); }
        }

        private void Serve(TcpClient client, string greeting, Func<string, string> answer)
        {
            try
            {
                var stream = client.GetStream();
                var hello = Latin1.GetBytes(greeting);
                stream.Write(hello, 0, hello.Length);
                var buffer = new byte[1024];
                var line = new StringBuilder();
                int count;
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    var text = Latin1.GetString(buffer, 0, count);
                    lock (_received)
                        _received.Append(text);
                    foreach (var ch in text)
                    {
                        if (ch != '\n')
                        {
                            line.Append(ch);
                            continue;
                        }
                        var reply = answer == null ? null : answer(line.ToString().TrimEnd('\r'));
                        line.Clear();
                        if (reply != null)
                        {
                            var bytes = Latin1.GetBytes(reply);
                            stream.Write(bytes, 0, bytes.Length);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Waits for a connection, then closes every connection so far, as a peer that goes away.
        /// </summary>
        public void Drop()
        {
            Assert.True(ManCamHost.PumpUntil(() => !_clients.IsEmpty));
            TcpClient client;
            while (_clients.TryTake(out client))
                client.Close();
        }

        public bool WaitFor(string part)
        {
            return ManCamHost.PumpUntil(() => Received.Contains(part));
        }

        public static string Hex(string latin1)
        {
            return string.Join(" ", Latin1.GetBytes(latin1).Select(b => b.ToString("X2")));
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
