using System.Text;
using Host;
using Solrovan.Events;
using Xunit;

namespace TcpAxia.Tests
{
    public class TcpConnectReconnectTests
    {
        /// <summary>
        /// The device closes the link: the TcpConnect plug-in reports it down and calls again.
        /// </summary>
        [Fact]
        public void LinkThatTheDeviceDropsIsReportedAndConnectedAgain()
        {
            using (var device = new Peer())
            using (var host = new PluginHost())
            {
                var tester = new Catcher("tester");
                tester.Connection.Subscribe("CONNECTION_STATE", null, "tcp2");
                host.Start(new[] { "[tcp2] GalroTor.Plugins.TcpConnect, GalroTor011", "Address 127.0.0.1:" + device.Port });
                Assert.Empty(host.Errors);
                var link = device.Accept(20000);
                Assert.Equal(1, tester.Next("CONNECTION_STATE").GetValue("Connected"));

                link.Close();
                Assert.Equal(0, tester.Next("CONNECTION_STATE").GetValue("Connected"));
                device.Accept(25000);
                // The drop's error comes as another state with Connected 0 before the new link's.
                while (!Equals(tester.Next("CONNECTION_STATE").GetValue("Connected"), 1))
                {
                }
                tester.Connection.Disconnect();
            }
        }

        /// <summary>
        /// SEND_DATA after the device has gone: the send fails and the sender is answered ERROR
        /// with the reason.
        /// </summary>
        [Fact]
        public void SendDataToADeviceThatHasGoneIsAnsweredError()
        {
            using (var host = new PluginHost())
            {
                var tester = new Catcher("tester3");
                tester.Connection.Subscribe("CONNECTION_STATE", null, "tcp3");
                using (var device = new Peer())
                {
                    host.Start(new[] { "[tcp3] GalroTor.Plugins.TcpConnect, GalroTor011", "Address 127.0.0.1:" + device.Port });
                    Assert.Empty(host.Errors);
                    device.Accept(20000);
                    Assert.Equal(1, tester.Next("CONNECTION_STATE").GetValue("Connected"));
                }
                Assert.Equal(0, tester.Next("CONNECTION_STATE").GetValue("Connected"));

                var evt = EventManager.CreateDigiEvent();
                evt.Type = "SEND_DATA";
                evt.Receiver = "tcp3";
                evt.Sender = "tester3";
                evt.SetValue("Data", Encoding.ASCII.GetBytes("PING"));
                Assert.True(EventManager.FireEvent(evt));
                Assert.Contains("Socket is not connected", (string)tester.Next("ERROR").GetValue("description"));
                tester.Connection.Disconnect();
            }
        }
    }
}
