using System;
using System.IO;
using System.Linq;
using Host;
using Scheduler;
using Solrovan.Actions;
using Xunit;

namespace Scheduler.Tests
{
    public class ScheduleSecondsTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "secs-" + Guid.NewGuid().ToString("N"));
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void EveryTwoSecondsGivesThirtyMarksAMinute()
        {
            Directory.CreateDirectory(_dir);
            File.WriteAllLines(Path.Combine(_dir, "tasks.cfg"), new[] { "[TaskScheduler] Scheduler.TaskSchedulerManager, Scheduler" });
            _host.Load(Path.Combine(_dir, "tasks.cfg"));
            var factory = (ITriggerFactory)TaskSchedulerManager.Manager.Factories.Single(f => f.UID == "IScheduleFactory");
            var trigger = (ScheduleChronosTrigger)factory.CreateTrigger(Guid.NewGuid().ToString());
            var settings = (PeriodicTimeSettings)trigger.TunableSettings;
            settings.WorksFrom = DateTime.Today.AddDays(-1);
            settings.EveryCount = 2;
            settings.EveryUnits = TimeUnits.Seconds;
            trigger.TunableSettings = settings;

            var from = DateTime.Today.AddDays(1).AddHours(9);
            var times = trigger.GetItems(from, from.AddMinutes(1), false).Select(i => i.Time).ToList();

            Assert.Equal(30, times.Count);
            Assert.Equal(from.AddSeconds(2), times[1]);
        }
    }
}
