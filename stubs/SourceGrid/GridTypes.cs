// Stands in for the SourceGrid library (not served): the grid's rows and columns, events and modes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SourceGrid
{
    public class RowInfo
    {
        private readonly Grid grid;
        private int height = 20;
        internal bool Visible = true;

        internal RowInfo(Grid grid, int index)
        {
            this.grid = grid;
            Index = index;
        }

        public int Index { get; }

        public object Tag { get; set; }

        /// <summary>0 while the row is hidden; a height set then applies when it is shown again.</summary>
        public int Height
        {
            get { return Visible ? height : 0; }
            set
            {
                height = value;
                grid.LayoutChanged();
            }
        }
    }

    public class ColumnInfo
    {
        private readonly Grid grid;
        private int width = 80;
        private bool visible = true;

        internal ColumnInfo(Grid grid)
        {
            this.grid = grid;
        }

        public object Tag { get; set; }

        /// <summary>The width the column takes while it is visible.</summary>
        public int Width
        {
            get { return width; }
            set
            {
                width = value;
                grid.LayoutChanged();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                grid.LayoutChanged();
            }
        }
    }

    public class RowInfoCollection : ReadOnlyCollection<RowInfo>
    {
        private readonly Grid grid;

        internal RowInfoCollection(Grid grid, IList<RowInfo> rows) : base(rows)
        {
            this.grid = grid;
        }

        public void ShowRow(int row, bool show)
        {
            this[row].Visible = show;
            grid.LayoutChanged();
        }
    }

    public delegate void ScrollPositionChangedEventHandler(object sender, ScrollPositionChangedEventArgs e);

    public class ScrollPositionChangedEventArgs : EventArgs
    {
        public ScrollPositionChangedEventArgs(int newValue)
        {
            NewValue = newValue;
        }

        /// <summary>The new scroll position as an offset of the content, so 0 or less: the scroll bar's value negated.</summary>
        public int NewValue { get; }
    }

    public delegate void RangeRegionChangedEventHandler(object sender, RangeRegionChangedEventArgs e);

    public class RangeRegionChangedEventArgs : EventArgs
    {
    }

    /// <summary>What a click selects: the cell, its row or its column.</summary>
    public enum GridSelectionMode
    {
        Cell,
        Row,
        Column
    }

    /// <summary>Kept for the callers; the stand-in lays out every mode alike.</summary>
    public enum CellOptimizeMode
    {
        ForRows
    }
}
