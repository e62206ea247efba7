using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
	/// <summary>
	/// Lays out the cells of an ICellSource (one row height, each column as wide as its widest
	/// cell), draws any area of them and turns mouse input in view coordinates into cell actions.
	/// The active cell and the selection count the scrolling cells only; FixedPadding is the size
	/// of the fixed rows and columns around them.
	/// </summary>
	internal class View : IDisposable
	{
		/// <summary>Smallest width of a scrolling column at scale 100.</summary>
		private const int MinScrollingColumnWidth = 24;
		private const int MinColumnWidth = 8;

		private readonly ICellSource source;
		private readonly BaseGrid grid;
		private readonly GridSelection selection = new GridSelection();
		private readonly int rowHeight;
		private int rowCount;
		private int columnCount;
		// columnOffsets[c] is the left edge of column c; the last entry is the total width.
		private int[] columnOffsets = new int[] { 0 };
		private Padding fixedPadding;
		private float scale = 100;
		private CellLocation activeCell = CellLocation.Empty;

		// Mouse state: the cell of the last button press, a rectangle selection in progress and a
		// drag that starts once the mouse moves far enough.
		private int downRow = -1;
		private int downColumn = -1;
		private int downClicks;
		private MouseButtons downButton;
		private bool selecting;
		private CellLocation selectionAnchor = CellLocation.Empty;
		private bool dragPending;
		private Point dragStart;

		public event EventHandler FixedPaddingChanged;
		public event EventHandler ActiveCellChanged;
		public event EventHandler SizeChanged;
		public event AreaEventHandler Invalidated;
		public event AreaEventHandler ShouldShow;

		public View(ICellSource source, BaseGrid grid)
		{
			this.source = source;
			this.grid = grid;
			rowHeight = SystemFonts.DefaultFont.Height + 6;
			source.Changed += source_Changed;
			source.CellChanged += source_CellChanged;
			selection.Changed += selection_Changed;
			// The first layout waits for the source's Changed: the grid does not hold the view yet.
		}

		public void Dispose()
		{
			source.Changed -= source_Changed;
			source.CellChanged -= source_CellChanged;
			selection.Changed -= selection_Changed;
		}

		public IGridSelection Selection => selection;

		public Padding FixedPadding => fixedPadding;

		public Size GetSize()
		{
			return new Size(columnOffsets[columnCount], rowCount * rowHeight);
		}

		public CellLocation ActiveCell
		{
			get { return activeCell; }
			set { SetActiveCell(value, false); }
		}

		/// <summary>
		/// A cell outside the scrolling cells clears the active cell. With quiet set no
		/// ActiveCellChanged is raised.
		/// </summary>
		public void SetActiveCell(CellLocation value, bool quiet)
		{
			if (value != CellLocation.Empty && !IsScrollingCell(value))
				value = CellLocation.Empty;
			if (value == activeCell)
				return;
			activeCell = value;
			OnInvalidated();
			if (!quiet && ActiveCellChanged != null)
				ActiveCellChanged(this, EventArgs.Empty);
		}

		/// <summary>Asks the pane to scroll the whole active cell into sight.</summary>
		public void ShowActiveCell()
		{
			if (activeCell == CellLocation.Empty || ShouldShow == null)
				return;
			Rectangle rect = GetCellRectangle(activeCell.Row + source.FixedTopRows, activeCell.Column + source.FixedLeftColumns);
			ShouldShow(this, new AreaEventArgs(new Rectangle(rect.Right - 1, rect.Bottom - 1, 1, 1)));
			ShouldShow(this, new AreaEventArgs(rect));
		}

		/// <summary>Top left corner of the active cell in view coordinates.</summary>
		public Point GetActiveCellPlace()
		{
			if (activeCell == CellLocation.Empty)
				return Point.Empty;
			return GetCellRectangle(activeCell.Row + source.FixedTopRows, activeCell.Column + source.FixedLeftColumns).Location;
		}

		/// <summary>Scale in percent of the smallest scrolling column width.</summary>
		public void UpdateGridSize(float scale)
		{
			this.scale = scale;
			Layout();
		}

		private void source_Changed(object sender, EventArgs e)
		{
			Layout();
		}

		private void source_CellChanged(object sender, CellEventArgs e)
		{
			if (e.Column < 0 || e.Column >= columnCount)
				return;
			int width;
			using (var bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				width = MeasureColumn(graphics, e.Column);
			if (width != columnOffsets[e.Column + 1] - columnOffsets[e.Column])
				Layout();
			else
				OnInvalidated();
		}

		private void selection_Changed(object sender, EventArgs e)
		{
			OnInvalidated();
		}

		private void OnInvalidated()
		{
			if (Invalidated != null)
				Invalidated(this, new AreaEventArgs(Rectangle.Empty));
		}

		private void Layout()
		{
			rowCount = source.RowCount;
			columnCount = source.ColumnCount;
			columnOffsets = new int[columnCount + 1];
			using (var bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				for (int column = 0; column < columnCount; column++)
					columnOffsets[column + 1] = columnOffsets[column] + MeasureColumn(graphics, column);
			}
			int width = columnOffsets[columnCount];
			fixedPadding = new Padding(
				columnOffsets[Math.Min(source.FixedLeftColumns, columnCount)],
				Math.Min(source.FixedTopRows, rowCount) * rowHeight,
				width - columnOffsets[Math.Max(0, columnCount - source.FixedRightColumns)],
				Math.Min(source.FixedBottomRows, rowCount) * rowHeight);
			if (activeCell != CellLocation.Empty && !IsScrollingCell(activeCell))
				activeCell = CellLocation.Empty;
			// Raised every time: the pane must know the bands before it reads the new size.
			if (FixedPaddingChanged != null)
				FixedPaddingChanged(this, EventArgs.Empty);
			if (SizeChanged != null)
				SizeChanged(this, EventArgs.Empty);
			OnInvalidated();
		}

		private int MeasureColumn(Graphics graphics, int column)
		{
			int width = MinColumnWidth;
			if (column >= source.FixedLeftColumns && column < columnCount - source.FixedRightColumns)
				width = Math.Max(width, (int)(MinScrollingColumnWidth * scale / 100));
			for (int row = 0; row < rowCount; row++)
			{
				ICellClass cellClass = source.GetCellClass(row, column);
				if (cellClass != null)
					width = Math.Max(width, cellClass.GetPreferredWidth(graphics, source.GetCellData(row, column)));
			}
			return width;
		}

		private Rectangle GetCellRectangle(int row, int column)
		{
			return new Rectangle(columnOffsets[column], row * rowHeight, columnOffsets[column + 1] - columnOffsets[column], rowHeight);
		}

		private bool IsScrollingCell(CellLocation location)
		{
			return location.Row >= 0 && location.Column >= 0
				&& location.Row < rowCount - source.FixedTopRows - source.FixedBottomRows
				&& location.Column < columnCount - source.FixedLeftColumns - source.FixedRightColumns;
		}

		/// <summary>The scrolling-cell location of a cell, or Empty for a fixed cell.</summary>
		private CellLocation GetScrollingLocation(int row, int column)
		{
			row -= source.FixedTopRows;
			column -= source.FixedLeftColumns;
			if (row < 0 || column < 0)
				return CellLocation.Empty;
			var location = new CellLocation(row, column);
			return IsScrollingCell(location) ? location : CellLocation.Empty;
		}

		/// <summary>The scrolling-cell location of a cell, or Empty for a fixed or unselectable cell.</summary>
		private CellLocation GetSelectableLocation(int row, int column)
		{
			CellLocation location = GetScrollingLocation(row, column);
			if (location == CellLocation.Empty)
				return CellLocation.Empty;
			ICellClass cellClass = source.GetCellClass(row, column);
			if (cellClass == null || !cellClass.Selectable)
				return CellLocation.Empty;
			return location;
		}

		private bool HitTest(int x, int y, out int row, out int column)
		{
			row = y < 0 ? -1 : y / rowHeight;
			column = -1;
			if (x >= 0 && x < columnOffsets[columnCount])
			{
				int index = Array.BinarySearch(columnOffsets, x);
				column = index >= 0 ? index : ~index - 1;
			}
			return row >= 0 && row < rowCount && column >= 0 && column < columnCount;
		}

		/// <summary>Draws the part area of the view with its top left corner at the origin.</summary>
		public void Draw(Graphics graphics, Rectangle area)
		{
			if (rowCount == 0 || columnCount == 0)
				return;
			int firstRow = Math.Max(0, area.Top / rowHeight);
			int lastRow = Math.Min(rowCount - 1, (area.Bottom - 1) / rowHeight);
			for (int column = 0; column < columnCount; column++)
			{
				if (columnOffsets[column + 1] <= area.Left || columnOffsets[column] >= area.Right)
					continue;
				for (int row = firstRow; row <= lastRow; row++)
				{
					ICellClass cellClass = source.GetCellClass(row, column);
					if (cellClass == null)
						continue;
					Rectangle rect = GetCellRectangle(row, column);
					rect.Offset(-area.X, -area.Y);
					System.Drawing.Drawing2D.GraphicsState state = graphics.Save();
					graphics.IntersectClip(rect);
					graphics.TranslateTransform(rect.X, rect.Y);
					cellClass.DrawCell(graphics, source.GetCellData(row, column), rect.Size);
					CellLocation location = GetScrollingLocation(row, column);
					if (location != CellLocation.Empty)
					{
						if (selection.HasCell(location))
							using (var brush = new SolidBrush(Color.FromArgb(80, SystemColors.Highlight)))
								graphics.FillRectangle(brush, 0, 0, rect.Width, rect.Height);
						if (location == activeCell)
							using (var pen = new Pen(SystemColors.Highlight, 2))
								graphics.DrawRectangle(pen, 1, 1, rect.Width - 3, rect.Height - 3);
					}
					graphics.Restore(state);
				}
			}
		}

		private MouseActionBinding FindMouseBinding(MouseButtons button)
		{
			var info = new MouseButtonInfo(button, Control.ModifierKeys);
			foreach (MouseActionBinding binding in grid.MouseActionBindingsInternal)
				if (binding.MouseButtonInfo == info)
					return binding;
			return null;
		}

		public void HandleMouseDown(MouseEventArgs e)
		{
			int row, column;
			if (!HitTest(e.X, e.Y, out row, out column))
				return;
			downRow = row;
			downColumn = column;
			downClicks = e.Clicks;
			downButton = e.Button;

			MouseActionBinding binding = FindMouseBinding(e.Button);
			if (binding == null)
				return;
			var args = new MouseActionEventArgs(binding.Action);
			grid.RaiseMouseAction(args);
			if (args.Handled)
				return;

			CellLocation location = GetSelectableLocation(row, column);
			if (location == CellLocation.Empty)
				return;
			if (binding.Action == BaseGridMouseActions.NewSelection || binding.Action == BaseGridMouseActions.AddSelection)
			{
				if (binding.Action == BaseGridMouseActions.NewSelection)
					selection.Clear();
				SetActiveCell(location, false);
				ShowActiveCell();
				selectionAnchor = location;
				selecting = true;
				selection.SetRectSelection(location, location);
			}
			else if (binding.Action == BaseGridMouseActions.BeginDragDrop)
			{
				SetActiveCell(location, false);
				ShowActiveCell();
				if (source.IsDragSource(row, column))
				{
					dragPending = true;
					dragStart = e.Location;
				}
			}
		}

		public void HandleMouseMove(MouseEventArgs e)
		{
			if (selecting && (e.Button & downButton) != 0)
			{
				int row, column;
				HitTest(e.X, e.Y, out row, out column);
				CellLocation location = GetSelectableLocation(row, column);
				if (location != CellLocation.Empty)
					selection.SetRectSelection(selectionAnchor, location);
			}
			else if (dragPending && (e.Button & downButton) != 0)
			{
				Size dragSize = SystemInformation.DragSize;
				if (Math.Abs(e.X - dragStart.X) > dragSize.Width / 2 || Math.Abs(e.Y - dragStart.Y) > dragSize.Height / 2)
				{
					dragPending = false;
					grid.DoDragDrop(new DragData(this, downRow, downColumn), DragDropEffects.Move);
				}
			}
		}

		public void HandleMouseUp(MouseEventArgs e)
		{
			if (selecting)
			{
				selecting = false;
				selection.ApplyRectSelection();
			}
			dragPending = false;
			int row, column;
			// The release of a double click is not a click of its own.
			if (HitTest(e.X, e.Y, out row, out column) && row == downRow && column == downColumn
				&& e.Button == downButton && downClicks < 2)
				HandleClick(row, column, new MouseClickInfo(false, e.Button, Control.ModifierKeys));
			downRow = -1;
			downColumn = -1;
		}

		public void HandleDoubleClick(MouseEventArgs e)
		{
			int row, column;
			if (HitTest(e.X, e.Y, out row, out column))
				HandleClick(row, column, new MouseClickInfo(true, e.Button, Control.ModifierKeys));
		}

		/// <summary>
		/// The first binding of the click runs: the grid's handlers may take it, the context menu
		/// action opens the menu, any other action goes to the clicked cell.
		/// </summary>
		private void HandleClick(int row, int column, MouseClickInfo clickInfo)
		{
			ClickActionBinding found = null;
			foreach (ClickActionBinding binding in grid.ClickActionBindingsInternal)
				if (binding.ClickInfo == clickInfo)
				{
					found = binding;
					break;
				}
			if (found == null)
				return;
			var args = new ClickActionEventArgs(found.ClickAction);
			grid.RaiseClickAction(args);
			if (args.Handled)
				return;
			if (found.ClickAction == BaseGridClickActions.ShowContextMenu)
			{
				grid.ShowContextMenu();
				return;
			}
			ICellClass cellClass = source.GetCellClass(row, column);
			if (cellClass != null)
				cellClass.HandleMouseClick(source, row, column, source.GetCellData(row, column), clickInfo);
		}

		private DragData GetDragData(DragEventArgs e, out int row, out int column)
		{
			var data = e.Data.GetData(typeof(DragData)) as DragData;
			if (data == null || data.View != this || !HitTest(e.X, e.Y, out row, out column))
			{
				row = column = -1;
				return null;
			}
			return data;
		}

		public void HandleDragOver(DragEventArgs e)
		{
			int row, column;
			DragData data = GetDragData(e, out row, out column);
			e.Effect = data != null && source.CanDrop(data.Row, data.Column, row, column)
				? DragDropEffects.Move
				: DragDropEffects.None;
		}

		public void HandleDragDrop(DragEventArgs e)
		{
			int row, column;
			DragData data = GetDragData(e, out row, out column);
			if (data == null || !source.CanDrop(data.Row, data.Column, row, column))
			{
				e.Effect = DragDropEffects.None;
				return;
			}
			e.Effect = DragDropEffects.Move;
			source.DoDragDrop(data.Row, data.Column, row, column);
		}

		/// <summary>The dragged cell, in full grid rows and columns.</summary>
		private sealed class DragData
		{
			public readonly View View;
			public readonly int Row;
			public readonly int Column;

			public DragData(View view, int row, int column)
			{
				View = view;
				Row = row;
				Column = column;
			}
		}
	}
}
