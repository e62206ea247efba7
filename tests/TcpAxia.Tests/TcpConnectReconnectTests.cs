using System.Text;
using System.Threading;
using Host;
using Solrovan.Events;
using Solrovan.Sys;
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
        /// with the reason; the link's loop is stopped before a new one starts.
        /// </summary>
        [Fact]
        public void SendDataToADeviceThatHasGoneIsAnsweredError()
        {
            using (var host = new PluginHost())
            {
                var loops = new LoopLog(DebugLog.Implementation, "tcp3");
                DebugLog.Implementation = loops;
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
                Assert.True(SpinWait.SpinUntil(() => loops.Started == 2, 5000));
                Assert.Equal(1, loops.Stopped);
                tester.Connection.Disconnect();
            }
        }

        /// <summary>
        /// Counts one link's "Start/Stop DoConnection loop." lines and passes every line on.
        /// </summary>
        private sealed class LoopLog : IDebugLog
        {
            private readonly IDebugLog _inner;
            private readonly string _link;
            public volatile int Started, Stopped;

            public LoopLog(IDebugLog inner, string link)
            {
                _inner = inner;
                _link = link;
            }

            public void DoDbgLog(string id, string sub_id, string data, EVT_LOG_TYPE event_log_type)
            {
                if (sub_id == _link && data == "Start DoConnection loop.")
                    Started++;
                if (sub_id == _link && data == "Stop DoConnection loop.")
                    Stopped++;
                _inner.DoDbgLog(id, sub_id, data, event_log_type);
            }

            public void Assert(bool condition, string message1, string message2) => _inner.Assert(condition, message1, message2);
            public void EnableReleaseAssertion(bool enable) => _inner.EnableReleaseAssertion(enable);
            public void Register(string id, string user_name, bool enabled = false) => _inner.Register(id, user_name, enabled);
        }
    }
}
