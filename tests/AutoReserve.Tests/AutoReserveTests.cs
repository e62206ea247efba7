using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Host;
using Solrovan;
using Solrovan.Events;
using Xunit;

namespace AutoReserve.Tests
{
    /// <summary>
    /// 017 AutoReserveSender and 018 Receiver in the host stand-in, with a schedule folder of
    /// the test's own.
    /// </summary>
    public class AutoReserveTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(15);
        private readonly PluginHost _host = new PluginHost();
        private readonly string _root = Path.Combine(Path.GetTempPath(), "autoreserve-" + Guid.NewGuid().ToString("N"));
        private readonly string _folder;

        public AutoReserveTests()
        {
            _folder = Path.Combine(_root, "main");
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _host.Shutdown();
            Directory.Delete(_root, true);
        }

        /// <summary>
        /// An end point of the test's own that keeps what it is sent.
        /// </summary>
        private class Probe : IEventEndPoint
        {
            public readonly BlockingCollection<IEvent> Got = new BlockingCollection<IEvent>();
            public Probe(string name) { EventEndPointName = name; }
            public string EventEndPointName { get; private set; }
            public bool OnAcceptEvent(IEvent evt) { return true; }
            public IEvent OnEvent(IEvent evt) { Got.Add(evt); return null; }

            public IEvent Next(string type)
            {
                IEvent evt;
                while (Got.TryTake(out evt, Wait))
                    if (evt.Type == type)
                        return evt;
                throw new TimeoutException("no " + type);
            }
        }

        private Probe Connect(string name)
        {
            var probe = new Probe(name);
            _host.Bus.Connect(probe, name);
            return probe;
        }

        private void WriteDay(DateTime date, params string[] lines)
        {
            // Written beside and moved in, so the host never reads half a file.
            var tmp = Path.Combine(_root, "day.tmp");
            File.WriteAllLines(tmp, lines);
            File.Move(tmp, Path.Combine(_folder, date.ToString("yyyy-MM-dd") + ".txt"));
        }

        private void StartSender(string dst)
        {
            _host.Start(new[]
            {
                "schedules " + _root,
                "[AutoReserveSender] NAutoReserveSender.AutoReserveSender, NAutoReserveSender",
                "dst " + dst,
                "sch OUT1 " + _folder,
            });
        }

        private static string Blocks(IEvent info)
        {
            return string.Join(" ", info.FindNode("blocks").Cast<IValueContainer>().Select(b => b.ContainerName + "=" + b.GetValue("state")));
        }

        [Fact]
        public void ChangedDayIsPublishedMergedAndSwitchedAtItsTime()
        {
            var probe = Connect("PROBE");
            var switcher = Connect("SWITCHER");
            StartSender("PROBE");
            _host.Start(new[]
            {
                "[AutoReserveReceiver] AutoReserveReceiver.Receiver, AutoReserveReceiver",
                "sender AutoReserveSender",
                "switcher SWITCHER",
            });
            Assert.Empty(_host.Errors);

            // Two overlapping blocks, from 3 s ahead: one interval.
            var start = DateTime.Now.AddSeconds(3);
            var day = start.Date;
            WriteDay(day,
                "block Time=" + start.ToString("HH:mm:ss.fff") + " Size=00:01:00 Name=\"First block\"",
                "block Time=" + start.AddSeconds(30).ToString("HH:mm:ss.fff") + " Size=00:01:00");

            var info = probe.Next("AUTO_RESERVE_INFO");
            var end = start.AddSeconds(90) < day.AddDays(1) ? start.AddSeconds(90).ToString("iHH:mm:ss.fff") : "i24:00:00.000";
            Assert.Equal("OUT1", info.GetValue("out_id"));
            Assert.Equal(day.ToString("yyyy-MM-dd"), info.GetValue("date"));
            Assert.Equal(start.ToString("iHH:mm:ss.fff") + "=1 " + end + "=0", Blocks(info));

            IEvent sw;
            do
                sw = switcher.Next("SWITCH_BY_SCH");
            while (Convert.ToInt32(sw.GetValue("0000\\ReserveOn")) != 1);
            Assert.True(DateTime.Now >= start);
            Assert.Equal("OUT1", sw.GetValue("0000\\Output"));
            Assert.Equal(1, sw.GetValue("0000\\ReserveSet"));
        }

        [Fact]
        public void JingleForMusicBlocksAreLeftOut()
        {
            var probe = Connect("PROBE");
            WriteDay(DateTime.Today,
                "block Time=10:00:00 Size=00:10:00",
                "block Time=10:20:00 Size=00:01:00 BlockBehaviour=BLOCK_BEHAV_JINGLE_FOR_MUSIC",
                "block Time=10:30:00 Size=00:10:00");
            StartSender("PROBE");

            // The day is announced as opened ahead.
            Assert.Equal("i10:00:00.000=1 i10:10:00.000=0 i10:30:00.000=1 i10:40:00.000=0", Blocks(probe.Next("AUTO_RESERVE_INFO")));
        }

        [Fact]
        public void AskedSenderResendsItsDays()
        {
            var probe = Connect("PROBE");
            WriteDay(DateTime.Today, "block Time=10:00:00 Size=00:10:00");
            StartSender("PROBE");
            probe.Next("AUTO_RESERVE_INFO");

            var ask = _host.Bus.CreateDigiEvent();
            ask.Type = "GET_AUTO_RESERVE_INFO";
            ask.Receiver = "AutoReserveSender";
            ask.Sender = "PROBE";
            _host.Bus.FireEvent(ask);

            var info = probe.Next("AUTO_RESERVE_INFO");
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), info.GetValue("date"));
            Assert.Equal("i10:00:00.000=1 i10:10:00.000=0", Blocks(info));
        }

        [Fact]
        public void ReceiverAsksSenderThatHasNotAnswered()
        {
            var sender = Connect("SENDER");
            _host.Start(new[]
            {
                "[AutoReserveReceiver] AutoReserveReceiver.Receiver, AutoReserveReceiver",
                "sender SENDER",
                "switcher SWITCHER",
            });

            // The first check is 10 s after start.
            Assert.Equal("AutoReserveReceiver", sender.Next("GET_AUTO_RESERVE_INFO").Sender);
        }

        [Fact]
        public void SenderWithEmptyDestinationRefusesItsConfig()
        {
            StartSender("\"\"");
            Assert.Contains("AutoReserveSender: No destination was set", _host.Errors);
        }
    }
}
