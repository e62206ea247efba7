using Solrovan.Localization;

namespace Solrovan.PlanGrid
{
    /// <summary>
    /// The plans by kind of day.
    /// </summary>
    public static class PlansByDay
    {
        /// <summary>
        /// The name of a kind of day (a plan day's name, e.g. its sheet in the Excel export).
        /// </summary>
        public static string GetEnumDayTypeDescription(DayType day_type)
        {
            switch (day_type)
            {
                case DayType.AllDays: return Getting.EO("All days", "Все дни");
                case DayType.Working: return Getting.EO("Working days", "Рабочие дни");
                case DayType.Weekend: return Getting.EO("Weekend", "Выходные");
                case DayType.Monday: return Getting.EO("Monday", "Понедельник");
                case DayType.Tuesday: return Getting.EO("Tuesday", "Вторник");
                case DayType.Wednesday: return Getting.EO("Wednesday", "Среда");
                case DayType.Thursday: return Getting.EO("Thursday", "Четверг");
                case DayType.Friday: return Getting.EO("Friday", "Пятница");
                case DayType.Saturday: return Getting.EO("Saturday", "Суббота");
                case DayType.Sunday: return Getting.EO("Sunday", "Воскресенье");
                case DayType.ToSavingTime25H: return Getting.EO("Day of 25 hours", "День 25 часов");
                case DayType.ToWinterTime23H: return Getting.EO("Day of 23 hours", "День 23 часа");
                default: return Getting.EO("Other", "Другой");
            }
        }
    }
}
