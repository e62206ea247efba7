using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Host;
using Solrovan.ManagedPlugins.Plan;
using Solrovan.PlanGrid.Excel;
using Solrovan.PlanGrid.RetranslationPlanGrid;
using Xunit;

namespace Misc.Tests
{
    /// <summary>
    /// The switching-plans editor (090 over 089's plan grid) as the host starts it from
    /// samples/misc.cfg, the commutator stand-in giving it a copy of the sample plan folder.
    /// </summary>
    public class PlansEditorTests
    {
        private static readonly string Samples = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples");

        /// <summary>
        /// The editor on a form, once the commutator's configuration has opened the first plan.
        /// The host's main thread is the test's, as in the host program.
        /// </summary>
        private static PlansEditor OpenEditor(PluginHost host, Form form, string folder)
        {
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(Path.Combine(Samples, "plans")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            host.MainThreadContext = new WindowsFormsSynchronizationContext();
            host.Start(File.ReadAllLines(Path.Combine(Samples, "misc.cfg")).Select(l => l.StartsWith("PlanStoreFolder") ? "PlanStoreFolder \"" + folder + "\"" : l));
            Assert.Empty(host.Errors);
            var editor = (PlansEditor)host.Plugins.Single(p => p.UniqueId == "plans").Plugin;
            form.Show();
            Assert.True(editor.CreateChildWnd(form));
            editor.SetWindowPosSize(0, 0, 1000, 600);
            WaitFor(() => Find<TreeView>(editor, "TreeEditor").Nodes.Count > 0);
            return editor;
        }

        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
            Assert.True(done());
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Plays the user in the modal dialog that the action opens.
        /// </summary>
        private static void Answer(Action action, Action<Form> answer)
        {
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog != null)
                    {
                        timer.Stop();
                        answer(dialog);
                    }
                };
                timer.Start();
                action();
            }
        }

        private static string TempFolder()
        {
            return Path.Combine(Path.GetTempPath(), "plans-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void EditorShowsTheSamplePlanAndSavesAnIntervalAddedThroughItsEditingObject()
        {
            var folder = TempFolder();
            try
            {
                using (var host = new PluginHost())
                using (var form = new Form())
                {
                    var editor = OpenEditor(host, form, folder);
                    var tree = Find<TreeView>(editor, "TreeEditor");
                    Assert.Equal(new[] { "Air", "Web stream" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "00:00:00 Satellite", "06:00:00 Studio A", "22:00:00 Satellite" }, tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                    // A new interval on Air's source axis, its source chosen in the interval editor.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    Find<TextBox>(editor, "Begin").Text = "08:30:00";
                    var sources = Find<ComboBox>(editor, "Sources");
                    sources.SelectedItem = sources.Items.Cast<object>().Single(s => s.ToString() == "Studio A");
                    Find<Button>(editor, "Apply").PerformClick();
                    Find<ToolStrip>(editor, "Tools").Items["Save"].PerformClick();

                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(folder, "Main.xml"));
                    var air = new PlanData(doc.DocumentElement, editor.PlanInformation, null).Days[0].Lines["OUT1"].AxisData["input"];
                    Assert.Equal(new[] { "Satellite", "Studio A", "Studio A", "Satellite" }, air.Values.Select(i => i.UserName));
                    Assert.Equal(new TimeSpan(8, 30, 0), air.Keys[2]);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReserveIntervalOffersNoSourceAndIsSavedAsAReserve()
        {
            var folder = TempFolder();
            try
            {
                using (var host = new PluginHost())
                using (var form = new Form())
                {
                    var editor = OpenEditor(host, form, folder);
                    var tree = Find<TreeView>(editor, "TreeEditor");
                    // Air's reserve axis: its interval is a reserve flag, with no source to choose.
                    tree.SelectedNode = tree.Nodes[0].Nodes[1];
                    Assert.Empty(Find<ComboBox>(editor, "Sources").Items);
                    Find<TextBox>(editor, "Begin").Text = "08:30:00";
                    Find<Button>(editor, "Apply").PerformClick();
                    Find<ToolStrip>(editor, "Tools").Items["Save"].PerformClick();

                    var doc = new XmlDocument();
                    doc.Load(Path.Combine(folder, "Main.xml"));
                    Assert.Equal("<interval begin=\"08:30:00\" reserve=\"1\" />", doc.SelectSingleNode("//line[@id='OUT1']/axis[@type='reserve']").InnerXml);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ClosingAChangedPlanIsCancelledWhenTheUserCancelsTheQuestionToSave()
        {
            var folder = TempFolder();
            try
            {
                using (var host = new PluginHost())
                using (var form = new Form())
                {
                    var editor = OpenEditor(host, form, folder);
                    var tree = Find<TreeView>(editor, "TreeEditor");
                    tree.SelectedNode = tree.Nodes[1].Nodes[0].Nodes[0];
                    Find<Button>(editor, "Delete").PerformClick();

                    bool can_destroy = true;
                    Answer(() => can_destroy = editor.CanDestroyWindow(),
                        dialog => dialog.CancelButton.PerformClick());

                    Assert.False(can_destroy);
                    Assert.Equal(File.ReadAllText(Path.Combine(Samples, "plans", "Main.xml")), File.ReadAllText(Path.Combine(folder, "Main.xml")));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PlanDayExportsToASheetOfHoursWithItsSwitchings()
        {
            var folder = TempFolder();
            try
            {
                using (var host = new PluginHost())
                using (var form = new Form())
                {
                    var editor = OpenEditor(host, form, folder);
                    var file = Path.Combine(folder, "Main.xls");
                    Answer(() =>
                    {
                        Find<ToolStrip>(editor, "Tools").Items["Export"].PerformClick();
                        WaitFor(() => File.Exists(file) && !Application.OpenForms.OfType<frmToExcelProgress>().Any());
                    }, dialog =>
                    {
                        All(dialog).First(c => c is TextBox || c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        ((Button)dialog.AcceptButton).PerformClick();
                    });

                    // A row a line, cells between tabs: the hours over their quarters, then Air's
                    // switchings, Studio A from 06:00 in the 25th quarter after the names.
                    var sheet = File.ReadAllText(file);
                    Assert.Contains("\n\t0\t\t\t\t1\t\t\t\t2\t", sheet);
                    Assert.Contains("\n\t0\t15\t30\t45\t0\t15\t", sheet);
                    Assert.Contains("\nAir\tSatellite\n00:00-06:00" + new string('\t', 24) + "Morning show\n06:00-22:00\t", sheet);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
