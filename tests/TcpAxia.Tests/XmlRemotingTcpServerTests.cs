using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using GalroTor.XMLRemoting;
using Xunit;

namespace TcpAxia.Tests
{
    /// <summary>
    /// GalroTor's (005) listener side: a host started as a server takes a link server's call.
    /// </summary>
    public class XmlRemotingTcpServerTests
    {
        private static XElement Read(Socket client)
        {
            var bytes = new System.Collections.Generic.List<byte>();
            var one = new byte[1];
            while (client.Receive(one) == 1 && one[0] != 0)
                bytes.Add(one[0]);
            return XElement.Parse(Encoding.UTF8.GetString(bytes.ToArray()));
        }

        private static void Write(Socket client, string xml)
        {
            client.Send(Encoding.UTF8.GetBytes(xml + "\0"));
        }

        [Fact]
        public void ServerAnswersTheHostHandshakeAndAnAskOfTheLinkServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var host = new XmlRemotingHost("PASCAL_CLIENT");
            var received = new BlockingCollection<XElement>();
            host.EventReceived += (XElement evt, out bool remove) => { received.Add(evt); remove = true; };
            host.Start("127.0.0.1", port, false);
            try
            {
                using (var client = new TcpClient())
                {
                    for (int i = 0; !client.Connected; i++)
                    {
                        try { client.Connect(IPAddress.Loopback, port); }
                        catch (SocketException) when (i < 50) { System.Threading.Thread.Sleep(100); }
                    }
                    client.Client.ReceiveTimeout = 10000;
                    Write(client.Client, "<root><Type>HOST</Type><HOST>LINKSERVER_HOST</HOST></root>");
                    Assert.Equal("PASCAL_CLIENT", Read(client.Client).Element("HOST").Value);

                    Write(client.Client, "<root><Type>ASK</Type><Id>7</Id><Cmd>OPEN</Cmd><Src>LINKSERVER_HOST</Src><Dst>PASCAL_CLIENT</Dst></root>");
                    var rep = Read(client.Client);
                    Assert.Equal("REP", rep.Element("Type").Value);
                    Assert.Equal("7", rep.Element("Id").Value);
                    Assert.Equal("LINKSERVER_HOST", rep.Element("Dst").Value);
                    Assert.Equal("PASCAL_CLIENT", rep.Element("Src").Value);
                    Assert.True(received.TryTake(out var ask, 10000));
                    Assert.Equal("OPEN", ask.Element("Cmd").Value);
                }
            }
            finally
            {
                host.Stop();
            }
        }

        /// <summary>
        /// A package that comes in two pieces, and two that come together, are each taken; the
        /// one a handler removes leaves the queue, the others stay in order.
        /// </summary>
        [Fact]
        public void PackagesThatComeInPiecesOrTogetherAreEachTaken()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var host = new XmlRemotingHost("PASCAL_CLIENT");
            var received = new BlockingCollection<string>();
            host.EventReceived += (XElement evt, out bool remove) => { received.Add(evt.Element("Cmd").Value); remove = evt.Element("Cmd").Value == "IDS"; };
            host.Start("127.0.0.1", port, false);
            try
            {
                using (var client = new TcpClient())
                {
                    for (int i = 0; !client.Connected; i++)
                    {
                        try { client.Connect(IPAddress.Loopback, port); }
                        catch (SocketException) when (i < 50) { System.Threading.Thread.Sleep(100); }
                    }
                    client.Client.ReceiveTimeout = 10000;
                    Write(client.Client, "<root><Type>HOST</Type><HOST>LINKSERVER_HOST</HOST></root>");
                    Read(client.Client);

                    client.Client.Send(Encoding.UTF8.GetBytes("<root><Type>EVT</Type><Cmd>OPEN</Cmd>"));
                    System.Threading.Thread.Sleep(300);
                    Write(client.Client, "<Src>LINKSERVER_HOST</Src></root>\0<root><Type>EVT</Type><Cmd>IDS</Cmd><Src>LINKSERVER_HOST</Src></root>"
                        + "\0<root><Type>EVT</Type><Cmd>SAVE</Cmd><Src>LINKSERVER_HOST</Src></root>");
                    foreach (var cmd in new[] { "OPEN", "IDS", "SAVE" })
                    {
                        Assert.True(received.TryTake(out var got, 10000));
                        Assert.Equal(cmd, got);
                    }
                    lock (host.ReceivedPackagesQueue)
                        Assert.Equal(new[] { "OPEN", "SAVE" }, host.ReceivedPackagesQueue.Select(p => p.Element("Cmd").Value));
                }
            }
            finally
            {
                host.Stop();
            }
        }
    }
}
