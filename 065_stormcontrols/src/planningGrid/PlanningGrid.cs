using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace storm.controls.planningGrid
{
	/// <summary>
	/// The media plan grid: one row per ad block time of the plan (IMediaPlanSource), one column
	/// per day. Three header rows (date, weekday, spots of the day) and two label columns (time,
	/// block type) stay in place, as do two summary columns on the right (spots and cost of the
	/// row). Rows and columns the plan does not show are left out; RowMapping and ColumnMapping
	/// give the plan's row and column of each shown one. ActiveCell and Selection count the shown
	/// ad block cells only.
	/// </summary>
	public class PlanningGrid : BaseGrid
	{
		private const int HeaderRows = 3;
		private const int LabelColumns = 2;
		private const int SummaryColumns = 2;

		internal readonly FontCache fonts = new FontCache(64);
		internal readonly BrushCache brushes = new BrushCache(64);

		private readonly HeaderCell headerCell = new HeaderCell();
		private readonly LabelCell labelCell = new LabelCell();
		private readonly MediaBlockCell mediaBlockCell;
		private readonly PlanningGridCellSource cellSource;
		private readonly Dictionary<PlanningGridStyleSettings, PlanningGridTrailerStyle> trailerStyles =
			new Dictionary<PlanningGridStyleSettings, PlanningGridTrailerStyle>();
		private readonly ContextMenuStrip contextMenu = new ContextMenuStrip();
		private readonly ContextMenuStrip spotsContextMenu = new ContextMenuStrip();
		private IMediaPlanSource mediaPlan;
		private List<int> rowMapping = new List<int>();
		private List<int> columnMapping = new List<int>();
		private ReadOnlyCollection<int> rowMappingView;
		private ReadOnlyCollection<int> columnMappingView;

		/// <summary>Raised before the context menu opens, so its items can be set for the active cell.</summary>
		public event EventHandler ShowingContextMenu;

		public PlanningGrid()
		{
			rowMappingView = rowMapping.AsReadOnly();
			columnMappingView = columnMapping.AsReadOnly();
			mediaBlockCell = new MediaBlockCell(this);
			mediaBlockCell.StyleChanged += mediaBlockCell_StyleChanged;
			cellSource = new PlanningGridCellSource(this);
			Init(cellSource);
			// By default a double click with the left button adds the chosen spot to the block.
			AddClickActionBindings(new[] {
				new ClickActionBinding(
					PlanningGridClickActions.AddTrailer,
					new MouseClickInfo(true, MouseButtons.Left, Keys.None))});
			RefreshData();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				MediaPlan = null;
				mediaBlockCell.Dispose();
				headerCell.Dispose();
				labelCell.Dispose();
				contextMenu.Dispose();
				spotsContextMenu.Dispose();
				fonts.Discard();
				brushes.Discard();
			}
			base.Dispose(disposing);
		}

		/// <summary>The plan shown; null shows an empty grid.</summary>
		public IMediaPlanSource MediaPlan
		{
			get { return mediaPlan; }
			set
			{
				if (mediaPlan == value)
					return;
				if (mediaPlan != null)
				{
					mediaPlan.Changed -= mediaPlan_Changed;
					mediaPlan.MetadataChanged -= mediaPlan_Changed;
					mediaPlan.BlockChanged -= mediaPlan_BlockChanged;
				}
				mediaPlan = value;
				if (mediaPlan != null)
				{
					mediaPlan.Changed += mediaPlan_Changed;
					mediaPlan.MetadataChanged += mediaPlan_Changed;
					mediaPlan.BlockChanged += mediaPlan_BlockChanged;
				}
				Selection.Clear();
				SetActiveCell(CellLocation.Empty, true);
				RefreshData();
			}
		}

		/// <summary>The plan's row of each shown row.</summary>
		public IList<int> RowMapping => rowMappingView;

		/// <summary>The plan's column (day) of each shown column.</summary>
		public IList<int> ColumnMapping => columnMappingView;

		/// <summary>The plan's row and column of a shown cell, or Empty.</summary>
		public CellLocation GetRealLocation(CellLocation location)
		{
			if (location.Row < 0 || location.Row >= rowMapping.Count || location.Column < 0 || location.Column >= columnMapping.Count)
				return CellLocation.Empty;
			return new CellLocation(rowMapping[location.Row], columnMapping[location.Column]);
		}

		/// <summary>True where a shown cell (counted as ActiveCell counts) is a block the plan shows.</summary>
		public bool IsVisibleExternalLocation(CellLocation location)
		{
			CellLocation real = GetRealLocation(location);
			return real != CellLocation.Empty && mediaPlan.IsVisible(real.Row, real.Column);
		}

		/// <summary>
		/// Reads the plan's shown rows and columns and its cells again. The active cell and the
		/// selection stay on the same blocks where these are still shown; ActiveCellChanged is not
		/// raised.
		/// </summary>
		public void RefreshData()
		{
			object activeId = null;
			var selectedIds = new List<object>();
			if (mediaPlan != null)
			{
				CellLocation active = GetRealLocation(ActiveCell);
				if (active != CellLocation.Empty)
					activeId = mediaPlan.GetIDOfCell(active);
				foreach (CellLocation cell in Selection.Cells)
				{
					CellLocation real = GetRealLocation(cell);
					if (real != CellLocation.Empty)
						selectedIds.Add(mediaPlan.GetIDOfCell(real));
				}
			}

			rowMapping = new List<int>();
			columnMapping = new List<int>();
			if (mediaPlan != null)
			{
				for (int row = 0; row < mediaPlan.RowsCount; row++)
					if (mediaPlan.RowVisible(row))
						rowMapping.Add(row);
				for (int column = 0; column < mediaPlan.ColumnsCount; column++)
					if (mediaPlan.ColumnVisible(column))
						columnMapping.Add(column);
			}
			rowMappingView = rowMapping.AsReadOnly();
			columnMappingView = columnMapping.AsReadOnly();

			Selection.Clear();
			SetActiveCell(CellLocation.Empty, true);
			cellSource.RaiseChanged();

			if (mediaPlan == null)
				return;
			foreach (object id in selectedIds)
			{
				CellLocation shown = GetShownLocation(mediaPlan.GetLocationByID(id));
				if (shown != CellLocation.Empty)
					Selection.SelectRect(shown, shown);
			}
			if (activeId != null)
				SetActiveCell(GetShownLocation(mediaPlan.GetLocationByID(activeId)), true);
		}

		private CellLocation GetShownLocation(CellLocation real)
		{
			if (real == CellLocation.Empty)
				return CellLocation.Empty;
			int row = rowMapping.IndexOf(real.Row);
			int column = columnMapping.IndexOf(real.Column);
			if (row < 0 || column < 0)
				return CellLocation.Empty;
			return new CellLocation(row, column);
		}

		private void mediaPlan_Changed(object sender, EventArgs e)
		{
			RefreshData();
		}

		private void mediaPlan_BlockChanged(object sender, MediaBlockEventArgs e)
		{
			int row = rowMapping.IndexOf(e.Row);
			int column = columnMapping.IndexOf(e.Column);
			if (row < 0 || column < 0)
				return;
			// The block, and the sums of its row and day.
			cellSource.RaiseCellChanged(HeaderRows + row, LabelColumns + column);
			for (int i = 0; i < SummaryColumns; i++)
				cellSource.RaiseCellChanged(HeaderRows + row, LabelColumns + columnMapping.Count + i);
		}

		private void mediaBlockCell_StyleChanged(object sender, EventArgs e)
		{
			Invalidate();
		}

		/// <summary>Plan number (zero-based) of the spot that clicks add; negative for none.</summary>
		public int TrailerIndex
		{
			get { return mediaBlockCell.TrailerIndex; }
			set { mediaBlockCell.TrailerIndex = value; }
		}

		/// <summary>While set, a click that would add a spot only tells the user the grid is read-only.</summary>
		public bool ReadOnly
		{
			get { return mediaBlockCell.ViewOnly; }
			set { mediaBlockCell.ViewOnly = value; }
		}

		public new ContextMenuStrip ContextMenu => contextMenu;

		public ContextMenuStrip SpotsContextMenu => spotsContextMenu;

		public override void ShowContextMenu()
		{
			if (ShowingContextMenu != null)
				ShowingContextMenu(this, EventArgs.Empty);
			if (contextMenu.Items.Count > 0)
				contextMenu.Show(Cursor.Position);
		}

		/// <summary>Opens the spot menu at the active cell.</summary>
		public override void ShowSpotContextMenu()
		{
			if (spotsContextMenu.Items.Count > 0)
				spotsContextMenu.Show(this, GetActiveCellPlace());
		}

		/// <summary>The arrow and paging keys reach KeyDown, where the planner moves the active cell.</summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.Home:
				case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>Text styles of the spot identifiers.</summary>
		public IDictionary<PlanningGridStyleSettings, PlanningGridTrailerStyle> TrailerStyles => trailerStyles;

		internal VirtualFont GetStyledFont(PlanningGridStyleSettings setting)
		{
			PlanningGridTrailerStyle style;
			return trailerStyles.TryGetValue(setting, out style) && style != null ? style.Font : VirtualFont.Default;
		}

		internal Color GetStyledColor(PlanningGridStyleSettings setting)
		{
			PlanningGridTrailerStyle style;
			return trailerStyles.TryGetValue(setting, out style) && style != null ? style.Color : Color.Transparent;
		}

		#region Cell colours (Transparent keeps the built-in colour)

		public Color FullCellColor
		{
			get { return mediaBlockCell.FullCellColor; }
			set { mediaBlockCell.FullCellColor = value; }
		}

		public Color PartialCellColor
		{
			get { return mediaBlockCell.PartialCellColor; }
			set { mediaBlockCell.PartialCellColor = value; }
		}

		public Color WeekendCellColor
		{
			get { return mediaBlockCell.WeekendCellColor; }
			set { mediaBlockCell.WeekendCellColor = value; }
		}

		public Color ClosedDayCellColor
		{
			get { return mediaBlockCell.ClosedDayCellColor; }
			set { mediaBlockCell.ClosedDayCellColor = value; }
		}

		public Color DisabledCellColor
		{
			get { return mediaBlockCell.DisabledCellColor; }
			set { mediaBlockCell.DisabledCellColor = value; }
		}

		public Color EmptyCellColor
		{
			get { return mediaBlockCell.EmptyCellColor; }
			set { mediaBlockCell.EmptyCellColor = value; }
		}

		public Color FullCellOutlineColor
		{
			get { return mediaBlockCell.FullCellOutlineColor; }
			set { mediaBlockCell.FullCellOutlineColor = value; }
		}

		public Color ConflictColor
		{
			get { return mediaBlockCell.ConflictColor; }
			set { mediaBlockCell.ConflictColor = value; }
		}

		public Color CommaColor
		{
			get { return mediaBlockCell.CommaColor; }
			set { mediaBlockCell.CommaColor = value; }
		}

		public Color DefaultOccupiedColor
		{
			get { return mediaBlockCell.DefaultOccupiedColor; }
			set { mediaBlockCell.DefaultOccupiedColor = value; }
		}

		public Color FirstOccupiedColor
		{
			get { return mediaBlockCell.FirstOccupiedColor; }
			set { mediaBlockCell.FirstOccupiedColor = value; }
		}

		public Color SecondOccupiedColor
		{
			get { return mediaBlockCell.SecondOccupiedColor; }
			set { mediaBlockCell.SecondOccupiedColor = value; }
		}

		public Color ThirdOccupiedColor
		{
			get { return mediaBlockCell.ThirdOccupiedColor; }
			set { mediaBlockCell.ThirdOccupiedColor = value; }
		}

		public Color LastOccupiedColor
		{
			get { return mediaBlockCell.LastOccupiedColor; }
			set { mediaBlockCell.LastOccupiedColor = value; }
		}

		public Color GetVersionColor(int version)
		{
			return mediaBlockCell.GetVersionColor(version);
		}

		public void SetVersionColor(int version, Color value)
		{
			mediaBlockCell.SetVersionColor(version, value);
		}

		#endregion

		/// <summary>
		/// The grid's cells: header rows and label columns around the plan's shown blocks, with
		/// the summary columns on the right.
		/// </summary>
		internal sealed class PlanningGridCellSource : IMediaCellSource
		{
			private readonly PlanningGrid grid;

			public PlanningGridCellSource(PlanningGrid grid)
			{
				this.grid = grid;
			}

			public event EventHandler Changed;

			public event EventHandler<CellEventArgs> CellChanged;

			public PlanningGrid Grid => grid;

			public IMediaPlanSource MediaPlan => grid.mediaPlan;

			public int RowCount => HeaderRows + grid.rowMapping.Count;

			public int ColumnCount => LabelColumns + grid.columnMapping.Count + SummaryColumns;

			public int FixedTopRows => HeaderRows;

			public int FixedBottomRows => 0;

			public int FixedLeftColumns => LabelColumns;

			public int FixedRightColumns => SummaryColumns;

			public void RaiseChanged()
			{
				if (Changed != null)
					Changed(this, EventArgs.Empty);
			}

			public void RaiseCellChanged(int row, int column)
			{
				if (CellChanged != null)
					CellChanged(this, new CellEventArgs(row, column));
			}

			private bool IsBlockRow(int row) => row >= HeaderRows && MediaPlan != null;

			private bool IsBlockColumn(int column) => column >= LabelColumns && column < LabelColumns + grid.columnMapping.Count;

			private int PlanRow(int row) => grid.rowMapping[row - HeaderRows];

			private int PlanColumn(int column) => grid.columnMapping[column - LabelColumns];

			private int SummaryColumn(int column) => column - LabelColumns - grid.columnMapping.Count;

			public ICellClass GetCellClass(int row, int column)
			{
				if (IsBlockRow(row) && IsBlockColumn(column))
					return grid.mediaBlockCell;
				if (row < HeaderRows && row != 2 || column < LabelColumns)
					return grid.headerCell;
				return grid.labelCell;
			}

			public object GetCellData(int row, int column)
			{
				CellLocation active = grid.ActiveCell;
				if (row < HeaderRows)
				{
					if (IsBlockColumn(column) && MediaPlan != null)
					{
						int planColumn = PlanColumn(column);
						bool highlight = active != CellLocation.Empty && active.Column == column - LabelColumns;
						DateTime date = MediaPlan.GetColumnDate(planColumn);
						switch (row)
						{
							case 0:
								return new HeaderCellState(date.ToString("d", CultureInfo.CurrentCulture), highlight);
							case 1:
								return new HeaderCellState(date.ToString("ddd", CultureInfo.CurrentCulture), highlight);
							default:
								return MediaPlan.GetColumnSummary(planColumn);
						}
					}
					if (column >= LabelColumns + grid.columnMapping.Count)
					{
						int summaryColumn = SummaryColumn(column);
						switch (row)
						{
							case 0:
								return new HeaderCellState(summaryColumn == 0 ? Resources.Str_Count : Resources.Str_Cost);
							case 1:
								return new HeaderCellState(string.Empty);
							default:
								return MediaPlan != null ? MediaPlan.GetRightBottomText(summaryColumn) : string.Empty;
						}
					}
					return new HeaderCellState(string.Empty);
				}

				int planRow = PlanRow(row);
				if (column < LabelColumns)
				{
					MediaPlanRow planRowInfo = MediaPlan.Rows[planRow];
					bool highlight = active != CellLocation.Empty && active.Row == row - HeaderRows;
					string text = column == 0
						? string.Format("{0:hh\\:mm}-{1:hh\\:mm}", planRowInfo.From, planRowInfo.To)
						: planRowInfo.Type;
					return new HeaderCellState(text, highlight, planRowInfo.FailCell);
				}
				if (IsBlockColumn(column))
					return MediaPlan.GetMediaBlock(planRow, PlanColumn(column));
				MediaPlanRowSummary summary = MediaPlan.GetRowSummary(planRow);
				return (SummaryColumn(column) == 0 ? summary.Count : summary.Price) ?? string.Empty;
			}

			public bool IsDragSource(int row, int column)
			{
				return IsBlockRow(row) && IsBlockColumn(column) && MediaPlan.IsDragSource(PlanRow(row), PlanColumn(column));
			}

			public bool CanDrop(int fromRow, int fromColumn, int toRow, int toColumn)
			{
				return IsBlockRow(fromRow) && IsBlockColumn(fromColumn) && IsBlockRow(toRow) && IsBlockColumn(toColumn)
					&& MediaPlan.CanDrop(PlanRow(fromRow), PlanColumn(fromColumn), PlanRow(toRow), PlanColumn(toColumn));
			}

			public void DoDragDrop(int fromRow, int fromColumn, int toRow, int toColumn)
			{
				MediaPlan.DoDragAndDrop(PlanRow(fromRow), PlanColumn(fromColumn), PlanRow(toRow), PlanColumn(toColumn));
			}
		}
	}
}
