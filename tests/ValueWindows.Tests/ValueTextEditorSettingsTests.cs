using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ValueWindows.Tests
{
    public class ValueTextEditorSettingsTests
    {
        private static bool PumpUntil(Func<bool> condition)
        {
            for (int i = 0; i < 500 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        /// <summary>
        /// The editor's settings form (087): a value added there joins the editor, which shows
        /// what the ValueServer holds for it, and is kept in the user's settings.
        /// </summary>
        [Fact]
        public void ValueAddedInTheSettingsFormIsShownWithItsValueAndSaved()
        {
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[]
                {
                    "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                    "[Editor] Solrovan.Plugins.ValueTextEditor, Solrovan087",
                    "SettingItem \"Title\tTitle\t\tplain\"",
                });
                Assert.Empty(host.Errors);
                var set = EventManager.CreateDigiEvent();
                set.Type = "SET_VALUE:Headline";
                set.Receiver = "ValueServer";
                set.Sender = "TEST";
                set.SetValue("value", "Storm warning");
                set.SetValue("format", "plain");
                Assert.True(EventManager.FireEvent(set));

                var editor = host.Plugins.Select(p => p.Plugin).OfType<Solrovan.Plugins.ValueTextEditor>().Single();
                form.Show();
                Assert.True(((IWindowPlugin)editor).CreateChildWnd(form));
                var list = editor.Controls.Find("listPanel", true).Single();
                Assert.True(PumpUntil(() => list.Enabled));

                bool added = false;
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var settings = Application.OpenForms.OfType<frmSetting>().FirstOrDefault(f => f.Visible);
                        if (settings == null || added)
                            return;
                        added = true;
                        settings.Controls.Find("txtName", true).Single().Text = "Headline";
                        settings.Controls.Find("txtValueName", true).Single().Text = "Headline";
                        ((Button)settings.Controls.Find("btnAdd", true).Single()).PerformClick();
                        settings.BeginInvoke(new Action(((Button)settings.Controls.Find("btnOK", true).Single()).PerformClick));
                    };
                    timer.Start();
                    ((ToolStrip)editor.Controls.Find("toolStrip1", true).Single()).Items["tlsSetting"].PerformClick();
                }

                Assert.Equal(2, list.Controls.Count);
                Assert.True(PumpUntil(() => list.Controls.Cast<Control>().Any(c => c.Controls.Find("txtValue", true).Single().Text == "Storm warning")));
                ((IWindowPlugin)editor).DestroyWindow();
                Assert.Equal(new[] { "Headline\tHeadline\t\tplain" }, host.Settings.FindNode("User\\SettingItems").Values.Cast<IValue>().Select(v => (string)v.Value));
            }
        }
    }
}
