using Host;
using Solrovan.Events;
using Xunit;

namespace TcpAxia.Tests
{
    public class GpiAxiaNodeSwitcherReconnectTests
    {
        /// <summary>
        /// The node answers ERROR: the switcher logs in again, and an indicator going off switches
        /// the destination back to its main stream.
        /// </summary>
        [Fact]
        public void NodeErrorReconnectsAndIndicatorOffSwitchesBackToTheMainStream()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            {
                var du_man = new Catcher("DU_MAN");
                host.Start(new[] { "[axia2] Solrovan.Plugins.GpiAxiaNodeSwitcher, SolrovanPlugins034", "ip 127.0.0.1:" + node.Port, "ch_info 1 IND_1 STR_1 12 13" });
                Assert.Empty(host.Errors);
                node.Accept(10000);
                Assert.Equal("LOGIN\nDST\n", node.ReadUntil("DST\n"));

                node.Write("ERROR\r\n");
                node.Accept(15000);
                Assert.Equal("LOGIN\nDST\n", node.ReadUntil("DST\n"));

                var evt = EventManager.CreateDigiEvent();
                evt.Type = "DU_IND_OFF";
                evt.Sender = "gpi";
                evt.SetValue("IND_ID", "IND_1");
                Assert.True(EventManager.FireEvent(evt));
                Assert.Equal("DST 1 ADDR:\"239.192.0.12\"\n", node.ReadUntil("\n"));

                node.Write("DST 1 ADDR:\"239.192.0.12\"\r\n");
                var sw = du_man.Next("SWITCH_IND");
                Assert.Equal(0, sw.GetValue("ON"));
                Assert.Equal("STR_1", sw.GetValue("STR_ID"));
                du_man.Connection.Disconnect();
            }
        }
    }
}
