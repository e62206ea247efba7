using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Serialization;
using ValueXPlayer.Plugins;
using Xunit;

namespace PlayerImport.Tests
{
    public class ValueXPlayerFactoryTests
    {
        /// <summary>
        /// Players of the ValueXPlayer factory (037) created and deleted through FactoryFarm (035),
        /// as the players window does it: a new one asks its XPlayer for notifications at once,
        /// and at shutdown the host's settings keep the players there are then.
        /// </summary>
        [Fact]
        public void PlayerCreatedAndDeletedThroughTheFarmIsKeptInTheSettingsAtShutdown()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "xplayer-" + Guid.NewGuid().ToString("N"))).FullName;
            var first = new ValueXPlayerConfiguration(new EvtAddress(null, "5807"), "Main", new EvtAddress(null, "ValueServer"), "xp", 3);
            var second = new ValueXPlayerConfiguration(new EvtAddress(null, "5808"), "Main", new EvtAddress(null, "ValueServer"), "xp2", 3);
            const string node = @"Plugins\FactoryFarm.ValueXPlayerPlugin";
            try
            {
                using (var host = new PluginHost())
                {
                    var asked = new BlockingCollection<IEvent>();
                    var xplayer = new DelegateEventReceiver(e => { asked.Add(e); return null; }, "5808");
                    xplayer.Subscribe("ASK_NOTIFY", "5808", null, null);
                    new VCSerializer().Serialize(first, host.Settings.Node(node).CreateNode("ValueXPlayerPluginNode_0", ""));
                    host.Start(new[]
                    {
                        "schedules " + dir,
                        "load ValueXPlayer037",
                        "[FactoryFarm] Solrovan.Plugins.FactoryFarm, SolrovanPlugins035",
                    });
                    Assert.Empty(host.Errors);

                    using (var factory = new RemoteFactoryAdv<ValueXPlayerConfiguration, ValueXPlayerState, string, string> { FactoryId = Constants.FactoryUID })
                    {
                        Assert.Equal(second.UID, factory.CreateObject(second));
                        Assert.True(asked.TryTake(out var ask, 5000));
                        Assert.Equal("ASK_NOTIFY", ask.Type);
                        Assert.True(factory.DeleteObject(first.UID));
                        Assert.Equal(new[] { second.UID }, factory.GetObjectIds());
                    }
                    xplayer.Disconnect();

                    host.Shutdown();
                    var saved = host.Settings.FindNode(node).Cast<IValueContainer>().ToList();
                    Assert.Equal(new[] { "ValueXPlayerPluginNode_0" }, saved.Select(n => n.ContainerName));
                    var kept = new VCSerializer().Deserialize<ValueXPlayerConfiguration>(saved[0]);
                    Assert.Equal(("5808", "xp2"), (kept.EventSender, kept.RecieverVariable));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
