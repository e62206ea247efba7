/*
 * Day of month: 0 is any day, 1 to 31 are days, and Max is 32.
 */
namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public enum PeriodicDay
    {
        Any = 0,

        Day1 = 1,

        Day31 = 31,

        Max
    }
}
