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
                var started = DateTime.Now;
                host.Start(File.ReadAllLines(SampleConfig));
                Assert.Empty(host.Errors);

                // As the host shuts the plug-in down; its bus stays up.
                host.Plugins.Single().Plugin.Shutdown();

                // Past the timer's first tick.
                IEvent evt;
                Assert.False(player.Got.TryTake(out evt, started.AddSeconds(11) - DateTime.Now), "ASK_NOTIFY after Shutdown");
            }
        }
    }
}
