/*
 * Week patterns; WeekAny is zero, and CompareDay sorts it last as Max.
 */
namespace D23API.Broadcasts.Models
{
    public enum PeriodicWeeks
    {
        WeekAny,
        Every = WeekAny,
        Week1,
        Week2,
        Week3,
        Week4,
        Week5,
        WeekOdd,
        WeekEven,
        Max
    }
}
