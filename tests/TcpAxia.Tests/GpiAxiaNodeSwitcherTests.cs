using Host;
using Solrovan.Events;
using Xunit;

namespace TcpAxia.Tests
{
    public class GpiAxiaNodeSwitcherTests
    {
        private const string Section = "[axia1] Solrovan.Plugins.GpiAxiaNodeSwitcher, SolrovanPlugins034";

        [Fact]
        public void IndicatorOnSwitchesToReserveAndNodeReplyFiresSwitchInd()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            {
                var du_man = new Catcher("DU_MAN");
                host.Start(new[] { Section, "ip 127.0.0.1:" + node.Port, "ch_info 1 IND_1 STR_1 12 13" });
                Assert.Empty(host.Errors);
                node.Accept(10000);
                Assert.Equal("LOGIN\nDST\n", node.ReadUntil("DST\n"));

                var evt = EventManager.CreateDigiEvent();
                evt.Type = "DU_IND_ON";
                evt.Sender = "gpi";
                evt.SetValue("IND_ID", "IND_1");
                Assert.True(EventManager.FireEvent(evt));
                Assert.Equal("DST 1 ADDR:\"239.192.0.13\"\n", node.ReadUntil("\n"));

                // The node's reply may name the stream after its address.
                node.Write("DST 1 ADDR:\"239.192.0.13\" NAME:\"Studio A\"\r\n");
                var sw = du_man.Next("SWITCH_IND");
                Assert.Equal(1, sw.GetValue("ON"));
                Assert.Equal("STR_1", sw.GetValue("STR_ID"));

                // A BEGIN ... END reply that arrives in one chunk: back on the main stream.
                node.Write("BEGIN\r\nDST 1 ADDR:\"239.192.0.12\"\r\nEND\r\n");
                Assert.Equal(0, du_man.Next("SWITCH_IND").GetValue("ON"));
            }
        }

        [Fact]
        public void ReplyLinesAfterAnUnconfiguredDestinationStillFireSwitchInd()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            {
                var du_man = new Catcher("DU_MAN");
                host.Start(new[] { Section, "ip 127.0.0.1:" + node.Port, "ch_info 1 IND_1 STR_1 12 13" });
                node.Accept(10000);
                node.ReadUntil("DST\n");

                node.Write("BEGIN\r\nDST 2 ADDR:\"239.192.0.20\"\r\nDST 1 ADDR:\"239.192.0.13\"\r\nEND\r\n");
                var sw = du_man.Next("SWITCH_IND");
                Assert.Equal("STR_1", sw.GetValue("STR_ID"));
                Assert.Equal(1, sw.GetValue("ON"));
            }
        }

        [Fact]
        public void ChInfoWithRepeatedNodeNumberIsRejected()
        {
            using (var host = new PluginHost())
            {
                host.Start(new[] { Section, "ch_info 1 IND_1 STR_1 12 13", "ch_info 1 IND_2 STR_2 14 15" });
                Assert.Equal(new[] { "axia1: config line rejected: ch_info 1 IND_2 STR_2 14 15" }, host.Errors);
            }
        }
    }
}
