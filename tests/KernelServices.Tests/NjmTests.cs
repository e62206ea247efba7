using System.Linq;
using NJM;
using NJM.Model;
using Xunit;

namespace KernelServices.Tests
{
    public class NjmTests
    {
        [Fact]
        public void ActivityIntervalsRoundTripAsJson()
        {
            var schedule = new CommonActivitySchedule();
            schedule.Intervals.Add(new PageActivityInterval { Type = ActivityIntervalType.RepeatingDaysOfWeek, DaysOfWeek = DayOfWeekFlags.Monday | DayOfWeekFlags.Sunday });

            var restored = JsonConvertHelper.DeserializeActivityIntervals(JsonConvertHelper.SerializeActivityIntervals(schedule));

            var interval = restored.Intervals.Single();
            Assert.Equal(ActivityIntervalType.RepeatingDaysOfWeek, interval.Type);
            Assert.Equal(DayOfWeekFlags.Monday | DayOfWeekFlags.Sunday, interval.DaysOfWeek);
            Assert.Null(JsonConvertHelper.DeserializeActivityIntervals("{broken"));
        }
    }
}
