/*
 * Horizontal column kinds numbered from 0, and a column contract giving visibility, sort order and
 * the column kind as an int.
 */
namespace MediaPlanner.ObjectModel
{
    public enum HorizontalGridColumn
    {
        None = 0,
        TimeColumn = 1,
        TypeColumn = 2,
        DurationColumn = 3,
        FreeTimeColumn = 4,
        BroadcastColumn = 5
    }

    public interface IAdvertisingGridColumn
    {
        bool Visible { get; set; }
        int SortOrder { get; set; }
        int GridColumnTypeInt { get; }
    }
}
