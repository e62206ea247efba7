using System;
using System.IO;
using System.Linq;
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
        public void ThePlannerFromTheSampleRefusesAWindowWithoutAnMdbString()
        {
            using (var host = new PluginHost())
            using (var page = new Form())
            {
                host.Start(File.ReadAllLines(Path.Combine(Samples, "media-planner.cfg")));
                Assert.Empty(host.Errors);
                var planner = host.Plugins.Select(p => p.Plugin).OfType<MediaPlannerControl>().Single();

                // The sample has no MDB string: the planner tells the user in a message box,
                // which the test reads and answers.
                bool created = false;
                var told = PlannerWithoutServer.AnswerMessageBoxes(() => created = planner.CreateChildWnd(page));
                Assert.False(created);
                Assert.Equal(new[] { Resources.Str_EmptyDbConnection }, told);
            }
        }

        [Fact]
        public void AUserChangedOnTheBusSwitchesThePlannerToTheHostsNewUser()
        {
            using (var planner = new PlannerWithoutServer())
            {
                // The planner took the host's user (0, none) when its window was created.
                ((HostUser)Administration.CurrentUser).DbId = 7;

                // The bus delivers on the planner's own thread, which tells the user in a message box.
                var told = PlannerWithoutServer.AnswerMessageBoxes(() => Assert.True(EventManager.FireEvent(UserChanged())), 1);
                Assert.Equal(new[] { "User changed!" }, told);
                Assert.Equal(7, planner.Planner.LogginUserId);
                Assert.True(planner.Planner.Enabled);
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
