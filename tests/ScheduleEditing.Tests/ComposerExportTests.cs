using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

namespace ScheduleEditing.Tests
{
    public class ComposerExportTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "composer-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        [Fact]
        public void ExportWritesTheDaysAnnouncesIntoTheSheet()
        {
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            Directory.CreateDirectory(Path.Combine(_dir, "schedules", "Main"));
            File.WriteAllLines(Path.Combine(_dir, "schedules", "Main", today + ".txt"), new[]
            {
                "block Time=10:00:00 Size=00:58:00 Type=Music Name=Music",
                "elem Type=Music Name=Song PlanSize=00:03:00",
                "elem Type=4 PhonoType=10 Name=\"Promo 3\" StartTime=10:03:00 PlanSize=00:00:30",
            });
            File.WriteAllLines(Path.Combine(_dir, "composer.cfg"), new[] { "schedules schedules", "load SolrovanPluginsAnnounceComposerI" });
            _host.Load(Path.Combine(_dir, "composer.cfg"));
            var action = _host.Actions["Schedule.ItemContextMenu"].Single(a => a.Info.UID == "OpenComposerXlsExportAction");
            var file = Path.Combine(_dir, "export.xls");

            // The file dialog gets the file's path; any other dialog (the error message) is closed.
            string message = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    var box = dialog == null ? null : All(dialog).FirstOrDefault(c => c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown);
                    if (box != null)
                    {
                        box.Text = file;
                        ((Button)dialog.AcceptButton).PerformClick();
                    }
                    else if (dialog != null)
                    {
                        message = dialog.Text;
                        dialog.Close();
                    }
                };
                timer.Start();
                using (var target = HostScheduleTarget.Parse("Main " + today + " 10:00:00"))
                    action.Do(target, null);
            }

            Assert.Null(message);
            var lines = File.ReadAllLines(file);
            Assert.Equal("Main", lines[2].Trim());
            Assert.Equal("\t" + Convert.ToString(new DateTime(1999, 11, 30, 10, 3, 0)) + "\tPromo 3\t1\t 00:00:30", lines[4]);
        }
    }
}
