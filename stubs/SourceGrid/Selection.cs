// Stands in for the SourceGrid library (not served): a grid's selection and its active cell.
using System.Collections.Generic;

namespace SourceGrid.Selection
{
    /// <summary>
    /// The selected ranges and the active (focused) cell. Every change repaints the grid and raises
    /// SelectionChanged.
    /// </summary>
    public class CellSelection
    {
        private readonly Grid grid;
        private readonly List<Range> ranges = new List<Range>();

        internal CellSelection(Grid grid)
        {
            this.grid = grid;
            ActivePosition = Position.Empty;
            EnableMultiSelection = true;
        }

        public event RangeRegionChangedEventHandler SelectionChanged;

        public Position ActivePosition { get; private set; }

        /// <summary>When false, selecting a cell or row drops what was selected before.</summary>
        public bool EnableMultiSelection { get; set; }

        public RangeRegion GetSelectionRegion()
        {
            return new RangeRegion(ranges);
        }

        public bool IsSelectedRow(int row)
        {
            return ranges.Exists(r => r.Start.Row <= row && row <= r.End.Row && r.Start.Column <= 0 && r.End.Column >= grid.ColumnsCount - 1);
        }

        /// <summary>Clears the selection; with maintainFocus the active cell stays, else it becomes Empty.</summary>
        public void ResetSelection(bool maintainFocus)
        {
            ranges.Clear();
            if (!maintainFocus)
                ActivePosition = Position.Empty;
            Changed();
        }

        public void SelectCell(Position position, bool select)
        {
            Select(new Range(position, position), select);
        }

        public void SelectRow(int row, bool select)
        {
            Select(new Range(row, 0, row, grid.ColumnsCount - 1), select);
        }

        /// <summary>Makes the cell active and selects it (its row or column, as the grid's SelectionMode says).</summary>
        public void Focus(Position position, bool resetSelection)
        {
            if (resetSelection)
                ranges.Clear();
            ActivePosition = position;
            if (position != Position.Empty)
                Add(grid.SelectionMode == GridSelectionMode.Row ? new Range(position.Row, 0, position.Row, grid.ColumnsCount - 1)
                    : grid.SelectionMode == GridSelectionMode.Column ? new Range(0, position.Column, grid.RowsCount - 1, position.Column)
                    : new Range(position, position));
            Changed();
        }

        /// <summary>Makes a cell of the row active (in the active column), leaving the selection as it is.</summary>
        public void FocusRow(int row)
        {
            ActivePosition = new Position(row, ActivePosition == Position.Empty ? 0 : ActivePosition.Column);
            Changed();
        }

        public void MoveActiveCell(int row, int column)
        {
            Focus(new Position(row, column), true);
        }

        internal bool IsSelected(Position position)
        {
            return ranges.Exists(r => r.Contains(position));
        }

        /// <summary>The selection becomes the one range, the active cell stays (a mouse drag).</summary>
        internal void SelectRange(Range range)
        {
            ranges.Clear();
            ranges.Add(range);
            Changed();
        }

        /// <summary>Drops, without an event, what lies outside the grid after a Redim.</summary>
        internal void Clip()
        {
            ranges.RemoveAll(r => r.End.Row >= grid.RowsCount || r.End.Column >= grid.ColumnsCount);
            if (ActivePosition.Row >= grid.RowsCount || ActivePosition.Column >= grid.ColumnsCount)
                ActivePosition = Position.Empty;
        }

        private void Select(Range range, bool select)
        {
            if (select)
                Add(range);
            else
                ranges.RemoveAll(r => r.Contains(range.Start));
            Changed();
        }

        private void Add(Range range)
        {
            if (!EnableMultiSelection)
                ranges.Clear();
            ranges.Add(range);
        }

        private void Changed()
        {
            grid.Invalidate();
            RangeRegionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
                handler(this, new RangeRegionChangedEventArgs());
        }
    }
}
