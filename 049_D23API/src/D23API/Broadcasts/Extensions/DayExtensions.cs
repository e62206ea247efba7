/*
 * Date helpers for scheduling: weekend tests, Monday-based day numbers, and a three-way ordering
 * of template days. CompareDay returns -1, 0 or 1, so it can serve as a sort comparison.
 */
using D23API.Broadcasts.Models;
using System;

namespace D23API.Broadcasts.Extensions
{
    public static class DayExtensions
    {
        /// <summary>
        /// Saturday and Sunday are the only non-work days here.
        /// </summary>
        public static bool IsWorkDay(this DateTime date)
        {
            return date.DayOfWeek != DayOfWeek.Sunday && date.DayOfWeek != DayOfWeek.Saturday;
        }

        /// <summary>
        /// Numbers days Monday=1 through Sunday=7 by moving Sunday from 0 to 7.
        /// </summary>
        public static int GetDayOfWeek(this DateTime date)
        {
            return (date.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)date.DayOfWeek;
        }

        public static int CompareDay(this ITemplateDay day, ITemplateDay other)
        {
            // A day is monthly only when WeekDay is null and both MonthNum and MonthDay are set;
            // monthly days sort before all others.
            bool day_monthly = day.WeekDay == null && day.MonthDay != null && day.MonthNum != null;
            bool other_monthly = other.WeekDay == null && other.MonthDay != null && other.MonthNum != null;

            if (day_monthly != other_monthly)
                return day_monthly ? -1 : 1;

            if (day_monthly)
            {
                if (day.MonthNum != other.MonthNum)
                    return day.MonthNum < other.MonthNum ? -1 : 1;

                if (day.MonthDay != other.MonthDay)
                    return day.MonthDay < other.MonthDay ? -1 : 1;

                return 0;
            }

            // A null or WeekAny week becomes Max so specific weeks sort first: Week2 (2) against
            // an any-week day (Max, 8) returns -1.
            PeriodicWeeks day_week = (PeriodicWeeks)(day.Week ?? 0);
            if (day_week == PeriodicWeeks.WeekAny)
                day_week = PeriodicWeeks.Max;

            PeriodicWeeks other_week = (PeriodicWeeks)(other.Week ?? 0);
            if (other_week == PeriodicWeeks.WeekAny)
                other_week = PeriodicWeeks.Max;

            if (day_week != other_week)
                return day_week < other_week ? -1 : 1;

            // A missing weekday becomes 10, after the real days 1 to 7.
            int day_weekday = day.WeekDay ?? 0;
            if (day_weekday == 0)
                day_weekday = 10;

            int other_weekday = other.WeekDay ?? 0;
            if (other_weekday == 0)
            {
                other_weekday = 10;
            }

            if (day_weekday != other_weekday)
                return day_weekday < other_weekday ? -1 : 1;

            return 0;
        }
    }
}
