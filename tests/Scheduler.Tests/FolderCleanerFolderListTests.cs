using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using D3API.Common.Tunable;
using Host;
using Scheduler;
using Solrovan.Actions;
using Solrovan.Plugins.ScheduledTasks;
using Xunit;

namespace Scheduler.Tests
{
    public class FolderCleanerFolderListTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "fcl-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();
        private readonly List<string> _messages = new List<string>();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// Clicks the button and plays the user: the folder dialog gets the path and OK, a message
        /// box's title is noted and it is answered Yes.
        /// </summary>
        private void Click(ToolStripItem button, string path = null)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (form is SetFolder)
                    {
                        form.Controls.Find("txtPathTo", true).Single().Text = path;
                        ((Button)form.AcceptButton).PerformClick();
                    }
                    else if (form != null)
                    {
                        _messages.Add(form.Text);
                        form.DialogResult = DialogResult.Yes;
                    }
                };
                timer.Start();
                button.PerformClick();
            }
        }

        [Fact]
        public void FoldersAddedEditedAndDeletedInTheEditorAreTheStepsFolders()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "load SolrovanPluginsScheduledTasks071", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var action = TaskSchedulerManager.Manager.GetActionByUid("FolderCleaner.DoCleaner");
            var args = (FolderCleaner.FolderCleanerArgs)((IActionWithArgs)action.Action).CreateArgObject();
            args.Folders.Add(new FolderCleaner.FolderParams { Path = "/data/logs" });
            var editor = TunableHelpers.CreateEditorForDataObject(args);
            editor.TunableSettings = args;

            using (var form = new Form())
            {
                form.Controls.Add((Control)editor);
                form.Show();
                var list = (ListView)form.Controls.Find("lstPathsToFolders", true).Single();
                var buttons = ((ToolStrip)form.Controls.Find("tlsEditFolders", true).Single()).Items;

                Click(buttons["btnAddFolder"], "/data/new");
                Click(buttons["btnAddFolder"], "/DATA/NEW");
                Assert.Equal(new[] { "Warning" }, _messages);
                // A folder may take another case of its own path.
                list.FocusedItem = list.Items[0];
                Click(buttons["btnEditFolder"], "/data/Logs");
                Assert.Single(_messages);
                list.Items[1].Selected = true;
                Click(buttons["btnDeleteFolder"]);
            }

            Assert.Equal(new[] { "Warning", "Question" }, _messages);
            Assert.Equal(new[] { "/data/Logs" }, ((FolderCleaner.FolderCleanerArgs)editor.TunableSettings).Folders.Select(f => f.Path));
        }
    }
}
