/*
 * Chooses the template style ID for calendar header cells and block cells from a date's day of
 * week, treating Saturday and Sunday as weekend. Every value comes from ExcelStyles, so
 * ExcelStyles.Fill must have run first.
 */
using System;

namespace EltaLix
{
    public class StyleManager
    {
        #region Public static methods

        internal static string GetWeekdayStyleForHeaderTop(DateTime date)
        {
            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                return ExcelStyles.CalendarWeekend_Top;
            else
                return ExcelStyles.CalendarDefault_Top;
        }

        internal static string GetWeekdayStyleForHeaderBottom(DateTime date)
        {
            if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                return ExcelStyles.CalendarWeekend_Bottom;
            else
                return ExcelStyles.CalendarDefault_Bottom;
        }

        /// <summary>
        /// A bonus row always gets the yellow block, whatever the date.
        /// </summary>
        internal static string GetWeekdayStyle(DateTime date, bool sortedIsWeekend, bool isBonus = false)
        {
            if (isBonus)
                return ExcelStyles.Block_Yellow;

            // When sortedIsWeekend is true the mapping is reversed: Saturday or Sunday gets the
            // default block and a weekday gets the weekend block. For example, a Monday with
            // sortedIsWeekend true returns Block_Weekend.
            if (!sortedIsWeekend)
            {
                if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                    return ExcelStyles.Block_Weekend;
                else
                    return ExcelStyles.Block_Default;
            }
            else
            {
                if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
                    return ExcelStyles.Block_Default;
                else
                    return ExcelStyles.Block_Weekend;
            }
        }
        #endregion
    }
}
