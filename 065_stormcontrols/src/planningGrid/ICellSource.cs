using System;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// The cells a grid view shows: RowCount x ColumnCount cells, of which the first and last rows
    /// and columns named by the Fixed* counts stay in place while the rest scrolls. Row and column
    /// numbers count every row and column; the view's active cell and selection count the
    /// scrolling cells only.
    /// </summary>
    public interface ICellSource
    {
        int RowCount { get; }
        int ColumnCount { get; }
        int FixedTopRows { get; }
        int FixedBottomRows { get; }
        int FixedLeftColumns { get; }
        int FixedRightColumns { get; }

        ICellClass GetCellClass(int row, int column);
        object GetCellData(int row, int column);

        bool IsDragSource(int row, int column);
        bool CanDrop(int fromRow, int fromColumn, int toRow, int toColumn);
        void DoDragDrop(int fromRow, int fromColumn, int toRow, int toColumn);

        /// <summary>The cells or their number changed.</summary>
        event EventHandler Changed;

        /// <summary>One cell changed.</summary>
        event EventHandler<CellEventArgs> CellChanged;
    }
}
