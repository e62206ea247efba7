using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// The host's own dialogs as a user meets them from its menu and from a plug-in's window.
    /// </summary>
    public class HostDialogTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        /// <summary>
        /// Runs the command while a timer plays the user on each modal dialog that opens.
        /// </summary>
        private static void Run(Action command, Action<Form> user)
        {
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (dialog != null)
                        user(dialog);
                };
                timer.Start();
                command();
            }
        }

        [Fact]
        public void ItemPropertiesShowTheAnalysersPageInsideItsTab()
        {
            _host.Start(new[] { "load SchedulerMediaAnalyserPlugin" });
            var elem = MdbEngine.CreateNewMediaElem();
            elem.Name = "Song";
            MdbEngine.MdbInsert(elem);

            Control page = null;
            TabPage tab = null;
            Run(() =>
            {
                using (var main = new MainForm(_host))
                    ((ToolStripMenuItem)main.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Media item")).DropDownItems[0].PerformClick();
            }, dialog =>
            {
                if (dialog.Text == "Media item")
                {
                    dialog.Controls.OfType<TextBox>().Single().Text = elem.DbId.ToString();
                    dialog.AcceptButton.PerformClick();
                    return;
                }
                tab = dialog.Controls.OfType<TabControl>().Single().TabPages[0];
                page = tab.Controls.Cast<Control>().Single();
                dialog.Close();
            });

            Assert.Equal("Audio quality", tab.Text);
            Assert.Equal(tab.ClientSize, page.Size);
            Assert.True(page.Width > 200, "the page kept its size before the dialog's layout");
        }

        [Fact]
        public void CategoryBrowserOffersTheTypeByItsNameAndTakesOnlyDefinedTypes()
        {
            _host.Start(new[] { "load ImportFromSynadyn" });
            using (var form = new ImportFromSynadyn.ImportFromSynadynForm())
            {
                form.Show();
                var type = (ComboBox)form.Controls.Find("cmbMdbType", true).Single();
                var category = form.Controls.Find("txtCategory", true).Single();
                var browse = (Button)form.Controls.Find("btnSelectCategory", true).Single();
                type.SelectedValue = MediaType.eMusic;
                var offered = new List<string>();
                foreach (var typed in new[] { "Undefined Idents", "7 Idents", "eNews Idents" })
                    Run(browse.PerformClick, dialog =>
                    {
                        var box = dialog.Controls.OfType<TextBox>().Single();
                        offered.Add(box.Text);
                        box.Text = typed;
                        dialog.AcceptButton.PerformClick();
                    });

                Assert.Equal(new[] { "eMusic ", "eMusic ", "eMusic " }, offered);
                Assert.Equal((MediaType.eNews, "Idents"), ((MediaType)type.SelectedValue, category.Text));
            }
        }
    }
}
