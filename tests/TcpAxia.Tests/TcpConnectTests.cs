using System;
using System.Collections.Concurrent;
using System.Text;
using GalroTor.Connection.AxiaNode;
using GalroTor.Connection.Plugins;
using Host;
using Solrovan.Events;
using Xunit;

namespace TcpAxia.Tests
{
    /// <summary>
    /// One host with a TcpConnect plug-in linked to a device of the test's own.
    /// </summary>
    public sealed class TcpConnectFixture : IDisposable
    {
        public readonly Peer Device = new Peer();
        public readonly PluginHost Host = new PluginHost();
        public readonly Catcher Tester;
        public readonly IEvent State;

        public TcpConnectFixture()
        {
            Tester = new Catcher("tester");
            Tester.Connection.Subscribe("CONNECTION_STATE", null, "tcp1");
            Tester.Connection.Subscribe("ON_DATA_RECEIVE", null, "tcp1");
            Host.Start(new[]
            {
                "[tcp1] GalroTor.Plugins.TcpConnect, GalroTor011",
                "Address 127.0.0.1:" + Device.Port,
                "Terminator 0D0A",
                "WriteToLog ASCII",
            });
            // The link's loop makes its first attempt after 10 s.
            Device.Accept(20000);
            State = Tester.Next("CONNECTION_STATE");
        }

        public void Dispose()
        {
            Host.Dispose();
            Device.Dispose();
        }
    }

    public class TcpConnectTests : IClassFixture<TcpConnectFixture>
    {
        private readonly TcpConnectFixture f;

        public TcpConnectTests(TcpConnectFixture fixture)
        {
            f = fixture;
        }

        private string NextData()
        {
            return Encoding.ASCII.GetString((byte[])f.Tester.Next("ON_DATA_RECEIVE").GetValue("Data"));
        }

        [Fact]
        public void SendDataGoesOutWithTerminatorAndAnswerComesBackSplit()
        {
            Assert.Empty(f.Host.Errors);
            Assert.Equal(1, f.State.GetValue("Connected"));

            var evt = EventManager.CreateDigiEvent();
            evt.Type = "SEND_DATA";
            evt.Receiver = "tcp1";
            evt.Sender = "tester";
            evt.SetValue("Data", Encoding.ASCII.GetBytes("PING"));
            Assert.True(EventManager.FireEvent(evt));
            Assert.Equal("PING\r\n", f.Device.ReadUntil("\r\n"));
            f.Tester.Next("OK");

            f.Device.Write("AB\r\nCD\r\n");
            string first;
            while ((first = NextData()) != "AB")
            {
                // lines another test had the device send
            }
            Assert.Equal("CD", NextData());
        }

        [Fact]
        public void AxiaNodeClientGathersBeginEndContainer()
        {
            using (var client = new AxiaNodeTcpConnectClient("axia_client", "MAIN", "tcp1"))
            {
                var got = new BlockingCollection<string[]>();
                client.ReceiveContainer += items => got.Add(items);

                // A link without a terminator hands on the node's reply in one chunk ...
                var evt = EventManager.CreateDigiEvent();
                evt.Type = "ON_DATA_RECEIVE";
                evt.Sender = "tcp1";
                evt.SetValue("Data", Encoding.ASCII.GetBytes("BEGIN\r\nDST 2 ADDR:\"239.192.0.13\"\r\nEND\r\n"));
                Assert.True(EventManager.FireEvent(evt));
                Assert.True(got.TryTake(out var container, 10000));
                Assert.Equal(new[] { "BEGIN", "DST 2 ADDR:\"239.192.0.13\"", "END" }, container);

                // ... this one line by line.
                Assert.True(client.CmdDST());
                Assert.Equal("DST\r\n", f.Device.ReadUntil("\r\n"));
                f.Device.Write("BEGIN\r\nDST 1 ADDR:\"239.192.0.12\"\r\nEND\r\n");

                Assert.True(got.TryTake(out container, 10000));
                Assert.Equal(new[] { "BEGIN", "DST 1 ADDR:\"239.192.0.12\"", "END" }, container);
            }
        }

        [Fact]
        public void ClientThatAnswersFromItsReceiveHandlerSendsAtOnce()
        {
            using (var client = new TcpConnectClient("echo_client", "MAIN", "tcp1"))
            {
                var sent = new BlockingCollection<bool>();
                client.Receive += data => sent.Add(client.Send(Encoding.ASCII.GetBytes("ECHO " + Encoding.ASCII.GetString(data))));
                f.Device.Write("HELLO\r\n");
                Assert.True(sent.TryTake(out var ok, 10000));
                Assert.True(ok);
                Assert.Equal("ECHO HELLO\r\n", f.Device.ReadUntil("\r\n"));
            }
        }
    }
}
