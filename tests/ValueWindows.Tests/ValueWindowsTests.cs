using System;
using System.Collections.Concurrent;
using System.Drawing;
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
    /// <summary>
    /// The value timer (025) and the value text editor (087) as the host starts them, beside the
    /// real ValueServer (063).
    /// </summary>
    public class ValueWindowsTests : IDisposable
    {
        private const string ValueServer = "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063";
        private readonly PluginHost _host = new PluginHost();
        private readonly Form _form = new Form();
        // Every SET_VALUE that reaches the ValueServer, and the ValueServer's replies to this test.
        private readonly BlockingCollection<IEvent> _writes = new BlockingCollection<IEvent>();
        private readonly BlockingCollection<IEvent> _replies = new BlockingCollection<IEvent>();
        private readonly DelegateEventReceiver _monitor;

        public ValueWindowsTests()
        {
            _monitor = new DelegateEventReceiver(e =>
            {
                (e.Receiver == "TEST" ? _replies : _writes).Add(e);
                return null;
            }, "TEST");
            _monitor.Subscribe("SET_VALUE", "ValueServer", null, null);
        }

        public void Dispose()
        {
            _monitor.Disconnect();
            _host.Shutdown();
            _form.Dispose();
        }

        private T Start<T>(params string[] lines) where T : Control
        {
            _host.Start(lines);
            Assert.Empty(_host.Errors);
            var window = _host.Plugins.Select(p => p.Plugin).OfType<T>().Single();
            _form.Show();
            Assert.True(((IWindowPlugin) window).CreateChildWnd(_form));
            return window;
        }

        /// <summary>
        /// The control of that name, once the window has made it.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control
        {
            Control[] found = null;
            PumpUntil(() => (found = parent.Controls.Find(name, true)).Length > 0);
            return (T) found.Single();
        }

        private static bool PumpUntil(Func<bool> condition, int timeout_ms = 5000)
        {
            var end = DateTime.Now.AddMilliseconds(timeout_ms);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        private static void Fire(string type, string receiver, params object[] names_values)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Receiver = receiver;
            evt.Sender = "TEST";
            for (int i = 0; i < names_values.Length; i += 2)
                evt.SetValue((string) names_values[i], names_values[i + 1]);
            Assert.True(EventManager.FireEvent(evt));
        }

        /// <summary>
        /// The value the ValueServer holds, as it answers GET_VALUE.
        /// </summary>
        private IEvent Stored(string value_name)
        {
            Fire("GET_VALUE:" + value_name, "ValueServer", "x", 0);
            IEvent reply;
            Assert.True(_replies.TryTake(out reply, 5000));
            return reply;
        }

        /// <summary>
        /// The next write of a value to the ValueServer whose State is the one asked for.
        /// </summary>
        private IEvent NextWrite(string state)
        {
            IEvent evt;
            while (_writes.TryTake(out evt, 5000))
                if ((string) evt.GetValue("State") == state)
                    return evt;
            throw new TimeoutException("no value with State " + state);
        }

        [Fact]
        public void TimerStartedByItsIndicatorCountsToItsStopPositionOnTheValueServer()
        {
            Start<ValueTimer>(ValueServer,
                "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025",
                "TimerInfo \"T1;Countdown;;;False;;0.5;0;;ON_AIR;;;0;False;True\"");

            Fire("DU_IND_ON", null, "IND_ID", "ON_AIR");

            Assert.Equal(0.5f, NextWrite("ETS_STARTED").GetValue("Position"));
            Assert.Equal(0f, NextWrite("ETS_STOPPED").GetValue("Position"));
            IEvent stored = null;
            Assert.True(SpinWait.SpinUntil(() => (string) (stored = Stored("Countdown")).GetValue("State") == "ETS_STOPPED", 5000));
            Assert.Equal(0f, stored.GetValue("Position"));
        }

        [Fact]
        public void StopValueTimerActionStopsTheNamedTimerBeforeItsStopPosition()
        {
            Start<ValueTimer>(ValueServer,
                "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025",
                "TimerInfo \"T2;Elapsed;;;False;;0;100;;;;;0;False;True\"");
            var actions = _host.Actions["ScheduledTasks"];
            var args = new ValueTimer.TimerActionArgs { ValueTimerName = "T2" };

            actions.Single(a => a.Info.UID == "RunValueTimer").Do(null, args);
            NextWrite("ETS_STARTED");
            actions.Single(a => a.Info.UID == "StopValueTimer").Do(null, args);

            Assert.InRange((float) NextWrite("ETS_STOPPED").GetValue("Position"), 0f, 50f);
        }

        [Fact]
        public void StoppedTimerStartedAgainGoesOnFromWhereItStopped()
        {
            Start<ValueTimer>(ValueServer,
                "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025",
                "TimerInfo \"T3;Resumed;;;False;;0;100;;;;;0;False;True\"");
            var actions = _host.Actions["ScheduledTasks"];
            var args = new ValueTimer.TimerActionArgs { ValueTimerName = "T3" };

            actions.Single(a => a.Info.UID == "RunValueTimer").Do(null, args);
            NextWrite("ETS_STARTED");
            Thread.Sleep(1000);
            actions.Single(a => a.Info.UID == "StopValueTimer").Do(null, args);
            var stopped = (float) NextWrite("ETS_STOPPED").GetValue("Position");
            actions.Single(a => a.Info.UID == "RunValueTimer").Do(null, args);
            NextWrite("ETS_STARTED");

            // The first step after the new start counts on from the kept position.
            Assert.InRange((float) NextWrite("ETS_STARTED").GetValue("Position"), stopped, 100f);
        }

        [Fact]
        public void ConfigTimerIsListedGreyAndOnlyUserTimersAreSaved()
        {
            const string user_timer = "U1;UserValue;;\"Mine\";False;;10;0;;;;;0;False;True";
            _host.Settings.CreateNode("Plugins\\Timer\\SettingItems", null).SetValue("ITEM_0", user_timer);
            var timer = Start<ValueTimer>(
                "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025",
                "TimerInfo \"News;NewsCountdown;;News countdown;False;;60;0;;;;;0;False;True\"");

            var rows = Find<ListView>(timer, "lstSettings").Items.Cast<ListViewItem>().ToList();
            Assert.Equal(new[] { "News", "U1" }, rows.Select(r => r.Text));
            Assert.Equal(Color.LightGray, rows[0].BackColor);
            Assert.NotEqual(Color.LightGray, rows[1].BackColor);

            ((IWindowPlugin) timer).DestroyWindow();
            var saved = _host.Settings.FindNode("Plugins\\Timer\\SettingItems");
            Assert.Equal(new[] { user_timer }, saved.Values.Cast<IValue>().Select(v => (string) v.Value));
        }

        private Solrovan.Plugins.ValueTextEditor StartEditor()
        {
            var editor = Start<Solrovan.Plugins.ValueTextEditor>(ValueServer,
                "[Editor] Solrovan.Plugins.ValueTextEditor, Solrovan087",
                "ValueServerAddress /STUDIO.ValueServer",
                "SettingItem \"Title\tTitle\t\tplain\"");
            // The panel is enabled once the ValueServer has answered the first read.
            Assert.True(PumpUntil(() => Find<Panel>(editor, "listPanel").Enabled));
            return editor;
        }

        [Fact]
        public void EditorSendsTheEditedValueAndShowsWhatTheValueServerReturns()
        {
            var editor = StartEditor();
            var text = Find<RichTextBox>(editor, "txtValue");

            text.Text = "Hello";
            Find<Button>(editor, "btnSend").PerformClick();
            // The editor follows the writes to the ValueServer, its own too: it shows it once sent.
            text.Text = "typing";
            Assert.True(PumpUntil(() => text.Text == "Hello"));
            Assert.Equal("Hello", Stored("Title").GetValue("value"));

            text.Text = "not sent";
            Find<Button>(editor, "btnCancel").PerformClick();
            Assert.True(PumpUntil(() => text.Text == "Hello"));
        }

        [Fact]
        public void EditorIsDisabledWhileTheValueServersHostIsDisconnected()
        {
            var editor = StartEditor();
            var panel = Find<Panel>(editor, "listPanel");

            Fire("HOST_DISCONNECTED", null, "HOST_NAME", "STUDIO");
            Assert.True(PumpUntil(() => !panel.Enabled));
            Fire("HOST_CONNECTED", null, "HOST_NAME", "STUDIO");
            Assert.True(PumpUntil(() => panel.Enabled));
        }

        [Fact]
        public void BoldButtonTagsTheSelectionOfAnHtmlValue()
        {
            var editor = StartEditor();
            var text = Find<RichTextBox>(editor, "txtValue");
            // The format comes with the value from the ValueServer.
            Fire("SET_VALUE:Title", "ValueServer", "value", "news", "format", "html");
            Assert.True(PumpUntil(() => text.Text == "news"));
            _form.Activate();
            text.Focus();
            text.SelectAll();
            var bold = Find<ToolStrip>(editor, "toolStrip1").Items["tlsHtmlB"];
            Assert.True(PumpUntil(() => bold.Enabled));

            bold.PerformClick();

            Assert.Equal("<b>news</b>", text.Text);
        }
    }
}
