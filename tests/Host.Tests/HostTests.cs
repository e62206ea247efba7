using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections.Concurrent;
using Host;
using Solrovan;
using Solrovan.Events;
using Xunit;

namespace Host.Tests
{
    public class HostTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// An end point of the test's own that keeps what it is sent.
        /// </summary>
        private class Asker : IEventEndPoint
        {
            public readonly BlockingCollection<IEvent> Got = new BlockingCollection<IEvent>();
            public string EventEndPointName => "Asker";
            public bool OnAcceptEvent(IEvent evt) { return true; }
            public IEvent OnEvent(IEvent incoming) { Got.Add(incoming); return null; }

            public IEvent Next()
            {
                IEvent evt;
                Assert.True(Got.TryTake(out evt, 5000), "no event");
                return evt;
            }
        }

        private static void Send(string type, string receiver, Action<IEvent> fill = null)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Receiver = receiver;
            evt.Sender = "Asker";
            fill?.Invoke(evt);
            Assert.True(EventManager.FireEvent(evt));
        }

        [Fact]
        public void ValueServerStoresAnswersAndListsValues()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063" });
            var asker = new Asker();
            var connection = EventManager.Connect(asker, "Asker");

            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "News at 9"));
            Send("GET_VALUE:TITLE", "ValueServer");
            var answer = asker.Next();
            Assert.Equal(("SET_VALUE:TITLE", "News at 9", "ValueServer"), (answer.Type, answer.GetValue("TEXT"), answer.Sender));

            Send("GET_INFO", "ValueServer");
            var info = asker.Next();
            Assert.Equal("SET_INFO", info.Type);
            Assert.Contains("TITLE", info.OfType<IValueContainer>().Select(v => v.GetValue("ValueId")));

            Send("SET_VALUE_OPTIONS", "ValueServer", e => { e.SetValue("ValueId", "TITLE"); e.SetValue("StoreValue", 0); });
            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "Weather"));
            Send("GET_VALUE:TITLE", "ValueServer");
            answer = asker.Next();
            Assert.Equal(("SET_VALUE:TITLE", null), (answer.Type, answer.GetValue("TEXT")));
            connection.Disconnect();
        }

        [Fact]
        public void ValueServerListsOnlyTheValuesThatHoldTheInfoCondition()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063" });
            var asker = new Asker();
            var connection = EventManager.Connect(asker, "Asker");

            Send("SET_VALUE:ROUTE", "ValueServer", e => e.CreateNode("NODE1").CreateNode("TTNODE12").SetValue("TEST", "HELLO_12!"));
            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "News at 9"));
            Send("GET_INFO", "ValueServer", e => e.SetValue("Condition", "NODE1\\TTNODE12"));

            var info = asker.Next();
            Assert.Equal(new object[] { "ROUTE" }, info.OfType<IValueContainer>().Select(v => v.GetValue("ValueId")));
            connection.Disconnect();
        }

        private static void PlayerPlays(string artist, string title, MediaType type)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "NOTIFY";
            evt.Sender = "PLAYER1";
            evt.Receiver = "ProStream";
            var progress = evt.CreateNode("PROGRESS");
            progress.SetValue("ELEMS", 1);
            var elem = progress.CreateNode("ELEM_0");
            elem.SetValue("NAME", title);
            elem.SetValue("ARTIST", artist);
            elem.SetValue("ELEM_TYPE", (int)type);
            Assert.True(EventManager.FireEvent(evt));
        }

        [Fact]
        public void ProStreamPushesNowPlayingToOmnia()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + port, "player PLAYER1", "metadata_elems MUSIC", "type omnia" });

            PlayerPlays("Jingle", "Station ID", MediaType.eJingles);
            PlayerPlays("Artist A", "Song B", MediaType.eMusic);

            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            string xml;
            using (var client = accept.Result)
                xml = new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd();
            listener.Stop();
            Assert.Contains("<ARTIST><![CDATA[Artist A]]></ARTIST><TITLE><![CDATA[Song B]]></TITLE>", xml);
        }

        [Fact]
        public void ProStreamServesNowPlayingToSound4()
        {
            int port = FreePort();
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + port, "player PLAYER1", "metadata_elems MUSIC", "type sound4" });

            PlayerPlays("Artist A", "Song B", MediaType.eMusic);
            string xml = null;
            for (int i = 0; i < 50 && (xml == null || !xml.Contains("Song B")); i++)
            {
                Thread.Sleep(100);
                xml = new WebClient().DownloadString($"http://127.0.0.1:{port}/metadata");
            }
            Assert.Contains("<TITLE><![CDATA[Song B]]></TITLE>", xml);
        }

        [Fact]
        public void ProStreamClosesTheConnectionAfterItsAnswer()
        {
            int port = FreePort();
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + port, "player PLAYER1", "type sound4" });

            using (var client = new TcpClient("127.0.0.1", port))
            {
                client.ReceiveTimeout = 5000;
                var request = Encoding.ASCII.GetBytes($"GET /metadata HTTP/1.0\r\nHost: 127.0.0.1:{port}\r\n\r\n");
                client.GetStream().Write(request, 0, request.Length);
                // The answer ends where the server closes the connection.
                var answer = new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd();
                Assert.Contains("<nowplaying>", answer);
            }
        }
    }
}
