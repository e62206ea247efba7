using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using D3API.Common.Tunable;
using Host;
using Scheduler;
using Solrovan.Actions;
using Xunit;

namespace Scheduler.Tests
{
    public class SqlActionEditorTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sqled-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static IEnumerable<GridItem> Items(GridItem item)
        {
            return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));
        }

        [Fact]
        public void SqlActionEditorShowsTheSqlTextAndTheScriptFile()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "load SolrovanPluginsScheduledTasks002", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var action = TaskSchedulerManager.Manager.GetActionByUid("SQLAction.DoSQL");
            var args = ((IActionWithArgs)action.Action).CreateArgObject();
            using (var form = new Form())
            {
                var editor = TunableHelpers.CreateEditorForDataObject(args) ?? new TunableGrid();
                form.Controls.Add((Control)editor);
                editor.TunableSettings = args;
                form.Show();
                var grid = (PropertyGrid)editor;
                var root = grid.SelectedGridItem;
                while (root.Parent != null)
                    root = root.Parent;

                var labels = Items(root).Where(i => i.GridItemType == GridItemType.Property).Select(i => i.PropertyDescriptor.Name).ToList();

                Assert.Contains("SQL", labels);
                Assert.Contains("SQLFromFile", labels);
            }
        }
    }
}
