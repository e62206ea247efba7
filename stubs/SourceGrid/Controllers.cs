// Stands in for the SourceGrid library (not served): controllers that act on the mouse over a grid or a cell.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SourceGrid.Cells.Controllers
{
    /// <summary>
    /// Gets the mouse over a grid (in the grid's Controller) or over one cell (added to the cell).
    /// </summary>
    public abstract class ControllerBase
    {
        internal virtual void OnMouseDown(Grid grid, Position position, MouseEventArgs e)
        {
        }

        internal virtual void OnMouseMove(Grid grid, Position position, MouseEventArgs e)
        {
        }

        internal virtual void OnMouseUp(Grid grid, Position position, MouseEventArgs e)
        {
        }

        internal virtual void OnMouseEnter(Grid grid, Position position)
        {
        }

        internal virtual void OnMouseLeave(Grid grid, Position position)
        {
        }
    }

    /// <summary>The controllers of a whole grid.</summary>
    public class ControllerContainer
    {
        internal readonly List<ControllerBase> Controllers = new List<ControllerBase>();

        public ControllerBase FindController(Type type)
        {
            return Controllers.Find(type.IsInstanceOfType);
        }
    }

    /// <summary>
    /// Selects with the left button: a click focuses the cell (Ctrl adds it to the selection), a
    /// drag selects the range from there. While the button is held the grid scrolls towards the
    /// mouse when it leaves the scrolling cells.
    /// </summary>
    public class MouseSelection : ControllerBase
    {
        private readonly Timer timer = new Timer { Interval = 100 };
        private Grid scrolledGrid;
        private Position start = Position.Empty;
        private Position last = Position.Empty;

        public MouseSelection()
        {
            timer.Tick += OnTimerTick;
        }

        public void StartAutoScroll(Grid grid)
        {
            scrolledGrid = grid;
            timer.Start();
        }

        public void StopAutoScroll()
        {
            timer.Stop();
            scrolledGrid = null;
        }

        internal override void OnMouseDown(Grid grid, Position position, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || position == Position.Empty)
                return;
            bool add = grid.Selection.EnableMultiSelection && (Control.ModifierKeys & Keys.Control) != 0;
            grid.Selection.Focus(position, !add);
            start = last = position;
            StartAutoScroll(grid);
        }

        internal override void OnMouseMove(Grid grid, Position position, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || start == Position.Empty || position == Position.Empty || position == last || !grid.Selection.EnableMultiSelection)
                return;
            last = position;
            grid.Selection.SelectRange(new Range(start, position));
        }

        internal override void OnMouseUp(Grid grid, Position position, MouseEventArgs e)
        {
            start = last = Position.Empty;
            StopAutoScroll();
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            if (Control.MouseButtons == MouseButtons.None)
                StopAutoScroll();
            else
                scrolledGrid.AutoScrollTowards(scrolledGrid.PointToClient(Control.MousePosition));
        }
    }

    /// <summary>Shows the cell's ToolTipText in the grid's ToolTip while the mouse is over the cell.</summary>
    public class ToolTipText : ControllerBase
    {
        public bool IsBalloon { get; set; }

        internal override void OnMouseEnter(Grid grid, Position position)
        {
            grid.ToolTip.IsBalloon = IsBalloon;
            grid.ToolTip.SetToolTip(grid, ((Cell)grid[position]).ToolTipText);
        }

        internal override void OnMouseLeave(Grid grid, Position position)
        {
            grid.ToolTip.SetToolTip(grid, null);
        }
    }
}
