using System;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan;
using Xunit;

namespace InfoSources.Tests
{
    public class IndicatorGridEditingTests
    {
        /// <summary>
        /// Runs the click while the user acts on the dialogs it opens: each step gets the newest
        /// open form and returns true once it has acted on it.
        /// </summary>
        private static void Script(Action click, params Func<Form, bool>[] steps)
        {
            int step = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (step < steps.Length && form != null && steps[step](form))
                        step++;
                };
                timer.Start();
                click();
            }
            Assert.Equal(steps.Length, step);
        }

        /// <summary>
        /// The meter dialog: sets the meter id (null keeps it) and the value name, and presses OK.
        /// </summary>
        private static Func<Form, bool> Meter(string meter_id, string value_name)
        {
            return form =>
            {
                if (form.GetType().Name != "EditSettingItem")
                    return false;
                if (meter_id != null)
                    form.Controls.Find("txtMeterID", true)[0].Text = meter_id;
                form.Controls.Find("txtValueName", true)[0].Text = value_name;
                form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
                return true;
            };
        }

        /// <summary>
        /// A meter of the Indicator InfoSource window (080) is edited, copied and deleted from the
        /// grid's menu: each one in the grid sends its levels under its value name, and the grid is
        /// what is saved.
        /// </summary>
        [Fact]
        public void MeterIsEditedCopiedAndDeletedFromTheGridsMenu()
        {
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                var saved = "PluginTypes\\Solrovan.Plugins.IndicatorInfoSource\\SettingItems";
                host.Settings.Node(saved).SetValue("ITEM_0", "TEST.1;Sweep;3;test;;0.5;3;13.3;10;60");
                host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063", "[meters] Solrovan.Plugins.IndicatorInfoSource, SolrovanPlugins080" });
                Assert.Empty(host.Errors);
                var window = (Control)host.Plugins.Single(p => p.UniqueId == "meters").Plugin;
                form.Show();
                Assert.True(((Solrovan.Plugins.IWindowPlugin)window).CreateChildWnd(form));
                var grid = (DataGridView)window.Controls.Find("gridSettings", true).Single();
                ToolStripItem Menu(string name) => grid.ContextMenuStrip.Items[name];
                string Value(int row, string property) => (string)grid.Rows[row].DataBoundItem.GetType().GetProperty(property).GetValue(grid.Rows[row].DataBoundItem);
                void Pick(int row)
                {
                    grid.ClearSelection();
                    grid.Rows[row].Selected = true;
                }

                Pick(0);
                Script(() => Menu("toolStripMenuEdit").PerformClick(), Meter(null, "Swept"));
                Assert.Equal("Swept", Value(0, "ValueName"));
                Assert.InRange(Convert.ToSingle(IndicatorInfoSourceTests.StoredValue("Swept").GetValue("BarL")), -60f, 0f);

                Pick(0);
                Script(() => Menu("toolStripMenuCopy").PerformClick(), Meter("TEST.2", "Copied"));
                Assert.Equal(new[] { "TEST.1", "TEST.2" }, Enumerable.Range(0, grid.Rows.Count).Select(r => Value(r, "MeterID")));
                Assert.InRange(Convert.ToSingle(IndicatorInfoSourceTests.StoredValue("Copied").GetValue("BarL")), -60f, 0f);

                Pick(0);
                Script(() => Menu("toolStripMenuDel").PerformClick(), f =>
                {
                    if (f.GetType().Name != "MessageBoxForm")
                        return false;
                    f.BeginInvoke(new Action(f.Controls.OfType<Button>().Single(b => b.Text == "Yes").PerformClick));
                    return true;
                });
                Assert.Equal(new[] { "TEST.2" }, Enumerable.Range(0, grid.Rows.Count).Select(r => Value(r, "MeterID")));

                ((Solrovan.Plugins.IWindowPlugin)window).DestroyWindow();
                Assert.Equal(new[] { "TEST.2;Copied;3;test;;0.5;3;13.3;10;60" }, host.Settings.FindNode(saved).Values.Cast<IValue>().Select(v => (string)v.Value));
            }
        }
    }
}
