using System.Net;
using System.Net.Sockets;
using BroadcastBL.ExternalApi.FastManagers;
using BroadcastBL.ExternalApi.FastManagers.BroadcastReleases;
using D23API.Broadcasts.Managers;
using D23API.Broadcasts.Managers.BroadcastReleases;
using Host;
using Xunit;

namespace BroadcastBL.Tests
{
    public class ExternalApiTests
    {
        [Fact]
        public void HostServesTheBroadcastManagerWhichAsksTheHostsBroadcastDatabase()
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
                        "database BROADCASTBL \"Data Source=127.0.0.1," + port + ";Initial Catalog=BROADCASTBL;User ID=t;Password=t;Connect Timeout=3\"",
                        "load BroadcastBLExternalApi",
                    });
                    Assert.Empty(host.Errors);
                    var manager = host.CompositeImport(typeof(IBroadcastDataManager));
                    Assert.IsType<BroadcastDataManagerProxy>(manager);
                    using (var tracker = (IBroadcastReleaseTracker)host.CompositeImport(typeof(IBroadcastReleaseTracker)))
                        Assert.IsType<BroadcastReleaseTracker>(tracker);

                    // The database answers nothing: the refresh connects, fails, logs it and
                    // leaves the cache empty.
                    var accepted = listener.AcceptTcpClientAsync();
                    accepted.ContinueWith(t => t.Result.Close());
                    Assert.True(((IBroadcastDataManager)manager).RefreshBroadcastCache());
                    Assert.True(accepted.IsCompleted);
                    Assert.Null(((IBroadcastDataManager)manager).GetBroadcastCached(1));
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
