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
        /// samples/mdb-tasks.cfg starts the history viewer: the host's window shows it on a tab of
        /// its own, filling the tab, with its history columns, and closing the window destroys it.
        /// </summary>
        [Fact]
        public void HostShowsTheHistoryViewerOnItsTabAndDestroysItOnClose()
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
                        var tab = main.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Single(t => t.Text == "MdbHistoryViewer");
                        Assert.Same(tab, viewer.Parent);
                        Assert.Equal(tab.ClientSize, viewer.Size);
                        var list = FormScript.Find<ListView>(viewer, "lstPHHistory");
                        Assert.Equal(new[] { "Date", "User", "Computer", "Operation", "ID", "Type", "Name", "Categories", "ID number" },
                            list.Columns.Cast<ColumnHeader>().Select(c => c.Text).ToArray());
                        main.Close();
                    }
                    Assert.True(viewer.IsDisposed);
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
