using System;
using System.Globalization;

namespace ReportService.Extentions
{
    public static class DateTimeExtentions
    {
        /// <summary>
        /// The date's day of the week as a report's day header shows it: its short name in the
        /// current culture (e.g. "Пн" in ru-RU, "Mon" in en-US).
        /// </summary>
        public static string ConvertDayOfWeek(this DateTime date)
        {
            return CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(date.DayOfWeek);
        }
    }
}
