using D23API.Broadcasts.Extensions;
using D23API.Broadcasts.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace D23API.Broadcasts.Helpers
{
    public static class DayHelpers
    {
        /// <summary>
        /// Returns the first template in CompareDay order that matches the date, or null. Fixed
        /// month and day templates are tried first within each step.
        /// </summary>
        public static ITemplateDay GetPriorityDay(IEnumerable<ITemplateDay> days, DateTime date)
        {
            int month = date.Month;
            int day = date.Day;
            int weekDay = date.GetDayOfWeek();

            // 8 это рабочий день, 9 это выходной
            int workDay = date.IsWorkDay() ? 8 : 9;

            // Четность недели
            WeekData week = WeekHelper.GetCurrentWeek(date);

            List<ITemplateDay> sortedDays = days.ToList();

            // The order matters, because the first template that matches wins.
            sortedDays.Sort((a, b) => { return a.CompareDay(b); });

            foreach (var day_template in sortedDays)
            {
                // надо определyить какой шаблон иметь в виду
                // Проверка дня календаря: Если вечный - проверка месяца и дня

                int? w = day_template.WeekDay;
                if (!w.HasValue)
                {
                    w = day_template.MonthNum;
                    if (w.HasValue && w == month)
                    {
                        w = day_template.MonthDay;
                        if (w.HasValue && w == day)
                        {
                            return day_template;
                        }
                    }
                }

                // Если не вечный - проверка дня недели и текущей недели от начала месяца или года
                // Сначала проверяем вечные шаблоны, потом проверяем  (потому что в случае месяца/дня в месяце, параметр неделиstatic_week устанавливается в нуль )

                w = day_template.WeekDay;
                // A fixed-date template that did not match the date is skipped, and is never
                // tested by week.
                if (!w.HasValue)
                {
                    w = day_template.MonthNum;
                    if (w.HasValue)
                    {
                        w = day_template.MonthDay;
                        if (w.HasValue)
                        {
                            continue;
                        }
                    }
                }
                if (MatchWeekAndDayInWeek(day_template, week, weekDay, workDay))
                {
                    return day_template;
                }
            }

            // ни один шаблон не подошел
            return null;
        }

        /// <summary>
        /// Same matching as one step of GetPriorityDay, for a single template.
        /// </summary>
        public static bool CheckDayForDate(this ITemplateDay day, DateTime date)
        {
            int month = date.Month;
            int day_of_month = date.Day;
            int weekDay = date.GetDayOfWeek();

            // 8 это рабочий день, 9 это выходной
            int workDay = date.IsWorkDay() ? 8 : 9;

            // Четность недели
            WeekData week = WeekHelper.GetCurrentWeek(date);

            // надо определyить какой шаблон иметь в виду
            // Проверка дня календаря: Если вечный - проверка месяца и дня

            int? w = day.WeekDay;
            if (!w.HasValue)
            {
                w = day.MonthNum;
                if (w.HasValue && w == month)
                {
                    w = day.MonthDay;
                    if (w.HasValue && w == day_of_month)
                    {
                        return true;
                    }
                }
            }

            // Если не вечный - проверка дня недели и текущей недели от начала месяца или года
            // Сначала проверяем вечные шаблоны, потом проверяем  (потому что в случае месяца/дня в месяце, параметр недели static_week устанавливается в нуль )

            w = day.WeekDay;
            if (!w.HasValue)
            {
                w = day.MonthNum;
                if (w.HasValue)
                {
                    w = day.MonthDay;
                    if (w.HasValue)
                    {
                        return false;
                    }
                }
            }

            return MatchWeekAndDayInWeek(day, week, weekDay, workDay);
        }

        private static bool MatchWeekAndDayInWeek(this ITemplateDay day, WeekData week_data, int day_of_week, int work_day)
        {
            // День недели рабочий = 8, выходной = 9, по WeekDay = 0.
            PeriodicWeeks periodic_week = (PeriodicWeeks)day.Week.GetValueOrDefault();

            // Week values 1 to 5 are the week of the month. 6 and 7 are odd and even weeks of the
            // year, since 7 - n % 2 gives 6 for odd n and 7 for even n. Every matches any week.
            bool week_ok = (periodic_week == PeriodicWeeks.Every || ((int)periodic_week == week_data.WeekOfMonth && week_data.WeekOfMonth < 6) || (int)periodic_week == 7 - week_data.WeekOfYear % 2);
            // A template with no weekday, the 8 or 9 day-type code, or Every matches any day.
            bool week_day_ok = ((day.WeekDay == day_of_week) || (day.WeekDay == work_day) || !day.WeekDay.HasValue || (day.WeekDay == (int)PeriodicWeekDays.Every));

            return week_ok && week_day_ok;
        }
    }
}
