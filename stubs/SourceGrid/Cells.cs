// Stands in for the SourceGrid library (not served): the cells a grid holds.
using System.Collections.Generic;
using System.Drawing;
using DevAge.Drawing;
using SourceGrid.Cells.Controllers;

namespace SourceGrid.Cells
{
    public interface ICell
    {
        object Value { get; set; }

        object Tag { get; set; }

        /// <summary>How the cell is drawn.</summary>
        Views.Cell View { get; set; }

        /// <summary>An image drawn in the cell, aligned as its text.</summary>
        System.Drawing.Image Image { get; set; }

        int RowSpan { get; set; }

        int ColumnSpan { get; set; }

        /// <summary>The column the cell stands in; null while it is in no grid.</summary>
        ColumnInfo Column { get; }
    }

    /// <summary>
    /// A cell showing its Value as text; its controllers get the mouse over it.
    /// </summary>
    public class Cell : ICell
    {
        internal readonly List<ControllerBase> Controllers = new List<ControllerBase>();
        internal Grid Grid;
        internal int ColumnIndex;

        public Cell() : this(null)
        {
        }

        public Cell(object value)
        {
            Value = value;
            View = new Views.Cell();
            RowSpan = ColumnSpan = 1;
        }

        public object Value { get; set; }

        public object Tag { get; set; }

        public Views.Cell View { get; set; }

        public System.Drawing.Image Image { get; set; }

        public int RowSpan { get; set; }

        public int ColumnSpan { get; set; }

        /// <summary>The text a ToolTipText controller shows over the cell.</summary>
        public string ToolTipText { get; set; }

        public ColumnInfo Column
        {
            get { return Grid == null ? null : Grid.Columns[ColumnIndex]; }
        }

        public void AddController(ControllerBase controller)
        {
            Controllers.Add(controller);
        }
    }

    /// <summary>
    /// A header cell; with ResizeEnabled its column is resized by dragging the cell's right edge.
    /// </summary>
    public class ColumnHeader : Cell
    {
        public ColumnHeader(string caption) : base(caption)
        {
            View = new Views.Cell
            {
                BackColor = SystemColors.Control,
                TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter,
                Border = new RectangleBorder(new BorderLine(SystemColors.ControlDark, 1))
            };
        }

        /// <summary>Kept for the callers; the stand-in never sorts.</summary>
        public bool AutomaticSortEnabled { get; set; }

        public bool ResizeEnabled { get; set; }
    }
}
