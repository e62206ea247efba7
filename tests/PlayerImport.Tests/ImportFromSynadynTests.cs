using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PlayerImport.Tests
{
    /// <summary>
    /// The Synadyn import (048) from the host's main menu: its dialog imports a folder of the
    /// test's own into the host's media database.
    /// </summary>
    public class ImportFromSynadynTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "synadyn-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            _host.Shutdown();
            Directory.Delete(_dir, true);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void DialogImportsTheFilesOfAFolderWithTheirDigInfo()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Pop"));
            File.WriteAllBytes(Path.Combine(_dir, "Pop", "a.wav"), new byte[0]);
            File.WriteAllLines(Path.Combine(_dir, "Pop", "a.wav_dig"), new[] { "[Audio]", "Title=Song", "Artist=Singer" });
            _host.Start(new[] { "load ImportFromSynadyn" });
            Assert.Empty(_host.Errors);
            var action = _host.Actions["MainMenu"].Single(a => a.Info.UID == "ImportFromSynadyn");

            bool clicked = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ImportFromSynadynForm");
                if (form == null)
                    return;
                var import = Find<Button>(form, "btnImport");
                if (!clicked)
                {
                    Find<TextBox>(form, "txtDirectory").Text = _dir;
                    Find<ComboBox>(form, "cmbMdbType").SelectedValue = MediaType.MUSIC;
                    import.PerformClick();
                    clicked = true;
                }
                else if (import.Text == "Importieren")
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            action.Do("Extenders", null);
            timer.Dispose();

            var elem = Assert.Single(_host.MdbEngine.Inserted);
            Assert.Equal("Song", elem.Name);
            Assert.Equal(MediaType.MUSIC, elem.Type);
            Assert.Equal("Pop", elem.GetAttibuteValues(new Solrovan.Attribute(1)).Single().Name);
            Assert.Equal("Singer", elem.GetAttibuteValues(new Solrovan.Attribute(2)).Single().Name);
        }

        /// <summary>
        /// A folder given with a trailing separator (as a drive root is) still names the category
        /// of its subfolder, and a title with a bracketed note is a value, not a group.
        /// </summary>
        [Fact]
        public void FolderWithATrailingSeparatorAndABracketedTitleImportAsTheyAre()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Pop"));
            File.WriteAllBytes(Path.Combine(_dir, "Pop", "a.wav"), new byte[0]);
            File.WriteAllLines(Path.Combine(_dir, "Pop", "a.wav_dig"), new[] { "[Audio]", "Title=Song [Live]", "Artist=Singer" });
            _host.Start(new[] { "load ImportFromSynadyn" });
            var action = _host.Actions["MainMenu"].Single(a => a.Info.UID == "ImportFromSynadyn");

            bool clicked = false;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ImportFromSynadynForm");
                if (form == null)
                    return;
                var import = Find<Button>(form, "btnImport");
                if (!clicked)
                {
                    Find<TextBox>(form, "txtDirectory").Text = _dir + Path.DirectorySeparatorChar;
                    Find<ComboBox>(form, "cmbMdbType").SelectedValue = MediaType.MUSIC;
                    import.PerformClick();
                    clicked = true;
                }
                else if (import.Text == "Importieren")
                {
                    timer.Stop();
                    form.Close();
                }
            };
            timer.Start();
            action.Do("Extenders", null);
            timer.Dispose();

            var elem = Assert.Single(_host.MdbEngine.Inserted);
            Assert.Equal("Song [Live]", elem.Name);
            Assert.Equal("Singer", elem.GetAttibuteValues(new Solrovan.Attribute(2)).Single().Name);
            Assert.Equal("Pop", elem.GetAttibuteValues(new Solrovan.Attribute(1)).Single().Name);
        }

        [Fact]
        public void AbortedImportStopsAtTheFileItIsOnAndTheDialogIsReadyAgain()
        {
            Directory.CreateDirectory(_dir);
            for (int i = 0; i < 20; i++)
            {
                File.WriteAllBytes(Path.Combine(_dir, i + ".wav"), new byte[0]);
                File.WriteAllLines(Path.Combine(_dir, i + ".wav_dig"), new[] { "[Audio]", "Title=Song " + i });
            }
            _host.Start(new[] { "load ImportFromSynadyn" });
            Assert.Empty(_host.Errors);
            var action = _host.Actions["MainMenu"].Single(a => a.Info.UID == "ImportFromSynadyn");

            // A thread of the test holds the media database until the user presses Abort, or for
            // 10 s at most, so the import waits at its first file.
            var held = new ManualResetEventSlim();
            var pressed = new ManualResetEventSlim();
            new Thread(() => { lock (_host.MdbEngine.Inserted) { held.Set(); pressed.Wait(10000); } }).Start();
            Assert.True(held.Wait(10000));
            bool clicked = false, ready = false;
            var until = DateTime.Now.AddSeconds(20);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var forms = Application.OpenForms.Cast<Form>().ToList();
                var form = forms.FirstOrDefault(f => f.Name == "ImportFromSynadynForm");
                if (form == null)
                    return;
                var import = Find<Button>(form, "btnImport");
                if (forms.Last() != form)
                {
                    // Closed while an import runs, the dialog asks whether to abort it: yes.
                    forms.Last().AcceptButton.PerformClick();
                }
                else if (!clicked)
                {
                    Find<TextBox>(form, "txtDirectory").Text = _dir;
                    import.PerformClick();
                    import.TextChanged += (s2, e2) => pressed.Set();
                    import.PerformClick();
                    clicked = true;
                }
                else if (Find<TableLayoutPanel>(form, "tlpData").Enabled)
                {
                    ready = true;
                    timer.Stop();
                    form.Close();
                }
                else if (DateTime.Now > until)
                {
                    // Not ready again in time: the dialog is closed, outside this tick so that
                    // the next one can answer the question.
                    until = DateTime.MaxValue;
                    form.BeginInvoke(new Action(form.Close));
                }
            };
            timer.Start();
            action.Do("Extenders", null);
            timer.Dispose();

            Assert.True(ready);
            Assert.InRange(_host.MdbEngine.Inserted.Count, 0, 2);
        }
    }
}
