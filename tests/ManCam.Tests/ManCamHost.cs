using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Host;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace ManCam.Tests
{
    /// <summary>
    /// The host stand-in with the settings and the schedule folder of samples/mancam.cfg, the
    /// test's listeners and a form for the windows.
    /// </summary>
    public class ManCamHost : IDisposable
    {
        public static readonly string Samples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples"));

        public readonly PluginHost Host = new PluginHost();
        public readonly Form Form = new Form { Width = 800, Height = 500 };
        private readonly List<IDisposable> _peers = new List<IDisposable>();

        public ManCamHost()
        {
            Host.Settings.LoadFromXmlStr(File.ReadAllText(Path.Combine(Samples, "mancam.settings.xml")));
        }

        public void Dispose()
        {
            Host.Shutdown();
            Form.Dispose();
            foreach (var peer in _peers)
                peer.Dispose();
        }

        public T Peer<T>(T peer) where T : IDisposable
        {
            _peers.Add(peer);
            return peer;
        }

        /// <summary>
        /// Starts the sections of a config, as samples/mancam.cfg gives them, on the sample's
        /// schedule folders.
        /// </summary>
        public void Start(params string[] lines)
        {
            Host.Start(new[] { "schedules \"" + Path.Combine(Samples, "mancam") + "\"" }.Concat(lines));
        }

        public T Plugin<T>()
        {
            return Host.Plugins.Select(p => p.Plugin).OfType<T>().Single();
        }

        /// <summary>
        /// Shows a window plug-in in the test's form.
        /// </summary>
        public T Show<T>() where T : Control
        {
            var window = Plugin<T>();
            Form.Show();
            Assert.True(((IWindowPlugin)window).CreateChildWnd(Form));
            window.Dock = DockStyle.Fill;
            return window;
        }

        public static void Fire(string type, string sender, string receiver, params object[] names_and_values)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Sender = sender;
            evt.Receiver = receiver;
            for (int i = 0; i < names_and_values.Length; i += 2)
                evt.SetValue((string)names_and_values[i], names_and_values[i + 1]);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// The signal detector's status of a microphone with signal (or without), as it sends it:
        /// a "channel" node a detector.
        /// </summary>
        public static void MicrophoneActive(string detector_id, bool signal = true)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "status";
            evt.Sender = "SignalDetectorManagerPlugin";
            evt.Receiver = "VisualRadioPlugin";
            var channel = evt.CreateNode("channel", "");
            channel.SetValue("id", detector_id);
            channel.SetValue("status", signal);
            EventManager.FireEvent(evt);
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

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// An item of a tool strip or of a control's context menu, by name.
        /// </summary>
        public static ToolStripItem Item(ToolStrip strip, string name)
        {
            return strip.Items.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the click while the user works the modal dialog it opens and closes it with the
        /// button named (its accept button when none is).
        /// </summary>
        public static void Dialog<T>(Action click, Action<T> fill, string ok_button = null) where T : Form
        {
            bool done = false;
            var end = DateTime.Now.AddSeconds(10);
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                    // Another window in its place (a message box) is closed, so the test fails
                    // instead of waiting for ever.
                    if (dialog == null && !done && DateTime.Now > end)
                        Application.OpenForms.Cast<Form>().Last().Close();
                    if (dialog == null || done)
                        return;
                    done = true;
                    fill(dialog);
                    var ok = ok_button == null ? (Button)dialog.AcceptButton : Find<Button>(dialog, ok_button);
                    dialog.BeginInvoke(new Action(ok.PerformClick));
                };
                timer.Start();
                click();
            }
            Assert.True(done);
        }
    }
}
