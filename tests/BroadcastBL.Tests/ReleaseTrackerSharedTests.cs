using D23API.Broadcasts.Managers.BroadcastReleases;
using Host;
using Xunit;

namespace BroadcastBL.Tests
{
    public class ReleaseTrackerSharedTests
    {
        [Fact]
        public void SharedReleaseTrackerIsOneInstance()
        {
            using (var host = new PluginHost())
            {
                host.Start(new[] { "load BroadcastBLExternalApi" });

                var tracker = (IBroadcastReleaseTracker)host.CompositeImport(typeof(IBroadcastReleaseTracker));

                Assert.Same(tracker, host.CompositeImport(typeof(IBroadcastReleaseTracker)));
            }
        }
    }
}
