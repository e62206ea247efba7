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

        public static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        /// <summary>
        /// Runs a window's own click handler, as its button or menu item does.
        /// </summary>
        public static void Click(object obj, string handler)
        {
            obj.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, new object[] { null, EventArgs.Empty });
        }
    }
}
