using System.Linq;
using Host;
using Solrovan.ConfigurationManager;
using Xunit;

namespace KernelServices.Tests
{
    public class ConfigurationManagerTests
    {
        /// <summary>
        /// The registrations go to the CONFIG SQL Server database, which does not run here (nor
        /// does Entity Framework under Mono); the order they rest on is checked before any
        /// database is touched.
        /// </summary>
        [Fact]
        public void HostStartsTheKernelPluginAndAnApplicationNeedsARegisteredComputer()
        {
            using (var host = new PluginHost())
            {
                host.Start(System.IO.File.ReadAllLines(FactoryFarmTests.Sample));

                Assert.Empty(host.Errors);
                var plugin = host.ExtenderSets["KernelPlugins"].OfType<IConfigurationManagerPlugin>().Single();
                plugin.RegisterApplication(new Application("AIR", "On air", "/opt/air", "1.0", "studio1", 8080));
                Assert.Null(plugin.CurrentAplication);
            }
        }
    }
}
