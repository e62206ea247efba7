using System;
using System.IO;
using System.Linq;
using Host;
using Solrovan;
using Solrovan.AirSchedule;
using Solrovan.Events;
using Xunit;

namespace InfoSources.Tests
{
    /// <summary>
    /// The Player InfoSource (006) as the host starts it, with the real ValueServer (063) and the
    /// host's schedules read from a day file.
    /// </summary>
    public class PlayerInfoSourceTests
    {
        [Fact]
        public void PlayerNotifyPublishesThePlayingElementWithItsScheduleData()
        {
            var dir = Path.Combine(Path.GetTempPath(), "infosources-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Main"));
            File.WriteAllLines(Path.Combine(dir, "Main", DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), new[]
            {
                "block Time=10:00:00 Size=00:30:00 Name=\"Morning show\"",
                "elem Name=\"First song\" ARTIST=\"Some Artist\"",
                "elem Name=\"Second song\"",
            });
            try
            {
                using (var host = new PluginHost())
                {
                    var player = new Catcher("Player1");
                    var monitor = new Catcher("monitor");
                    monitor.Connection.Subscribe("SET_VALUE", "ValueServer", null);
                    host.Start(new[]
                    {
                        "schedules " + dir,
                        "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                        "[players] Solrovan.Plugins.PlayerInfoSource, SolrovanPlugins006",
                        // player;value name;schedule folder;value server
                        "SettingItem \"Player1;OnAir;Main;\"",
                    });
                    Assert.Empty(host.Errors);
                    Assert.Equal("PROGRESS", player.Next("ASK_NOTIFY").GetValue("NOTIFY_NAME"));

                    var block = ScheduleManager.GetScheduleFolders(false)[0].OpenSchedule(DateTime.Today).Blocks.Cast<IScheduleBlock>().First();
                    var notify = Catcher.Fire("NOTIFY", "Player1", null);
                    notify.CreateNode("PARAMS", "").SetValue("MODE", 1);
                    var progress = notify.CreateNode("PROGRESS", "");
                    progress.SetValue("ELEMS", 1);
                    var elem = progress.CreateNode("ELEM_0", "");
                    elem.SetValue("BLK_FILE_NAME", block.FileName);
                    elem.SetValue("ID", 1);
                    elem.SetValue("BLOCK_ID", block.GlobalId);
                    elem.SetValue("POS_S10", 300);
                    elem.SetValue("SIZE_S10", 1200);
                    Assert.True(EventManager.FireEvent(notify));

                    var queue = IndicatorInfoSourceTests.StoredValue("OnAir.queue");
                    var slot = queue.FindNode("ELEM_0");
                    Assert.Equal("Playing", slot.GetValue("Status"));
                    Assert.Equal("Morning show", slot.FindNode("Block").GetValue("Name"));
                    Assert.Equal("First song", slot.FindNode("Elem").GetValue("Name"));
                    Assert.Equal("Some Artist", slot.FindNode("Elem").GetValue("ARTIST"));
                    Assert.Equal(1u, Convert.ToUInt32(IndicatorInfoSourceTests.StoredValue("OnAir").GetValue("MODE")));

                    // Progress is not stored; it passes to the ValueServer as remaining seconds.
                    var slot_progress = monitor.Next("SET_VALUE:OnAir.progress.0");
                    Assert.Equal("StateActive", slot_progress.GetValue("State"));
                    Assert.Equal(120f, Convert.ToSingle(slot_progress.GetValue("StartPos")));
                    Assert.Equal(90f, Convert.ToSingle(slot_progress.GetValue("Position")));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void TwoValuesOfOnePlayerEachGetItsQueue()
        {
            var dir = Path.Combine(Path.GetTempPath(), "infosources-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Main"));
            File.WriteAllLines(Path.Combine(dir, "Main", DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), new[] { "block Time=10:00:00 Size=00:30:00 Name=\"Noon\"" });
            try
            {
                using (var host = new PluginHost())
                {
                    var player = new Catcher("Player2");
                    host.Start(new[]
                    {
                        "schedules " + dir,
                        "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                        "[players] Solrovan.Plugins.PlayerInfoSource, SolrovanPlugins006",
                        "SettingItem \"Player2;Studio;Main;\"",
                        "SettingItem \"Player2;Lobby;Main;\"",
                    });
                    Assert.Empty(host.Errors);
                    player.Next("ASK_NOTIFY");

                    var notify = Catcher.Fire("NOTIFY", "Player2", null);
                    var progress = notify.CreateNode("PROGRESS", "");
                    progress.SetValue("ELEMS", 1);
                    var elem = progress.CreateNode("ELEM_0", "");
                    elem.SetValue("POS_S10", 300);
                    elem.SetValue("SIZE_S10", 1200);
                    Assert.True(EventManager.FireEvent(notify));

                    // Both values of the player get the queue, not only the first one.
                    Assert.Equal("Playing", IndicatorInfoSourceTests.StoredValue("Studio.queue").FindNode("ELEM_0").GetValue("Status"));
                    Assert.Equal("Playing", IndicatorInfoSourceTests.StoredValue("Lobby.queue").FindNode("ELEM_0").GetValue("Status"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
