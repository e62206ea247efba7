using Host;
using Xunit;

namespace TcpAxia.Tests
{
    public class AxiaDstAddressTests
    {
        [Fact]
        public void DstReplyWithANameAfterTheAddressFiresSwitchInd()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            {
                var du_man = new Catcher("DU_MAN");
                host.Start(new[] { "[axia1] Solrovan.Plugins.GpiAxiaNodeSwitcher, SolrovanPlugins034", "ip 127.0.0.1:" + node.Port, "ch_info 1 IND_1 STR_1 12 13" });
                node.Accept(10000);
                node.ReadUntil("DST\n");

                node.Write("DST 1 ADDR:\"239.192.0.13\" NAME:\"Studio A\"\r\n");

                Assert.Equal(1, du_man.Next("SWITCH_IND").GetValue("ON"));
            }
        }
    }
}
