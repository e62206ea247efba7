using System;
using System.IO;
using System.Linq;
using D3API.Common.Tunable;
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

        [Fact]
        public void FolderCleanerStepOpensItsEditor()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "load SolrovanPluginsScheduledTasks071", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var action = TaskSchedulerManager.Manager.GetActionByUid("FolderCleaner.DoCleaner");
            var args = (FolderCleaner.FolderCleanerArgs)((IActionWithArgs)action.Action).CreateArgObject();
            args.FilesMask = "*.log";

            var editor = TunableHelpers.CreateEditorForDataObject(args);
            editor.TunableSettings = args;

            Assert.IsType<FolderCleanerEditor>(editor);
            Assert.Equal("*.log", ((FolderCleaner.FolderCleanerArgs)editor.TunableSettings).FilesMask);
        }
    }
}
