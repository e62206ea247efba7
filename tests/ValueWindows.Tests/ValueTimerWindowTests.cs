using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ValueWindows.Tests
{
    /// <summary>
    /// The value timer window (025) as the host starts it beside the ValueServer (063): its
    /// list's menu, and a timer started by a GPI bit.
    /// </summary>
    public class ValueTimerWindowTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly Form _form = new Form();
        private readonly BlockingCollection<IEvent> _writes = new BlockingCollection<IEvent>();
        private readonly DelegateEventReceiver _monitor;

        public ValueTimerWindowTests()
        {
            _monitor = new DelegateEventReceiver(e => { _writes.Add(e); return null; }, "TEST");
            _monitor.Subscribe("SET_VALUE", "ValueServer", null, null);
        }

        public void Dispose()
        {
            _monitor.Disconnect();
            _host.Shutdown();
            _form.Dispose();
        }

        /// <summary>
        /// Runs the click while the user acts on the dialogs it opens: each step gets the newest
        /// open form and returns true once it has acted on it.
        /// </summary>
        private static void Script(Action click, params Func<Form, bool>[] steps)
        {
            int step = 0;
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    if (step < steps.Length && form != null && steps[step](form))
                        step++;
                };
                timer.Start();
                click();
            }
            Assert.Equal(steps.Length, step);
        }

        /// <summary>
        /// The timer dialog: sets the fields given (null leaves one as it is) and presses OK.
        /// </summary>
        private static Func<Form, bool> Timer(string id, string value_name, string description = null)
        {
            return form =>
            {
                if (!(form is EditTimerInfo))
                    return false;
                if (id != null)
                    form.Controls.Find("txtTimerID", true).Single().Text = id;
                if (value_name != null)
                    form.Controls.Find("txtValueName", true).Single().Text = value_name;
                if (description != null)
                    form.Controls.Find("txtDescription", true).Single().Text = description;
                form.BeginInvoke(new Action(((Button)form.AcceptButton).PerformClick));
                return true;
            };
        }

        private static Func<Form, bool> Answer(string button)
        {
            return form =>
            {
                if (form.GetType().Name != "MessageBoxForm")
                    return false;
                form.BeginInvoke(new Action(form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick));
                return true;
            };
        }

        [Fact]
        public void TimersAreAddedEditedCopiedAndDeletedFromTheListsMenuAndTheUsersAreSaved()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063", "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025" });
            Assert.Empty(_host.Errors);
            var window = _host.Plugins.Select(p => p.Plugin).OfType<ValueTimer>().Single();
            _form.Show();
            Assert.True(((IWindowPlugin)window).CreateChildWnd(_form));
            var list = (ListView)window.Controls.Find("lstSettings", true).Single();
            ToolStripItem Menu(string name) => list.ContextMenuStrip.Items[name];
            ListViewItem Row(string id) => list.Items.Cast<ListViewItem>().Single(i => i.Text == id);
            void Pick(string id)
            {
                list.SelectedItems.Clear();
                Row(id).Selected = true;
                list.FocusedItem = Row(id);
            }

            Script(() => Menu("toolStripMenuAdd").PerformClick(), Timer("A1", "Alarm"));
            Pick("A1");
            Script(() => Menu("toolStripMenuEdit").PerformClick(), Timer(null, null, "Fire alarm"));
            Assert.Equal("Fire alarm", Row("A1").SubItems[1].Text);

            // A copy must take another value name: OK is refused until it has one.
            Pick("A1");
            Script(() => Menu("toolStripMenuCopy").PerformClick(), Timer("A2", null), Answer("OK"), Timer(null, "Alarm2"));
            Assert.Equal(new[] { "A1", "A2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal("Fire alarm", Row("A2").SubItems[1].Text);

            Pick("A1");
            Script(() => Menu("toolStripMenuDel").PerformClick(), Answer("Yes"));
            Assert.Equal(new[] { "A2" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));

            ((IWindowPlugin)window).DestroyWindow();
            var saved = _host.Settings.FindNode("Plugins\\Timer\\SettingItems");
            Assert.Equal(new[] { "A2;Alarm2;;\"Fire alarm\";False;;0;0;;;;;0;False;True" }, saved.Values.Cast<IValue>().Select(v => (string)v.Value));
        }

        private IEvent NextWrite(string state)
        {
            IEvent evt;
            while (_writes.TryTake(out evt, 5000))
                if ((string)evt.GetValue("State") == state)
                    return evt;
            throw new TimeoutException("no value with State " + state);
        }

        [Fact]
        public void TimerStartedByItsGpiBitStopsAndResetsItself()
        {
            // TimerID;ValueName;ValueServerAddress;Description;Autoreset;;StartPos;StopPos;IndAddress;IndID;DuGPIAddress;DuGPI_COMName;DuGPIBitNum;DuGPIBitVal;StopTimerByPassive
            _host.Start(new[]
            {
                "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                "[Timer] Solrovan.Plugins.ValueTimer, SolrovanPlugins025",
                "TimerInfo \"G1;OnAir;;;True;;0.3;0;;;;GPI1;2;True;True\"",
            });
            Assert.Empty(_host.Errors);

            var evt = EventManager.CreateDigiEvent();
            evt.Type = "DU_GPI";
            evt.Sender = "gpi";
            evt.SetValue("DU_COM_NAME", "GPI1");
            evt.SetValue("OLD_VAL", 1L);
            evt.SetValue("NEW_VAL", 3L);
            Assert.True(EventManager.FireEvent(evt));

            Assert.Equal(0.3f, NextWrite("ETS_STARTED").GetValue("Position"));
            Assert.Equal(0f, NextWrite("ETS_STOPPED").GetValue("Position"));
            Assert.Equal(0.3f, NextWrite("ETS_RESET").GetValue("Position"));
        }
    }
}
