/*
 * Week choice: 0 is any week, 1 to 5 are numbered weeks, 6 is odd weeks and 7 is even weeks; Max
 * is 8.
 */
namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public enum PeriodicWeeks
    {
        WeekAny = 0,

        Week1 = 1,

        Week2 = 2,

        Week3 = 3,

        Week4 = 4,

        Week5 = 5,

        //every 2-nd week is odd
        WeekOdd = 6,

        WeekEven = 7,

        Max
    }
}
