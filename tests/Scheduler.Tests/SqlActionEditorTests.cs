using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan;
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

        /// <summary>
        /// The SQL step's settings in the scheduler's dialog (002): its SQL text and script file
        /// are shown with the values the step holds.
        /// </summary>
        [Fact]
        public void SqlActionEditorShowsTheSqlTextAndTheScriptFile()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "load SolrovanPluginsScheduledTasks002", "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var action = TaskSchedulerManager.Manager.GetActionByUid("SQLAction.DoSQL");
            var args = ((IActionWithArgs)action.Action).CreateArgObject();
            var node = new ValueNode("args");
            node.SetValue("SQL", "delete from log");
            node.SetValue("SQLFromFile", "/data/cleanup.sql");
            ((IVCDeserializable)args).LoadFrom(node);

            Dictionary<string, object> shown = null;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.OfType<TunableEditForm>().FirstOrDefault(f => f.Visible);
                    if (form == null || shown != null)
                        return;
                    var root = form.Controls.OfType<PropertyGrid>().Single().SelectedGridItem;
                    while (root.Parent != null)
                        root = root.Parent;
                    shown = Items(root).Where(i => i.GridItemType == GridItemType.Property).ToDictionary(i => i.PropertyDescriptor.Name, i => i.Value);
                    form.BeginInvoke(new Action(((Button)form.CancelButton).PerformClick));
                };
                timer.Start();
                TunableEditForm.Edit(null, action.Title, args);
            }

            Assert.Equal("delete from log", shown["SQL"]);
            Assert.Equal("/data/cleanup.sql", shown["SQLFromFile"]);
        }
    }
}
