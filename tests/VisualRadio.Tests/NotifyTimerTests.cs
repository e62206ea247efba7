using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Host;
using Solrovan.Events;
using Xunit;

namespace VisualRadio.Tests
{
    /// <summary>
    /// The scene manager's progress requests to the players (ASK_NOTIFY every 10 s).
    /// </summary>
    public class NotifyTimerTests
    {
        private static readonly string SampleConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples", "visualradio.cfg");

        /// <summary>
        /// A player's end point that keeps what it is sent.
        /// </summary>
        private class Player : IEventEndPoint
        {
            public readonly BlockingCollection<IEvent> Got = new BlockingCollection<IEvent>();
            public string EventEndPointName => "NotifyPlayer";
            public bool OnAcceptEvent(IEvent evt) { return true; }
            public IEvent OnEvent(IEvent evt) { Got.Add(evt); return null; }
        }

        [Fact]
        public void AfterShutdownThePlayersAreAskedNoMore()
        {
            using (var host = new PluginHost())
            {
                var player = new Player();
                host.Bus.Connect(player, player.EventEndPointName);
                host.Start(File.ReadAllLines(SampleConfig));
                Assert.Empty(host.Errors);

                // The timer's first tick asks the player for its progress.
                IEvent evt;
                Assert.True(player.Got.TryTake(out evt, 15000), "no ASK_NOTIFY");
                Assert.Equal("ASK_NOTIFY PROGRESS", evt.Type + " " + evt.GetValue("NOTIFY_NAME"));
                var asked = DateTime.Now;

                // As the host shuts the plug-in down; its bus stays up. The next tick would come
                // 10 s after the first.
                host.Plugins.Single().Plugin.Shutdown();
                Assert.False(player.Got.TryTake(out evt, asked.AddSeconds(11) - DateTime.Now), "ASK_NOTIFY after Shutdown");
            }
        }
    }
}
