/*
 * Vertical column kinds: none, free time and occupation time, numbered 0 to 2.
 */
namespace MediaPlanner.ObjectModel
{
    public enum VerticalGridColumn
    {
        None = 0,
        FreeTimeColumn = 1,
        OccupationTimeColumn = 2
    }
}
