using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan.Plugins;
using Xunit;

namespace MdbTasks.Tests
{
    public class MdbHistoryWindowTests
    {
        /// <summary>
        /// samples/mdb-tasks.cfg starts the history viewer: it puts itself on the tab the host's
        /// window gives it.
        /// </summary>
        [Fact]
        public void HostShowsTheHistoryViewerOnItsTab()
        {
            var dir = Path.Combine(Path.GetTempPath(), "mdbhistory-" + Guid.NewGuid().ToString("N"));
            var samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples");
            Directory.CreateDirectory(dir);
            foreach (var name in new[] { "mdb-tasks.cfg", "mdb-tasks.autodeletion.xml" })
                File.Copy(Path.Combine(samples, name), Path.Combine(dir, name));
            try
            {
                using (var host = new PluginHost())
                {
                    host.Load(Path.Combine(dir, "mdb-tasks.cfg"));
                    Assert.Empty(host.Errors);
                    var viewer = host.Plugins.Select(p => p.Plugin).OfType<MdbHistoryViewer>().Single();
                    using (var main = new MainForm(host))
                    {
                        main.Show();
                        Application.DoEvents();
                        Assert.Same(main.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single(t => t.Text == "MdbHistoryViewer"), viewer.Parent);
                    }
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
