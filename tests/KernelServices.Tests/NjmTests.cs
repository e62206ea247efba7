using System;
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

        /// <summary>
        /// A yearly interval over the new year, switched to fixed dates, ends after it begins,
        /// within a year.
        /// </summary>
        [Fact]
        public void YearlyIntervalOverTheNewYearBecomesAFixedIntervalEndingAfterItBegins()
        {
            var interval = new PageActivityInterval { Type = ActivityIntervalType.IntervalOfDays, BeginDate = new DateTime(2025, 11, 10), EndDate = new DateTime(2025, 2, 20) };

            interval.Type = ActivityIntervalType.FixedIntervalOfDays;

            Assert.InRange((interval.EndDate.Value - interval.BeginDate.Value).TotalDays, 1, 366);
        }
    }
}
