using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Host;
using Solrovan.Plugins;
using Xunit;

namespace MdbTasks.Tests
{
    public class MdbHistoryTests
    {
        [Fact]
        public void HistoryActionTakesAMediaItemIdAndAsksTheHostsMediaDatabase()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                using (var host = new PluginHost())
                {
                    host.Start(new[]
                    {
                        "database MDB \"Data Source=127.0.0.1," + port + ";Initial Catalog=MDB;User ID=t;Password=t;Connect Timeout=3\"",
                        "[MdbHistoryViewer] Solrovan.Plugins.MdbHistoryViewer, SolrovanPlugins013",
                    });
                    var action = host.Actions["Mdb.DeletedItemsContextMenu"].Single(a => a.Info.UID == "DeletesItemsHistory");
                    Assert.False(action.CanDo(null, null));
                    Assert.False(action.CanDo("abc", null));
                    Assert.True(action.CanDo("42", null));

                    // The database answers nothing: the action connects, fails, logs it and returns.
                    var accepted = listener.AcceptTcpClientAsync();
                    accepted.ContinueWith(t => t.Result.Close());
                    action.Do("42", null);
                    Assert.True(accepted.IsCompleted);
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
