// Stands in for the SourceGrid library (not served): the grid control, written from what the media planner (045) calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Selection;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace SourceGrid
{
    /// <summary>
    /// Cells at [row, column], drawn with their views. The first FixedRows rows and FixedColumns
    /// columns stay in place; the others scroll, the scroll bars counting rows and columns scrolled
    /// past. A cell with a RowSpan or ColumnSpan covers the cells after it. The mouse goes to the
    /// grid's controllers (a MouseSelection) and to those of the cell under it.
    /// </summary>
    public class Grid : UserControl
    {
        private readonly List<RowInfo> rows = new List<RowInfo>();
        private readonly List<ColumnInfo> columns = new List<ColumnInfo>();
        private readonly VScrollBar vScrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private readonly HScrollBar hScrollBar = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
        private ICell[,] cells = new ICell[0, 0];
        private int fixedRows;
        private int fixedColumns;
        private bool vScrollShown;
        private bool hScrollShown;
        private int resizedColumn = -1;
        private int resizeStartX;
        private int resizeStartWidth;

        public Grid()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            Rows = new RowInfoCollection(this, rows);
            Columns = new ReadOnlyCollection<ColumnInfo>(columns);
            Selection = new CellSelection(this);
            Controller = new ControllerContainer();
            Controller.Controllers.Add(new MouseSelection());
            ToolTip = new ToolTip();
            MouseCellPosition = Position.Empty;
            vScrollBar.ValueChanged += OnVScrollValueChanged;
            hScrollBar.ValueChanged += delegate { Invalidate(); };
            Controls.Add(vScrollBar);
            Controls.Add(hScrollBar);
        }

        public event ScrollPositionChangedEventHandler VScrollPositionChanged;

        public RowInfoCollection Rows { get; }

        public ReadOnlyCollection<ColumnInfo> Columns { get; }

        public CellSelection Selection { get; }

        public ControllerContainer Controller { get; }

        public ToolTip ToolTip { get; }

        /// <summary>Its value is the number of scrolling rows scrolled past.</summary>
        public VScrollBar VScrollBar
        {
            get { return vScrollBar; }
        }

        /// <summary>The cell under the mouse, Empty when it is over none.</summary>
        public Position MouseCellPosition { get; private set; }

        public int RowsCount
        {
            get { return rows.Count; }
        }

        public int ColumnsCount
        {
            get { return columns.Count; }
        }

        public int FixedRows
        {
            get { return fixedRows; }
            set
            {
                fixedRows = value;
                LayoutChanged();
            }
        }

        public int FixedColumns
        {
            get { return fixedColumns; }
            set
            {
                fixedColumns = value;
                LayoutChanged();
            }
        }

        public GridSelectionMode SelectionMode { get; set; }

        /// <summary>Kept for the callers; the stand-in never sorts.</summary>
        public bool EnableSort { get; set; }

        /// <summary>Kept for the callers; the stand-in copies nothing to the clipboard itself.</summary>
        public bool ClipboardUseOnlyActivePosition { get; set; }

        public CellOptimizeMode OptimizeMode { get; set; }

        /// <summary>The cell, or null where there is none or outside the grid.</summary>
        public ICell this[int row, int column]
        {
            get { return row >= 0 && column >= 0 && row < rows.Count && column < columns.Count ? cells[row, column] : null; }
            set
            {
                cells[row, column] = value;
                Cell cell = value as Cell;
                if (cell != null)
                {
                    cell.Grid = this;
                    cell.ColumnIndex = column;
                }
            }
        }

        public ICell this[Position position]
        {
            get { return this[position.Row, position.Column]; }
        }

        /// <summary>Sets the number of rows and columns, keeping the cells that still fit.</summary>
        public void Redim(int rowsCount, int columnsCount)
        {
            ICell[,] old = cells;
            cells = new ICell[rowsCount, columnsCount];
            for (int r = 0; r < Math.Min(rowsCount, old.GetLength(0)); r++)
                for (int c = 0; c < Math.Min(columnsCount, old.GetLength(1)); c++)
                    cells[r, c] = old[r, c];
            if (rows.Count > rowsCount)
                rows.RemoveRange(rowsCount, rows.Count - rowsCount);
            while (rows.Count < rowsCount)
                rows.Add(new RowInfo(this, rows.Count));
            if (columns.Count > columnsCount)
                columns.RemoveRange(columnsCount, columns.Count - columnsCount);
            while (columns.Count < columnsCount)
                columns.Add(new ColumnInfo(this));
            Selection.Clip();
            LayoutChanged();
        }

        /// <summary>The cell at a point of the grid (the one spanning it), or Empty.</summary>
        public Position PositionAtPoint(Point point)
        {
            if (!CellsArea().Contains(point))
                return Position.Empty;
            Metrics m = GetMetrics();
            int row = point.Y < m.FixedHeight ? Find(m.Tops, point.Y, 0, m.FixedRows, RowSize) : Find(m.Tops, point.Y, m.FixedRows, rows.Count, RowSize);
            int column = point.X < m.FixedWidth ? Find(m.Lefts, point.X, 0, m.FixedColumns, ColumnSize) : Find(m.Lefts, point.X, m.FixedColumns, columns.Count, ColumnSize);
            return row < 0 || column < 0 ? Position.Empty : Owner(Spans(), row, column);
        }

        public void InvalidateCell(Position position)
        {
            ICell cell = this[position];
            InvalidateRange(cell == null ? new Range(position, position)
                : new Range(position.Row, position.Column, position.Row + cell.RowSpan - 1, position.Column + cell.ColumnSpan - 1));
        }

        public void InvalidateRange(Range range)
        {
            if (rows.Count == 0 || columns.Count == 0)
                return;
            Metrics m = GetMetrics();
            int r0 = Clamp(range.Start.Row, rows.Count), r1 = Clamp(range.End.Row, rows.Count);
            int c0 = Clamp(range.Start.Column, columns.Count), c1 = Clamp(range.End.Column, columns.Count);
            Invalidate(Rectangle.FromLTRB(m.Lefts[c0], m.Tops[r0], m.Lefts[c1] + ColumnSize(c1), m.Tops[r1] + RowSize(r1)));
        }

        internal void LayoutChanged()
        {
            UpdateScrollBars();
            Invalidate();
        }

        /// <summary>Scrolls a row or column towards a point outside the scrolling cells (a mouse drag).</summary>
        internal void AutoScrollTowards(Point point)
        {
            Metrics m = GetMetrics();
            Rectangle area = CellsArea();
            if (point.Y >= area.Bottom || point.Y < m.FixedHeight)
                Scroll(vScrollBar, point.Y < m.FixedHeight ? -1 : 1, fixedRows, RowSize);
            if (point.X >= area.Right || point.X < m.FixedWidth)
                Scroll(hScrollBar, point.X < m.FixedWidth ? -1 : 1, fixedColumns, ColumnSize);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Metrics m = GetMetrics();
            Rectangle area = CellsArea();
            Dictionary<Position, Position> spans = Spans();
            GraphicsCache cache = new GraphicsCache(e.Graphics);
            using (SolidBrush highlight = new SolidBrush(Color.FromArgb(70, SystemColors.Highlight)))
            using (Pen focus = new Pen(SystemColors.Highlight, 2))
            {
                // Scrolling cells first; fixed rows, fixed columns and their corner over them.
                void PaintCells(int r0, int r1, int c0, int c1, Rectangle clip)
                {
                    clip.Intersect(area);
                    if (clip.Width <= 0 || clip.Height <= 0)
                        return;
                    e.Graphics.SetClip(clip);
                    HashSet<Position> drawn = new HashSet<Position>();
                    for (int r = r0; r < r1; r++)
                    {
                        if (m.Tops[r] + RowSize(r) <= clip.Top || m.Tops[r] >= clip.Bottom || RowSize(r) == 0)
                            continue;
                        for (int c = c0; c < c1; c++)
                        {
                            if (m.Lefts[c] + ColumnSize(c) <= clip.Left || m.Lefts[c] >= clip.Right || ColumnSize(c) == 0)
                                continue;
                            Position p = Owner(spans, r, c);
                            ICell cell = this[p];
                            if (cell == null || !drawn.Add(p))
                                continue;
                            int lastRow = Math.Min(p.Row + cell.RowSpan, rows.Count) - 1, lastColumn = Math.Min(p.Column + cell.ColumnSpan, columns.Count) - 1;
                            Rectangle rect = Rectangle.FromLTRB(m.Lefts[p.Column], m.Tops[p.Row], m.Lefts[lastColumn] + ColumnSize(lastColumn), m.Tops[lastRow] + RowSize(lastRow));
                            cell.View.Draw(cell, cache, rect, Font);
                            if (Selection.IsSelected(p))
                                e.Graphics.FillRectangle(highlight, rect);
                            if (p == Selection.ActivePosition)
                                e.Graphics.DrawRectangle(focus, rect.X + 1, rect.Y + 1, rect.Width - 2, rect.Height - 2);
                        }
                    }
                }
                PaintCells(m.FixedRows, rows.Count, m.FixedColumns, columns.Count, Rectangle.FromLTRB(m.FixedWidth, m.FixedHeight, area.Right, area.Bottom));
                PaintCells(0, m.FixedRows, m.FixedColumns, columns.Count, Rectangle.FromLTRB(m.FixedWidth, 0, area.Right, m.FixedHeight));
                PaintCells(m.FixedRows, rows.Count, 0, m.FixedColumns, Rectangle.FromLTRB(0, m.FixedHeight, m.FixedWidth, area.Bottom));
                PaintCells(0, m.FixedRows, 0, m.FixedColumns, Rectangle.FromLTRB(0, 0, m.FixedWidth, m.FixedHeight));
                e.Graphics.ResetClip();
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScrollBars();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            resizedColumn = ResizedColumnAt(e.Location);
            if (resizedColumn >= 0)
            {
                resizeStartX = e.X;
                resizeStartWidth = columns[resizedColumn].Width;
            }
            else
            {
                Position position = PositionAtPoint(e.Location);
                Dispatch(position, c => c.OnMouseDown(this, position, e));
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (resizedColumn >= 0)
                columns[resizedColumn].Width = Math.Max(4, resizeStartWidth + e.X - resizeStartX);
            else
            {
                Cursor = ResizedColumnAt(e.Location) >= 0 ? Cursors.VSplit : Cursors.Default;
                Position position = PositionAtPoint(e.Location);
                MoveMouseCell(position);
                Dispatch(position, c => c.OnMouseMove(this, position, e));
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            resizedColumn = -1;
            Position position = PositionAtPoint(e.Location);
            Dispatch(position, c => c.OnMouseUp(this, position, e));
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MoveMouseCell(Position.Empty);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            Scroll(vScrollBar, -e.Delta / 120 * SystemInformation.MouseWheelScrollLines, fixedRows, RowSize);
            base.OnMouseWheel(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                ToolTip.Dispose();
            base.Dispose(disposing);
        }

        private void MoveMouseCell(Position position)
        {
            Position old = MouseCellPosition;
            if (position == old)
                return;
            MouseCellPosition = position;
            if (old != Position.Empty)
                Dispatch(old, c => c.OnMouseLeave(this, old));
            if (position != Position.Empty)
                Dispatch(position, c => c.OnMouseEnter(this, position));
        }

        /// <summary>To the grid's controllers, then to those of the cell at the position.</summary>
        private void Dispatch(Position position, Action<ControllerBase> action)
        {
            Controller.Controllers.ForEach(action);
            Cell cell = this[position] as Cell;
            if (cell != null)
                cell.Controllers.ForEach(action);
        }

        /// <summary>The column whose right edge is at the point, in a header cell that lets it be resized; else -1.</summary>
        private int ResizedColumnAt(Point point)
        {
            Position position = PositionAtPoint(point);
            ColumnHeader header = this[position] as ColumnHeader;
            if (header == null || !header.ResizeEnabled)
                return -1;
            int column = Math.Min(position.Column + header.ColumnSpan, columns.Count) - 1;
            return GetMetrics().Lefts[column] + ColumnSize(column) - point.X <= 4 ? column : -1;
        }

        private void OnVScrollValueChanged(object sender, EventArgs e)
        {
            Invalidate();
            ScrollPositionChangedEventHandler handler = VScrollPositionChanged;
            if (handler != null)
                handler(this, new ScrollPositionChangedEventArgs(-vScrollBar.Value));
        }

        /// <summary>Moves a scroll bar by count rows (or columns) that are shown, within what it can reach.</summary>
        private void Scroll(ScrollBar bar, int count, int fixedCount, Func<int, int> size)
        {
            int value = bar.Value, last = Math.Max(0, bar.Maximum - bar.LargeChange + 1), step = Math.Sign(count);
            for (int n = Math.Abs(count); n > 0 && value + step >= 0 && value + step <= last; value += step)
                if (size(fixedCount + value + step) > 0)
                    n--;
            bar.Value = Math.Min(value, bar.Maximum);
        }

        private void UpdateScrollBars()
        {
            Size client = ClientSize;
            int fr = Math.Min(fixedRows, rows.Count), fc = Math.Min(fixedColumns, columns.Count);
            vScrollShown = Sum(0, rows.Count, RowSize) > client.Height;
            hScrollShown = Sum(0, columns.Count, ColumnSize) > client.Width - (vScrollShown ? vScrollBar.Width : 0);
            SetScrollBar(vScrollBar, vScrollShown, rows.Count - fr,
                Fit(fr + vScrollBar.Value, rows.Count, client.Height - (hScrollShown ? hScrollBar.Height : 0) - Sum(0, fr, RowSize), RowSize));
            SetScrollBar(hScrollBar, hScrollShown, columns.Count - fc,
                Fit(fc + hScrollBar.Value, columns.Count, client.Width - (vScrollShown ? vScrollBar.Width : 0) - Sum(0, fc, ColumnSize), ColumnSize));
        }

        private static void SetScrollBar(ScrollBar bar, bool shown, int scrolling, int page)
        {
            bar.Visible = shown;
            bar.LargeChange = Math.Max(1, page);
            bar.Maximum = Math.Max(0, scrolling - 1);
            if (!shown)
                bar.Value = 0;
        }

        /// <summary>How many items from the first fit in the space.</summary>
        private static int Fit(int first, int count, int space, Func<int, int> size)
        {
            int n = 0;
            for (int i = first; i < count && (space -= size(i)) >= 0; i++)
                n++;
            return n;
        }

        private Rectangle CellsArea()
        {
            return new Rectangle(0, 0, ClientSize.Width - (vScrollShown ? vScrollBar.Width : 0), ClientSize.Height - (hScrollShown ? hScrollBar.Height : 0));
        }

        private int RowSize(int row)
        {
            return rows[row].Height;
        }

        private int ColumnSize(int column)
        {
            return columns[column].Visible ? columns[column].Width : 0;
        }

        private static int Sum(int from, int to, Func<int, int> size)
        {
            int sum = 0;
            for (int i = from; i < to; i++)
                sum += size(i);
            return sum;
        }

        /// <summary>Where the rows and columns start in the control, with the scrolling applied.</summary>
        private sealed class Metrics
        {
            public int[] Tops;
            public int[] Lefts;
            public int FixedRows;
            public int FixedColumns;
            public int FixedHeight;
            public int FixedWidth;
        }

        private Metrics GetMetrics()
        {
            Metrics m = new Metrics { FixedRows = Math.Min(fixedRows, rows.Count), FixedColumns = Math.Min(fixedColumns, columns.Count) };
            m.FixedHeight = Sum(0, m.FixedRows, RowSize);
            m.FixedWidth = Sum(0, m.FixedColumns, ColumnSize);
            m.Tops = Offsets(rows.Count, m.FixedRows, vScrollBar.Value, RowSize);
            m.Lefts = Offsets(columns.Count, m.FixedColumns, hScrollBar.Value, ColumnSize);
            return m;
        }

        /// <summary>Where each item starts; the scrolled-past ones start before the end of the fixed ones.</summary>
        private static int[] Offsets(int count, int fixedCount, int scrolled, Func<int, int> size)
        {
            int[] offsets = new int[count];
            int skipped = Sum(fixedCount, Math.Min(count, fixedCount + scrolled), size), offset = 0;
            for (int i = 0; i < count; i++)
            {
                if (i == fixedCount)
                    offset -= skipped;
                offsets[i] = offset;
                offset += size(i);
            }
            return offsets;
        }

        private static int Find(int[] offsets, int value, int from, int to, Func<int, int> size)
        {
            for (int i = from; i < to; i++)
                if (offsets[i] <= value && value < offsets[i] + size(i))
                    return i;
            return -1;
        }

        private static int Clamp(int index, int count)
        {
            return Math.Max(0, Math.Min(index, count - 1));
        }

        /// <summary>Each position covered by a cell's RowSpan or ColumnSpan, with the position of that cell.</summary>
        private Dictionary<Position, Position> Spans()
        {
            Dictionary<Position, Position> spans = new Dictionary<Position, Position>();
            for (int r = 0; r < rows.Count; r++)
                for (int c = 0; c < columns.Count; c++)
                {
                    ICell cell = cells[r, c];
                    if (cell == null || (cell.RowSpan <= 1 && cell.ColumnSpan <= 1))
                        continue;
                    for (int i = r; i < Math.Min(r + cell.RowSpan, rows.Count); i++)
                        for (int j = c; j < Math.Min(c + cell.ColumnSpan, columns.Count); j++)
                            spans[new Position(i, j)] = new Position(r, c);
                }
            return spans;
        }

        private static Position Owner(Dictionary<Position, Position> spans, int row, int column)
        {
            Position position = new Position(row, column), owner;
            return spans.TryGetValue(position, out owner) ? owner : position;
        }
    }
}
