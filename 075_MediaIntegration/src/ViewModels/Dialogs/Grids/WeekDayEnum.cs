/*
 * Weekday choice: 0 is any day, 1 to 7 run from Monday to Sunday, 8 is work days, 9 is the
 * weekend, and WdMax is 10.
 */
namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public enum WeekDayEnum
    {
        /// <summary>
        /// Trap value -- unimplemented
        /// </summary>
        WdUndefined = -2,
        
        /// <summary>
        /// Trap value -- unimplemented
        /// </summary>
        WdMonthDay = -1,
        
        WdAnyDay = 0,
        
        /// <summary>
        /// Aliases such as this one share the value of a numbered member, so WdMon equals WdD1,
        /// which is 1.
        /// </summary>
        WdMon = WdD1,

        WdD1 = 1,

        WdD2 = 2,

        WdD3 = 3,

        WdD4 = 4,

        WdD5 = 5,
        
        WdD6 = 6,

        WdD7 = 7,

        WdSaturday = WdD6, 
        
        WdSun = WdD7, 

        WdWork = 8,

        WdWeekend = 9,

        WdMax = 10
    }
}
