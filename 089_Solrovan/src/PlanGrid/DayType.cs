namespace Solrovan.PlanGrid
{
    /// <summary>
    /// The kind of a plan day as the grid shows it; a plan's days are keyed by it (days of the
    /// year by day and month, from 257 up).
    /// </summary>
    public enum DayType
    {
        AllDays,
        Working,
        Weekend,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Sunday,
        ToSavingTime25H,
        ToWinterTime23H,
        Other,
    }
}
