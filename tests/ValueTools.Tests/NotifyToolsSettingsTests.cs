using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ValueTools.Tests
{
    /// <summary>
    /// 083: the Notify Sender's event list and the Notify Monitor's presets, kept in SYSTEM beside
    /// the program, with each plug-in's window on a form as the host shows it.
    /// </summary>
    public class NotifyToolsSettingsTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly string _system = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM");
        private readonly Form _form = new Form { Size = new Size(700, 500) };

        public NotifyToolsSettingsTests()
        {
            if (Directory.Exists(_system))
                Directory.Delete(_system, true);
            Directory.CreateDirectory(_system);
        }

        public void Dispose()
        {
            _host.Shutdown();
            _form.Dispose();
            Directory.Delete(_system, true);
        }

        private Control Show(string line)
        {
            _host.Start(new[] { line });
            Assert.Empty(_host.Errors);
            var window = (Control)_host.Plugins.Single().Plugin;
            Assert.True(((IWindowPlugin)window).CreateChildWnd(_form));
            ((IWindowPlugin)window).SetWindowPosSize(0, 0, 680, 460);
            _form.Show();
            return window;
        }

        private static T Find<T>(Control window, string name) where T : Control => (T)window.Controls.Find(name, true).Single();

        private static void Fire(string sender, string type)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Sender = sender;
            evt.Receiver = "Nobody";
            EventManager.FireEvent(evt);
        }

        private static bool Within(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            return condition();
        }

        [Fact]
        public void SenderKeepsItsEditedEventListInItsSettingsFileForTheNextStart()
        {
            const string line = "[NotifySender] Solrovan.ServicePlugins.NotifySender.NotifySender_Plugin, SolrovanServicePlugins";
            var sender = Show(line);
            Find<Button>(sender, "AddBtn").PerformClick();
            Find<TextBox>(sender, "NameTb").Text = "Start news";
            Find<TextBox>(sender, "TypeTb").Text = "NEWS_START";
            Find<TextBox>(sender, "ReceiverTb").Text = "PLAYER1";
            _host.Shutdown();

            var saved = XDocument.Load(Path.Combine(_system, "NotifySenderSettings.xml")).Root.Elements("Event").Single();
            Assert.Equal(("Start news", "NEWS_START", "NotifySender", "PLAYER1"),
                ((string)saved.Element("Name"), (string)saved.Element("Type"), (string)saved.Element("Sender"), (string)saved.Element("Receiver")));
            sender = Show(line);
            Assert.Equal("NEWS_START", Find<TextBox>(sender, "TypeTb").Text);
        }

        [Fact]
        public void MonitorShowsWhatItsPresetsFilterLetsThroughColouredByTheirSearches()
        {
            Preset("p1", "Studios", new XElement("From", "Studio"), new XElement("RedSearch", "ALARM"), new XElement("GreenSearch", "Studio"));
            var monitor = Show("[NotifyMonitor] Solrovan.ServicePlugins.NotifyMonitor.NotifyMonitor_Plugin, SolrovanServicePlugins");
            var grid = Find<DataGridView>(monitor, "MainGrid");
            Assert.Equal("Studio", Find<TextBox>(monitor, "FromTb").Text);

            Fire("Studio1", "ALARM_ON");
            Fire("Control", "ALARM_ON");
            Fire("Studio2", "MIC_OPEN");
            Assert.True(Within(() => grid.RowCount == 2), "the filter lets through the studios' notifications only");
            Assert.Equal(new[] { "Studio1", "Studio2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Sender"].Value));
            Assert.True(Within(() => grid.Rows[0].DefaultCellStyle.BackColor == Color.FromArgb(255, 192, 192)
                                     && grid.Rows[1].DefaultCellStyle.BackColor == Color.FromArgb(192, 255, 192)), "rows not coloured");

            var presets = Find<ComboBox>(monitor, "NameCb");
            presets.SelectedIndex = presets.Items.IndexOf("Everything");
            Assert.Equal(("", 0), (Find<TextBox>(monitor, "FromTb").Text, grid.RowCount));
            Fire("Control", "ALARM_ON");
            Assert.True(Within(() => grid.RowCount == 1), "the second preset filters nothing");
            _host.Shutdown();
            Assert.Equal("p2", (string)XDocument.Load(Path.Combine(_system, "NotifyMonitorSettings.xml")).Root.Element("SelectedId"));
        }

        [Fact]
        public void MonitorSavesTheFilterEditedInItsLoadedPreset()
        {
            Preset("p1", "Studios", new XElement("From", "Studio"));
            var monitor = Show("[NotifyMonitor] Solrovan.ServicePlugins.NotifyMonitor.NotifyMonitor_Plugin, SolrovanServicePlugins");
            Find<TextBox>(monitor, "FromTb").Text = "Studio1";

            // The save confirms with a message box: press its OK.
            bool confirmed = false;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                    if (box == null || confirmed)
                        return;
                    confirmed = true;
                    box.BeginInvoke(new Action(box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick));
                };
                timer.Start();
                Find<Button>(monitor, "SaveBtn").PerformClick();
            }
            Assert.True(confirmed, "nothing was saved");
            var saved = XDocument.Load(Path.Combine(_system, "NotifyMonitorSettings.xml")).Root.Elements("Preset").Single(p => (string)p.Element("Id") == "p1");
            Assert.Equal("Studio1", (string)saved.Element("From"));
        }

        [Fact]
        public void MonitorShowsEachValueUnderItsColumnAfterAPresetListsANewColumnFirst()
        {
            XElement Column(string name) => new XElement("ValueColumn", new XElement("Name", name), new XElement("ValuePath", name));
            new XElement("NotifyMonitorSettings", new XElement("SelectedId", "p1"), new XElement("IsWork", true),
                new XElement("Preset", new XElement("Id", "p1"), new XElement("Name", "Wind"), Column("WIND")),
                new XElement("Preset", new XElement("Id", "p2"), new XElement("Name", "Weather"), Column("TEMP"), Column("WIND")))
                .Save(Path.Combine(_system, "NotifyMonitorSettings.xml"));
            var monitor = Show("[NotifyMonitor] Solrovan.ServicePlugins.NotifyMonitor.NotifyMonitor_Plugin, SolrovanServicePlugins");
            var grid = Find<DataGridView>(monitor, "MainGrid");
            var presets = Find<ComboBox>(monitor, "NameCb");
            presets.SelectedIndex = presets.Items.IndexOf("Weather");

            var evt = EventManager.CreateDigiEvent();
            evt.Type = "WEATHER";
            evt.Sender = "Station";
            evt.Receiver = "Nobody";
            evt.SetValue("TEMP", "12");
            evt.SetValue("WIND", "7");
            EventManager.FireEvent(evt);
            Assert.True(Within(() => grid.RowCount == 1), "monitor shows no notification");
            Assert.Equal(("12", "7"), ((string)grid.Rows[0].Cells["TEMP"].Value, (string)grid.Rows[0].Cells["WIND"].Value));
        }

        private void Preset(string id, string name, params XElement[] values)
        {
            new XElement("NotifyMonitorSettings", new XElement("SelectedId", id), new XElement("IsWork", true),
                new XElement("Preset", new XElement("Id", id), new XElement("Name", name), values),
                new XElement("Preset", new XElement("Id", "p2"), new XElement("Name", "Everything")))
                .Save(Path.Combine(_system, "NotifyMonitorSettings.xml"));
        }
    }
}
