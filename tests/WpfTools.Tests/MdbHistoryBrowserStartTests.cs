using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace WpfTools.Tests
{
    public class MdbHistoryBrowserStartTests
    {
        /// <summary>
        /// samples/mdb-history.cfg puts the browser on the host's Extenders menu. Its action opens
        /// the WPF window over the view model, which the other tests follow.
        /// </summary>
        [Fact]
        public void HostOffersTheBrowserOnTheExtendersMenu()
        {
            var sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples", "mdb-history.cfg");
            using (var host = new PluginHost())
            {
                host.Start(File.ReadAllLines(sample));
                Assert.Empty(host.Errors);
                var action = host.Menus["Extenders"].Single(a => a.Info.UID == "MdbHistoryBrowser");
                Assert.Equal("Media database history browser", action.Info.Title);
                Assert.True(action.CanDo(null, null));
            }
        }
    }
}
