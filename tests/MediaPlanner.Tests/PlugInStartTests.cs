using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using MediaPlanner;
using MediaPlanner.Properties;
using Solrovan.Events;
using Solrovan.Sys;
using Xunit;

namespace MediaPlanner.Tests
{
    /// <summary>
    /// The start of samples/media-planner.cfg: the host creates the planner as a window plug-in.
    /// </summary>
    public class PlugInStartTests
    {
        private static readonly string Samples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples"));

        [Fact]
        public void ThePlannerFromTheSampleListensForUserChangesAndRefusesAWindowWithoutAnMdbString()
        {
            using (var host = new PluginHost())
            using (var page = new Form())
            {
                host.Start(File.ReadAllLines(Path.Combine(Samples, "media-planner.cfg")));
                Assert.Empty(host.Errors);
                var planner = host.Plugins.Select(p => p.Plugin).OfType<MediaPlannerControl>().Single();

                // The sample has no MDB string: the planner tells the user in a message box,
                // which the test reads and answers.
                string told = null;
                bool created;
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                        if (box == null)
                            return;
                        told = (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                        box.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    };
                    timer.Start();
                    created = planner.CreateChildWnd(page);
                }
                Assert.False(created);
                Assert.Equal(Resources.Str_EmptyDbConnection, told);

                // SetSite subscribed the planner to USER_CHANGED: the bus has a receiver for it
                // until the planner shuts down. The host's user is the planner's user before a
                // login (-1), so the event changes nothing.
                ((HostUser)Administration.CurrentUser).DbId = -1;
                Assert.True(EventManager.FireEvent(UserChanged()));
                planner.Shutdown();
                Assert.False(EventManager.FireEvent(UserChanged()));
            }
        }

        private static IEvent UserChanged()
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "USER_CHANGED";
            return evt;
        }
    }
}
