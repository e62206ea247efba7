using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using RouterManualControl;
using Xunit;

namespace RouterControl.Tests
{
    /// <summary>
    /// A host with the matrix server stand-in "Matrix1" and the RouterMatrixManager, as
    /// samples/router.cfg starts them; the matrix requests the router sends are recorded.
    /// </summary>
    public class RouterFixture : IDisposable
    {
        public static readonly string[] Matrix =
        {
            "[Matrix1] MatrixServer.MatrixServerPlugin, MatrixServer",
            "pin IN1 input \"Mic 1\"",
            "pin IN2 input \"Mic 2\"",
            "pin OUT1 output \"PGM\"",
            "pin OUT2 output \"REC\"",
            "pin PFL output \"Prelisten\" pfl",
            "route OUT1 IN1",
            "[RouterMatrixManager] RouterManualControl.RouterMatrixManager, RouterManualControl",
        };

        public readonly PluginHost Host = new PluginHost();
        public readonly Form Form = new Form { Width = 800, Height = 500 };
        private readonly BlockingCollection<IEvent> _requests = new BlockingCollection<IEvent>();
        private readonly DelegateEventReceiver _monitor;

        public RouterFixture()
        {
            Host.Settings.SetValue("Machine\\RouterControlSettings\\MatrixSettings\\MainMatrix\\Address", "Matrix1");
            Host.Settings.SetValue("Machine\\RouterControlSettings\\pfl\\DstPinId", "PFL");
            _monitor = new DelegateEventReceiver(e => { _requests.Add(e); return null; }, "MatrixMonitor");
            _monitor.Subscribe("matrix_request", "Matrix1", null, null);
        }

        public void Dispose()
        {
            _monitor.Disconnect();
            Host.Shutdown();
            Form.Dispose();
        }

        public IMatrixControl Matrix1
        {
            get { return RouterMatrixManager.MatrixManager.ActiveMatrixControl; }
        }

        /// <summary>
        /// Starts the matrix and the manager and waits until the main matrix is in charge.
        /// </summary>
        public void Start()
        {
            Host.Start(Matrix);
            Assert.Empty(Host.Errors);
            Assert.True(PumpUntil(() => RouterMatrixManager.MatrixManager.ActiveMatrixControl != null));
        }

        /// <summary>
        /// Starts a window plug-in and shows it in the test's form.
        /// </summary>
        public T Show<T>(params string[] lines) where T : Control
        {
            Host.Start(lines);
            Assert.Empty(Host.Errors);
            var window = Host.Plugins.Select(p => p.Plugin).OfType<T>().Last();
            Form.Show();
            Assert.True(((IWindowPlugin)window).CreateChildWnd(Form));
            window.Dock = DockStyle.Fill;
            return window;
        }

        /// <summary>
        /// The next matrix request with this command, skipping others.
        /// </summary>
        public IEvent Next(string cmd)
        {
            var end = DateTime.Now.AddSeconds(5);
            while (DateTime.Now < end)
            {
                IEvent evt;
                if (_requests.TryTake(out evt, 10))
                {
                    if ((string)evt.GetValue("cmd_id") == cmd)
                        return evt;
                }
                else
                    Application.DoEvents();
            }
            throw new TimeoutException("no " + cmd + " request");
        }

        public static bool PumpUntil(Func<bool> condition, int timeout_ms = 5000)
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

        /// <summary>
        /// A control of the window, found by its name.
        /// </summary>
        public static T Find<T>(Control window, string name) where T : Control
        {
            return (T)window.Controls.Find(name, true).Single();
        }

        private static Control[] All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c))).ToArray();
        }

        /// <summary>
        /// A tool strip button or menu item of the window: on its tool strips, their drop-downs
        /// and the context menus of its controls.
        /// </summary>
        public static ToolStripItem Item(Control window, string name)
        {
            return All(window).SelectMany(c => new[] { c as ToolStrip, c.ContextMenuStrip }).Where(strip => strip != null).Distinct()
                .SelectMany(strip => All(strip.Items)).Where(item => item.Name == name).Distinct().Single();
        }

        private static ToolStripItem[] All(ToolStripItemCollection items)
        {
            return items.Cast<ToolStripItem>().SelectMany(i => new[] { i }.Concat(i is ToolStripDropDownItem ? All(((ToolStripDropDownItem)i).DropDownItems) : new ToolStripItem[0])).ToArray();
        }

        /// <summary>
        /// Clicks the window's button or tool strip item of this name, as the user does.
        /// </summary>
        public static void Click(Control window, string name)
        {
            var button = window.Controls.Find(name, true).OfType<IButtonControl>().SingleOrDefault();
            if (button != null)
                button.PerformClick();
            else
                Item(window, name).PerformClick();
        }

        /// <summary>
        /// Plays the user: every 50 ms the newest open form goes to the current step, which acts on
        /// it and returns true to go on to the next step (or false to wait). A step that waits
        /// 10 s in vain, or fails, closes the dialogs.
        /// </summary>
        public static void Script(Action click, params Func<Form, bool>[] steps)
        {
            int step = 0;
            Exception failure = null;
            var end = DateTime.Now.AddSeconds(10);
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                    try
                    {
                        if (failure == null && step < steps.Length && form != null && steps[step](form))
                        {
                            step++;
                            end = DateTime.Now.AddSeconds(10);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                        end = DateTime.MinValue;
                    }
                    if (DateTime.Now > end && form != null && form.Modal)
                        form.Close();
                };
                timer.Start();
                click();
                timer.Stop();
            }
            if (failure != null)
                throw new Exception("step " + step + " failed", failure);
            Assert.Equal(steps.Length, step);
        }

        /// <summary>
        /// A step that clicks the form's button or tool strip item, once the step's timer tick is over.
        /// </summary>
        public static bool Press(Form form, string name)
        {
            form.BeginInvoke(new Action(() => Click(form, name)));
            return true;
        }

        public static bool Close(Form form)
        {
            form.BeginInvoke(new Action(form.Close));
            return true;
        }

        /// <summary>
        /// A step that answers the message box showing this text with its button (the text is
        /// what Mono's message box form keeps).
        /// </summary>
        public static bool Answer(Form form, string text, string button)
        {
            if (form.GetType().Name != "MessageBoxForm"
                || (string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) != text)
                return false;
            form.Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
            return true;
        }
    }
}
