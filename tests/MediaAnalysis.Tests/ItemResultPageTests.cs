using System;
using System.Linq;
using System.Windows.Forms;
using Host;
using SchedulerMediaAnalyser.Plugin;
using Solrovan.ExtProperty;
using Solrovan.SolrovanMedia;
using Solrovan.Sys;
using Xunit;

namespace MediaAnalysis.Tests
{
    public class ItemResultPageTests
    {
        [Fact]
        public void ItemPropertiesOfANamedItemShowItsQualityResultPageAndField()
        {
            using (var host = new PluginHost())
            {
                host.Start(new[] { "load SchedulerMediaAnalyserPlugin" });
                Assert.Empty(host.Errors);
                // The analyser's run stores its result on the item and the item in the database.
                var elem = MdbEngine.CreateNewMediaElem();
                elem.Name = "Song";
                elem.ModifyFT = 42;
                var result = new DmDetectResult();
                result.DefectDetected(new Defect { Result = EDmSampleDetectResult.Fail, Description = "silence 3 s" });
                result.SaveResult(elem);
                MdbEngine.MdbInsert(elem);

                string[] tabs = null, field = null;
                string log = null;
                using (var timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.Cast<Form>().LastOrDefault();
                        if (form?.Text == "Media item")
                        {
                            form.Controls.OfType<TextBox>().Single().Text = elem.DbId.ToString();
                            form.AcceptButton.PerformClick();
                        }
                        else if (form != null && form.Text.StartsWith("Song") && tabs == null)
                        {
                            tabs = form.Controls.OfType<TabControl>().Single().TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
                            log = form.Controls.Find("logText", true).Single().Text;
                            var values = (ListView)form.Controls.Find("fields", true).Single();
                            field = values.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(i => i.Text).ToArray();
                            form.Close();
                        }
                    };
                    timer.Start();
                    using (var main = new MainForm(host))
                        ((ToolStripMenuItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Media item")).DropDownItems[0].PerformClick();
                }

                Assert.Equal(new[] { "Audio quality", "Fields" }, tabs);
                Assert.Contains("defects found", log);
                Assert.Contains("silence 3 s", log);
                Assert.Equal(new[] { "Audio quality control", "Failed" }, field);

                // A change of the item's audio voids the result.
                elem.ModifyFT = 43;
                var fields = host.ExtenderSets["MediaElemFields"].OfType<IExtPropertyProvider>().Single();
                Assert.Null(fields.GetProperty(elem, fields.Properties.Single()));
            }
        }

        private class Defect : IDmSampleDetectDefect
        {
            public EDmSampleDetectResult Result { get; set; }
            public string Description { get; set; }
            public DmTime Position { get; set; }
            public DmTime Duration { get; set; }
        }
    }
}
