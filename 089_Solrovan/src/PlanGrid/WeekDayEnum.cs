namespace Solrovan.PlanGrid
{
    /// <summary>
    /// The day a plan day stands for, as plan XML stores it (the "type" of a "day", a number): a
    /// day of the week, any, working or weekend days, the days of the clock changes, or one day
    /// of the year (WD_MONTH_DAY, with its day and month).
    /// </summary>
    public enum WeekDayEnum
    {
        WD_MONTH_DAY = -1,
        WD_ANY_DAY = 0,
        WD_MON = 1,
        WD_TUES = 2,
        WD_WEDNES = 3,
        WD_THURS = 4,
        WD_FRI = 5,
        WD_SATUR = 6,
        WD_SUN = 7,
        WD_WORK = 8,
        WD_WEEKEND = 9,
        WD_TO_SAVING_TIME_25H = 10,
        WD_TO_WINTER_TIME_23H = 11,
    }
}
