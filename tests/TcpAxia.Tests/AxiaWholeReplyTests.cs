using System.Collections.Concurrent;
using System.Text;
using GalroTor.Connection.AxiaNode;
using Host;
using Solrovan.Events;
using Xunit;

namespace TcpAxia.Tests
{
    /// <summary>
    /// A BEGIN ... END reply that arrives in one chunk.
    /// </summary>
    public class AxiaWholeReplyTests
    {
        [Fact]
        public void ClientHandsOnAWholeReply()
        {
            using (var host = new PluginHost())
            {
                host.Start(new string[0]);
                new Catcher("rawtcp");
                using (var client = new AxiaNodeTcpConnectClient("axia_client", "MAIN", "rawtcp"))
                {
                    var got = new BlockingCollection<string[]>();
                    client.ReceiveContainer += items => got.Add(items);

                    var evt = EventManager.CreateDigiEvent();
                    evt.Type = "ON_DATA_RECEIVE";
                    evt.Sender = "rawtcp";
                    evt.SetValue("Data", Encoding.ASCII.GetBytes("BEGIN\r\nDST 1 ADDR:\"239.192.0.12\"\r\nEND\r\n"));
                    Assert.True(EventManager.FireEvent(evt));

                    Assert.True(got.TryTake(out var container, 5000));
                    Assert.Equal(new[] { "BEGIN", "DST 1 ADDR:\"239.192.0.12\"", "END" }, container);
                    Assert.True(client.CmdDST());
                }
            }
        }
    }
}
