/*
 * Computes, for a date, its week number within its month and within its year, both counting weeks
 * from Monday to Sunday, and bundles the two into WeekData. GetFirstWeekSize is the shared step:
 * it gives the number of days from a given date through the following Sunday, which is the size of
 * the partial first week of a month or year.
 */
using System;

namespace D23API.Broadcasts.Helpers
{
    /// <summary>
    /// Holds the two week counters computed by GetCurrentWeek; IsEvenWeek is set from the parity of
    /// WeekOfYear.
    /// </summary>
    public class WeekData
    {
        [Obsolete]
        public bool IsEvenWeek { get; set; }

        public int WeekOfMonth { get; set; }

        public int WeekOfYear { get; set; }

        public WeekData(int week_of_month, int week_of_year, bool even)
        {
            WeekOfMonth = week_of_month;
            WeekOfYear = week_of_year;
            IsEvenWeek = even;
        }
    }

    public static class WeekHelper
    {
        public static WeekData GetCurrentWeek(DateTime date)
        {
            var weekOfMonth = GetWeekOfMonth(date);
            var weekOfYear = GetWeekOfYear(date);
            bool isEvenWeek = weekOfYear % 2 == 0;
            return new WeekData(weekOfMonth, weekOfYear, isEvenWeek);
        }

        /// <summary>
        /// A year's first days belong to week 1 only if that partial week has at least four days;
        /// otherwise they count as the last week of the previous year, and the closing days of
        /// December can count as week 1 of the next year.
        /// </summary>
        private static int GetWeekOfYear(DateTime date)
        {
            DateTime firstDayOfCurrentYear = new DateTime(date.Year, 1, 1);
            int firstWeekSize = GetFirstWeekSize(firstDayOfCurrentYear);
            bool firstWeekInPreviousYear = firstWeekSize < 4;
            int dayOfYear = date.DayOfYear;
            if (dayOfYear <= firstWeekSize)
            {
                if (!firstWeekInPreviousYear)
                    return 1;

                switch (firstDayOfCurrentYear.DayOfWeek)
                {
                    case DayOfWeek.Friday:
                        return 53;
                    case DayOfWeek.Saturday:
                        return DateTime.IsLeapYear(firstDayOfCurrentYear.AddYears(-1).Year) ? 53 : 52;
                    case DayOfWeek.Sunday:
                        return 52;
                    default:
                        return 1;
                }
            }

            // Days left in the year including this one, for example 1 on 31 December.
            int daysLeft = 365 + (DateTime.IsLeapYear(date.Year) ? 1 : 0) - dayOfYear + 1;
            if(daysLeft <= 3)
            {
                DateTime firstDayOfNextYear = new DateTime(date.Year + 1, 1, 1);
                // Number of days of next year's first week that fall in this year; for a Wednesday
                // 1 January it is 2, so 30 and 31 December return week 1.
                int firstWeekSizeInNextYear = 7 - GetFirstWeekSize(firstDayOfNextYear);
                if (firstWeekSizeInNextYear <= 3 && firstWeekSizeInNextYear >= daysLeft)
                    return 1;
            }

            // Example: a year starting on a Monday has a 7-day first week, so day 8 gives (8 - 7 -
            // 1) / 7 + 2 = 2.
            return (dayOfYear - firstWeekSize - 1) / 7 + 2 - (firstWeekInPreviousYear ? 1 : 0);
        }

        private static int GetWeekOfMonth(DateTime date)
        {
            int dayOfMonth = date.Day;
            int firstWeekSize = GetFirstWeekSize(new DateTime(date.Year, date.Month, 1));
            if (dayOfMonth <= firstWeekSize)
                return 1;
            
            // Example: a month starting on a Wednesday has a 5-day first week, so the 6th, a
            // Monday, gives (6 - 5 - 1) / 7 + 2 = 2.
            return (dayOfMonth - firstWeekSize - 1) / 7 + 2;
        }

        /// <summary>
        /// Maps Sunday from 0 to 7 so weeks run Monday to Sunday; Monday gives 7 and Sunday gives
        /// 1.
        /// </summary>
        private static int GetFirstWeekSize(DateTime date)
        {
            int weekDay = (int)date.DayOfWeek;

            if (weekDay == 0)
                weekDay = 7;
           
            return 8 - weekDay;
        }
    }
}
