/*
 * Month choice: 0 means any month, 1 to 12 are calendar months, and Max, at 13, is one past
 * December.
 */
namespace MediaIntegration.ViewModels.Dialogs.Grids
{
    public enum PeriodicMonth
    {
        Any = 0,

        January = 1,

        February = 2,

        March = 3,

        April = 4,

        May = 5,

        June = 6,

        July = 7,

        August = 8,

        September = 9,

        October = 10,

        November = 11,

        December = 12,

        Max
    }
}
