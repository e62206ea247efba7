using System;
using System.Collections.Generic;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// The media plan a PlanningGrid shows: RowsCount ad block rows (a time of day each) by
    /// ColumnsCount days. Row and column numbers are the plan's own, before the grid hides rows
    /// and columns that are not visible.
    /// </summary>
    public interface IMediaPlanSource
    {
        int RowsCount { get; }
        int ColumnsCount { get; }
        IList<MediaPlanRow> Rows { get; }
        DateTime GetColumnDate(int column);
        bool RowVisible(int row);
        bool ColumnVisible(int column);
        bool IsVisible(int row, int column);

        MediaBlockInfo GetMediaBlock(int row, int column);
        string GetColumnSummary(int column);
        MediaPlanRowSummary GetRowSummary(int row);
        /// <summary>Total of the summary column: 0 the spot count, 1 the cost.</summary>
        string GetRightBottomText(int column);

        void AddTrailer(int row, int column, int index);
        bool IsDragSource(int row, int column);
        bool CanDrop(int fromRow, int fromColumn, int toRow, int toColumn);
        void DoDragAndDrop(int fromRow, int fromColumn, int toRow, int toColumn);

        /// <summary>An id of the cell that still names it after the rows and columns are rebuilt.</summary>
        object GetIDOfCell(CellLocation location);
        /// <summary>The cell an id names now, or CellLocation.Empty.</summary>
        CellLocation GetLocationByID(object id);

        event EventHandler Changed;
        event EventHandler MetadataChanged;
        event MediaBlockEventHandler BlockChanged;
    }
}
