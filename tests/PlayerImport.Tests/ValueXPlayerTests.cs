using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Serialization;
using Solrovan.Practices.Prism.Extender.View;
using ValueXPlayer.Plugins;
using ValueXPlayer.Plugins.ViewModel;
using Xunit;

namespace PlayerImport.Tests
{
    /// <summary>
    /// The ValueXPlayer factory (037) as FactoryFarm (035) creates it in the host, with its player
    /// kept in the host's settings, today's schedule of a folder and the real ValueServer (063).
    /// The XPlayer is played by the test: it answers ASK_NOTIFY with a NOTIFY of its queue.
    /// </summary>
    public class ValueXPlayerTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "player-import-" + Guid.NewGuid().ToString("N"));
        private readonly BlockingCollection<IEvent> _replies = new BlockingCollection<IEvent>();
        private readonly DelegateEventReceiver _test;
        private readonly DelegateEventReceiver _xplayer;
        private readonly ValueXPlayerConfiguration _config =
            new ValueXPlayerConfiguration(new EvtAddress("PLAYOUT", "5807"), "Main", new EvtAddress(null, "ValueServer"), "xp", 3);

        public ValueXPlayerTests()
        {
            Directory.CreateDirectory(Path.Combine(_dir, "Main"));
            File.WriteAllLines(Path.Combine(_dir, "Main", DateTime.Today.ToString("yyyy-MM-dd") + ".txt"), new[]
            {
                "block Time=10:00:00 Name=Morning",
                "elem Name=\"Song A\" Type=Music",
                "elem Name=\"Song B\" Type=Music",
                "elem Name=\"Song C\" Type=Music",
                "block Time=11:00:00 Name=Noon",
                "elem Name=\"Song D\" Type=Music",
                "elem Name=\"Song E\" Type=Music",
            });
            _test = new DelegateEventReceiver(e => { _replies.Add(e); return null; }, "TEST");
            _xplayer = new DelegateEventReceiver(AnswerAskNotify, "5807");
            // Each connects at its first subscription.
            _test.Subscribe("SET_VALUE", "TEST", null, null);
            _xplayer.Subscribe("ASK_NOTIFY", "5807", null, null);
        }

        public void Dispose()
        {
            _xplayer.Disconnect();
            _test.Disconnect();
            _host.Shutdown();
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The XPlayer's queue (item ID, block file), each item 90 s of 180 s played: by default
        /// item 1 of the day's first block.
        /// </summary>
        private (uint id, string block)[] _queue = { (1u, @"D:\Air\0001.blk") };

        private IEvent AnswerAskNotify(IEvent ask)
        {
            if (ask.Type != "ASK_NOTIFY" || (string)ask.GetValue("NOTIFY_NAME") != "PROGRESS")
                return null;
            var notify = EventManager.CreateDigiEvent();
            notify.Type = "NOTIFY";
            notify.Receiver = "NOTIFY";
            notify.Sender = "5807";
            var progress = notify.CreateNode("PROGRESS", "");
            for (int i = 0; i < _queue.Length; i++)
            {
                var elem = progress.CreateNode("ELEM_" + i, "");
                elem.SetValue("ID", _queue[i].id);
                elem.SetValue("BLK_FILE_NAME", _queue[i].block);
                elem.SetValue("SIZE_S10", 1800u);
                elem.SetValue("POS_S10", 900u);
            }
            EventManager.FireEvent(notify);
            return null;
        }

        private IEvent Stored(string value_name)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "GET_VALUE:" + value_name;
            evt.Receiver = "ValueServer";
            evt.Sender = "TEST";
            Assert.True(EventManager.FireEvent(evt));
            IEvent reply;
            Assert.True(_replies.TryTake(out reply, 5000));
            return reply;
        }

        private void Start()
        {
            new VCSerializer().Serialize(_config, _host.Settings.Node(@"Plugins\FactoryFarm.ValueXPlayerPlugin").CreateNode("ValueXPlayerPluginNode_0", ""));
            _host.Start(new[]
            {
                "schedules " + _dir,
                "load ValueXPlayer037",
                "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                "[FactoryFarm] Solrovan.Plugins.FactoryFarm, SolrovanPlugins035",
            });
            Assert.Empty(_host.Errors);
        }

        [Fact]
        public void PlayerSendsItsQueueMatchedToTheScheduleAndItsProgressToTheValueServer()
        {
            Start();

            IEvent queue = null;
            Assert.True(SpinWait.SpinUntil(() => (queue = Stored("xp.queue")).FindNode("ELEM_2") != null, 10000));
            Assert.Equal("Song A", queue.FindNode("ELEM_0").FindNode("Elem").GetValue("Name"));
            Assert.Equal("Morning", queue.FindNode("ELEM_0").FindNode("Block").GetValue("Name"));
            Assert.Equal("Song C", queue.FindNode("ELEM_2").FindNode("Elem").GetValue("Name"));
            IEvent progress = null;
            Assert.True(SpinWait.SpinUntil(() => (progress = Stored("xp.progress.0")).GetValue("Position") != null, 5000));
            Assert.Equal(90f, progress.GetValue("Position"));
            Assert.Equal("Running", progress.GetValue("State"));
        }

        [Fact]
        public void FullQueueWhoseItemsLieInTwoBlocksIsMatchedInBoth()
        {
            _queue = new[] { (3u, @"D:\Air\0001.blk"), (1u, @"D:\Air\0002.blk"), (2u, @"D:\Air\0002.blk") };
            Start();

            IEvent queue = null;
            Assert.True(SpinWait.SpinUntil(() => (queue = Stored("xp.queue")).FindNode("ELEM_2")?.FindNode("Block") != null, 10000));
            Assert.Equal("Song C", queue.FindNode("ELEM_0").FindNode("Elem").GetValue("Name"));
            Assert.Equal(("Song E", "Noon"), (queue.FindNode("ELEM_2").FindNode("Elem").GetValue("Name"), queue.FindNode("ELEM_2").FindNode("Block").GetValue("Name")));
        }

        [Fact]
        public void PlayerEmptiesItsQueueAndProgressWhenThePlayersHostGoesAway()
        {
            Start();
            Assert.True(SpinWait.SpinUntil(() => Stored("xp.queue").FindNode("ELEM_0")?.FindNode("Elem") != null, 10000));

            var gone = EventManager.CreateDigiEvent();
            gone.Type = "HOST_DISCONNECTED";
            gone.Sender = "TEST";
            gone.SetValue("HOST_NAME", "PLAYOUT");
            Assert.True(EventManager.FireEvent(gone));

            Assert.True(SpinWait.SpinUntil(() => Stored("xp.queue").FindNode("ELEM_0").FindNode("Elem") == null, 5000));
            Assert.Equal("Paused", Stored("xp.progress.0").GetValue("State"));
            Assert.Equal(0f, Stored("xp.progress.0").GetValue("Position"));
        }
    
        [Fact]
        public void ConfiguratorListsThePlayersOfTheFactoryThroughFactoryFarm()
        {
            Start();

            var vm = new ValueXPlayerWindowViewModel(new View(), _host.Settings.Node("User"));

            var player = Assert.Single(vm.Configurations);
            Assert.Equal(_config.UID, player.UID);
            Assert.Equal("Main", player.ScheduleName);
            Assert.Equal("xp", player.RecieverVariable);
            Assert.NotNull(player.ValueXPlayerState);
            Assert.False(vm.EditConfigurationCommand.CanExecute());
        }

        [Fact]
        public void ConfigurationDialogRefusesTheReceiverValueOfAnotherPlayerAndADottedAddress()
        {
            var dialog = new ValueXPlayerConfigurationWindowViewModel(new View(), _host.Settings.Node("User"), null, new[] { _config });
            dialog.RecieverVariable = "xp2";
            Assert.True(dialog.OkCommand.CanExecute());

            dialog.RecieverVariable = "xp";
            Assert.False(dialog.OkCommand.CanExecute());
            dialog.RecieverVariable = "xp2";
            Assert.True(dialog.OkCommand.CanExecute());
            dialog.EventSender = "58.08";
            Assert.False(dialog.OkCommand.CanExecute());
        }

        private class View : IDialogWindow
        {
            public object DataContext { get; set; }
            public event EventHandler Closed;
            public void Show() { }
            public void ShowDialog(object owner) { }
            public void Close() { Closed?.Invoke(this, EventArgs.Empty); }
        }
    }
}
