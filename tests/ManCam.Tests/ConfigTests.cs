using System.Linq;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// A driver's config without a key it needs (004): the host reports what the driver throws.
    /// </summary>
    public class ConfigTests
    {
        [Fact]
        public void VmixWithoutIpIsReportedByTheHost()
        {
            using (var host = new ManCamHost())
            {
                host.Start("[VMix] Solrovan.ManCamSystem.Driver.VMixDriverPlugin, SolrovanManCamSystem",
                    "port 8088", "cameracontrolmoduleaddr VisualRadioPlugin");
                // The vMix address is http://:8088, which no Uri takes.
                Assert.Contains(host.Host.Errors, e => e.StartsWith("VMix: Invalid URI"));
            }
        }
    }
}
