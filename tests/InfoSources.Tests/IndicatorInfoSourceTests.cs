using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan.Events;
using Xunit;

namespace InfoSources.Tests
{
    /// <summary>
    /// The Indicator InfoSource window (080) as the host starts it, beside the real ValueServer
    /// (063) and, for a node's meters, a TcpConnect link (011) to a node of the test's own.
    /// </summary>
    public class IndicatorInfoSourceTests
    {
        private const string ValueServer = "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063";
        private const string Meters = "[meters] Solrovan.Plugins.IndicatorInfoSource, SolrovanPlugins080";

        /// <summary>
        /// Asks the ValueServer for the value until it is there (a value the ValueServer lacks
        /// comes back empty).
        /// </summary>
        internal static IEvent StoredValue(string name)
        {
            var tester = new Catcher("tester");
            var end = DateTime.Now.AddSeconds(15);
            while (DateTime.Now < end)
            {
                EventManager.FireEvent(Catcher.Fire("GET_VALUE:" + name, "tester", "ValueServer"));
                var reply = tester.Next("SET_VALUE:" + name);
                if (reply.Values.Cast<object>().Any() || reply.Cast<object>().Any())
                {
                    tester.Connection.Disconnect();
                    return reply;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("no value " + name);
        }

        [Fact]
        public void NodeMeterReplyReachesTheValueServer()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            {
                host.Start(new[]
                {
                    ValueServer,
                    "[tcp1] GalroTor.Plugins.TcpConnect, GalroTor011",
                    "Address 127.0.0.1:" + node.Port,
                    "Terminator 0D0A",
                    Meters,
                    "RequestFreq 10",
                    // meter;value name;source type (1: node);source address;value server;release;hold s;fall dB/s;rate Hz;lowest dBFS
                    "SettingItem \"ICH.1;StudioLevel;1;tcp1;;0.5;3;13.3;10;60\"",
                });
                Assert.Empty(host.Errors);

                // The link's loop makes its first attempt after 10 s.
                node.Accept(20000);
                Assert.Equal("LOGIN\r\n", node.ReadUntil("\r\n"));
                Assert.Equal("MTR\r\n", node.ReadUntil("\r\n"));
                node.Write("MTR ICH 2 PEEK:-10:-10 RMS:-50:-50\r\nMTR ICH 1 PEEK:-100:-120 RMS:-200:-800\r\n");

                // The RMS levels of meter ICH 1, in tenths of a dB, go through the item's ballistics.
                var level = StoredValue("StudioLevel");
                Assert.Equal(-20f, Convert.ToSingle(level.GetValue("BarL")));
                // -80 dB is below the item's lowest level (60 dBFS, the default the line repeats).
                Assert.Equal(-60f, Convert.ToSingle(level.GetValue("BarR")));
                Assert.Equal(-20f, Convert.ToSingle(level.GetValue("PeakL")));
            }
        }

        [Fact]
        public void ConfiguredNodeMeterThatGetsNoReplyIsShownInError()
        {
            using (var node = new Peer())
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[]
                {
                    ValueServer,
                    "[tcp1] GalroTor.Plugins.TcpConnect, GalroTor011",
                    "Address 127.0.0.1:" + node.Port,
                    "Terminator 0D0A",
                    Meters,
                    "SettingItem \"ICH.1;StudioLevel;1;tcp1;;0.5;3;13.3;10;60\"",
                });
                Assert.Empty(host.Errors);
                var window = (Control)host.Plugins.Single(p => p.UniqueId == "meters").Plugin;
                form.Show();
                Assert.True(((Solrovan.Plugins.IWindowPlugin)window).CreateChildWnd(form));
                var item = ((DataGridView)window.Controls.Find("gridSettings", true).Single()).Rows[0].DataBoundItem;
                var meter = (Control)item.GetType().GetField("IndControl").GetValue(item);

                // The node never answers: after 5 s without a level the meter turns to error.
                var end = DateTime.Now.AddSeconds(15);
                while (DateTime.Now < end && !(bool)meter.GetType().GetProperty("Error").GetValue(meter))
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                Assert.True((bool)meter.GetType().GetProperty("Error").GetValue(meter));
            }
        }

        [Fact]
        public void SavedTestSweepItemSendsFallingLevels()
        {
            using (var host = new PluginHost())
            {
                host.Settings.Node("PluginTypes\\Solrovan.Plugins.IndicatorInfoSource\\SettingItems")
                    .SetValue("ITEM_0", "TEST.1;Sweep;3;test;;0.5;3;13.3;10;60");
                var watcher = new Catcher("watcher");
                watcher.Connection.Subscribe("SET_VALUE:Sweep");
                host.Start(new[] { ValueServer, Meters });
                Assert.Empty(host.Errors);

                // The sweep falls from 0 dB by 1 dB each 40 ms for 2.4 s; the item sends 10 times a second.
                var levels = Enumerable.Range(0, 5).Select(i => watcher.Next("SET_VALUE:Sweep")).ToList();
                Assert.All(levels, e => Assert.Equal("ValueServer", e.Receiver));
                var bars = levels.Select(e => Convert.ToSingle(e.GetValue("BarL"))).ToList();
                Assert.Equal(bars, levels.Select(e => Convert.ToSingle(e.GetValue("PeakR"))));
                Assert.InRange(bars[0], -60f, -1f);
                for (int i = 1; i < bars.Count; i++)
                    Assert.InRange(bars[i - 1] - bars[i], 1f, 5f);
            }
        }

        [Fact]
        public void MeterAddedInTheWindowJoinsTheGridAndSendsItsLevels()
        {
            using (var host = new PluginHost())
            using (var form = new Form())
            {
                host.Start(new[] { ValueServer, Meters });
                Assert.Empty(host.Errors);
                var window = (Control)host.Plugins.Single(p => p.UniqueId == "meters").Plugin;
                form.Show();
                Assert.True(((Solrovan.Plugins.IWindowPlugin)window).CreateChildWnd(form));
                var grid = (DataGridView)window.Controls.Find("gridSettings", true).Single();

                // The edit dialog is modal: fill it in and press OK once it shows.
                EventHandler fill = null;
                fill = (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "EditSettingItem");
                    if (dialog == null || !dialog.Visible)
                        return;
                    Application.Idle -= fill;
                    dialog.Controls.Find("txtMeterID", true)[0].Text = "TEST.2";
                    dialog.Controls.Find("txtValueName", true)[0].Text = "Added";
                    dialog.Controls.Find("txtSourceAddress", true)[0].Text = "sweep";
                    var type = (ComboBox)dialog.Controls.Find("cmbSourceType", true)[0];
                    type.SelectedIndex = type.Items.Count - 1;
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                Application.Idle += fill;
                grid.ContextMenuStrip.Items[0].PerformClick();

                Assert.Equal(1, grid.Rows.Count);
                // The row is bound to the new item (080's SettingItem, a name other parts share).
                var added = grid.Rows[0].DataBoundItem;
                Assert.Equal("TEST.2", added.GetType().GetProperty("MeterID").GetValue(added));
                Assert.InRange(Convert.ToSingle(StoredValue("Added").GetValue("BarL")), -60f, 0f);
            }
        }
    }
}
