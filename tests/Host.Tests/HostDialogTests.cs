using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// 048's import dialog with the host's category browser, as a user meets them.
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
        public void CategoryPickedInTheBrowserGivesTheImportItsTypeAndCategory()
        {
            _host.Start(new[] { "load ImportFromSynadyn" });
            using (var form = new ImportFromSynadyn.ImportFromSynadynForm())
            {
                form.Show();
                var type = (ComboBox)form.Controls.Find("cmbMdbType", true).Single();
                type.SelectedValue = MediaType.eMusic;
                Run(((Button)form.Controls.Find("btnSelectCategory", true).Single()).PerformClick, dialog =>
                {
                    dialog.Controls.OfType<TextBox>().Single().Text = "eNews Idents";
                    dialog.AcceptButton.PerformClick();
                });

                Assert.Equal((MediaType.eNews, "Idents"), ((MediaType)type.SelectedValue, form.Controls.Find("txtCategory", true).Single().Text));
            }
        }
    }
}
