using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Scheduler;
using Solrovan.Actions;
using Solrovan.Plugins.ScheduledTasks;
using Xunit;

namespace Scheduler.Tests
{
    public class FolderCleanerEditorTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fce-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The folder cleaner's step settings in the scheduler's dialog: its editor (071) shows
        /// them, and OK gives back the mask the user typed.
        /// </summary>
        [Fact]
        public void FolderCleanerStepOpensItsEditorWithItsSettings()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "load SolrovanPluginsScheduledTasks071", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var action = TaskSchedulerManager.Manager.GetActionByUid("FolderCleaner.DoCleaner");
            var args = (FolderCleaner.FolderCleanerArgs)((IActionWithArgs)action.Action).CreateArgObject();
            args.FilesMask = "*.log";
            args.LimitByDays = 7;
            args.Folders.Add(new FolderCleaner.FolderParams { Path = "/data/logs" });

            Form shown = null;
            string mask = null, folder = null;
            decimal days = 0;
            object edited;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<TunableEditForm>().FirstOrDefault(f => f.Visible);
                    if (form == null || shown != null)
                        return;
                    shown = form;
                    var text = form.Controls.Find("txtFilesMask", true).Single();
                    mask = text.Text;
                    days = ((NumericUpDown)form.Controls.Find("numStorageTime", true).Single()).Value;
                    folder = ((ListView)form.Controls.Find("lstPathsToFolders", true).Single()).Items.Cast<ListViewItem>().Single().Text;
                    text.Text = "*.tmp";
                    form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
                };
                timer.Start();
                edited = TunableEditForm.Edit(null, action.Title, args);
            }

            Assert.Equal(new object[] { "*.log", 7m, "/data/logs" }, new object[] { mask, days, folder });
            Assert.Equal("*.tmp", ((FolderCleaner.FolderCleanerArgs)edited).FilesMask);
        }
    }
}
