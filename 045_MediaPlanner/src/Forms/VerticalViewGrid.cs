/*
 * Shows one day column of a media grid view as a vertical list of ad blocks: each block gets a
 * header row, one row per shown spot and a totals row. ReInitialize counts the rows, builds the
 * columns and fills the cells. Toolbar, context menu and drag-and-drop actions each call into
 * MediaGridView and then rebuild through UpdateGrid. Each data row has two lookups: its row Tag
 * holds a BlockRow, and RowObjects at index row-1 holds either that BlockRow (header, footer) or
 * the spot reference. Column order, width and visibility live in verticalGridColumns, keyed by a
 * fixed id, and are saved to ExternalSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using MediaPlanner.ObjectModel;
using Utils;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;
using Cell=SourceGrid.Cells.Cell;
using ColumnHeader=SourceGrid.Cells.ColumnHeader;
using ContentAlignment=DevAge.Drawing.ContentAlignment;
using Grid=SourceGrid.Grid;
using Image=System.Drawing.Image;
using PropertyGrid=System.Windows.Forms.PropertyGrid;
using ListBox=System.Windows.Forms.ListBox;
using MediaPlanner.ObjectModel;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
	public class VerticalViewGrid : UserControl {
		#region Events
		/// <summary>
		/// Raised from CursorPositionChanged with the source row index of the selected block and
		/// the current day column.
		/// </summary>
		public event CursorPositionChangedEvent OnCursorPositionChangedEvent;
		/// <summary>
		/// Raised by the add button. The grid is rebuilt afterwards only when a handler is
		/// attached.
		/// </summary>
		public event EventHandler AddTrailer;

		/// <summary>
		/// True only while OnVerticalGridSelectionChanged is running. Handlers of
		/// OnCursorPositionChangedEvent can use it to tell a selection made in this grid from one
		/// pushed in from outside.
		/// </summary>
		public bool IsCursorPositionChanged() { return CursorPositionChangedProcess; }
		#endregion
		#region Private fields
			/// <summary>
			/// Number of data rows (headers, spots and totals), as computed by GetMaxRowsCount. The
			/// grid holds one more row for the column header row.
			/// </summary>
			private int RowsCount;
			/// <summary>
			/// Matches the 18 entries built in the constructor. Title and totals cells span
			/// ColumnsCount - 1 columns.
			/// </summary>
			private int ColumnsCount;
			private int CurrentDayColumnIndex;
			/// <summary>
			/// The view whose day column is shown. Almost every method reads it, so it must be set
			/// through UpdateGrid(MediaGridView) before the grid is built.
			/// </summary>
			private MediaGridView MediaGridView;
			/// <summary>
			/// Indexed by grid row minus one, because grid row 0 is the column header. LoadGrid
			/// fills it in row order, so its count always equals RowsCount after a build.
			/// </summary>
			private List<object> RowObjects = new List<object>();
			private MediaPlannerControl Component;
			/// <summary>
			/// Root of the settings keys, e.g. VerticalViewGridControl\Columns\3\Width.
			/// </summary>
			private string SettingsPath = "VerticalViewGridControl";
			/// <summary>
			/// Column model in display order. Grid column k shows the column at index k of this
			/// list.
			/// </summary>
			private List<VerticalGridColumn> verticalGridColumns;
			/// <summary>
			/// Cell under the pointer at the last mouse-down. OnVerticalGridScrollPositionChanged
			/// reads it.
			/// </summary>
			private Position currentPositionAfterMouseDown = Position.Empty;
			private bool CursorPositionChangedProcess = false;
			private bool IsReadOnlyState = false;
		#endregion
		#region Build-In
		/// <summary>
		/// Ids 0 to 17 are fixed. LoadGrid places spot data by id through
		/// GetGridColumnIndexPosById, so reordering the list moves data with its header. Block time
		/// and title cells are written to physical columns 0 and 1 directly.
		/// </summary>
		public VerticalViewGrid() {
			InitializeComponent();
			RowsCount = 1;
			ColumnsCount = 18;
			CurrentDayColumnIndex = 0;
			// Selection changes feed the button states and the cursor event back to the owner.
			VerticalGrid.Selection.SelectionChanged += new RangeRegionChangedEventHandler(OnVerticalGridSelectionChanged);
			verticalGridColumns = new List<VerticalGridColumn>();
			verticalGridColumns.Add(new VerticalGridColumn(0, Properties.Resources.Str_VG_BlockTime, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(1, Properties.Resources.Str_VG_Number, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(2, Properties.Resources.Str_VG_Description, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(3, Properties.Resources.Str_VG_Name, 150, true));
			verticalGridColumns.Add(new VerticalGridColumn(4, Properties.Resources.Str_VG_Duration, 40, true));
			verticalGridColumns.Add(new VerticalGridColumn(5, Properties.Resources.Str_VG_Type, 40, true));
			verticalGridColumns.Add(new VerticalGridColumn(6, Properties.Resources.Str_VG_Text, 60, true));
			verticalGridColumns.Add(new VerticalGridColumn(7, Properties.Resources.Str_VG_Mediaplan, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(8, Properties.Resources.Str_VG_Positioning, 60, true));
			verticalGridColumns.Add(new VerticalGridColumn(9, Properties.Resources.Str_VG_Status, 60, true));
			verticalGridColumns.Add(new VerticalGridColumn(10, Properties.Resources.Str_VG_Exit, 60, true));
			verticalGridColumns.Add(new VerticalGridColumn(11, Properties.Resources.Str_VG_ExitDate, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(12, Properties.Resources.Str_VG_Bonus, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(13, Properties.Resources.Str_VG_Line, 150, true));
			verticalGridColumns.Add(new VerticalGridColumn(14, Properties.Resources.Str_VG_Voice, 60, true));
			verticalGridColumns.Add(new VerticalGridColumn(15, Properties.Resources.Str_VG_PaymentWay, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(16, Properties.Resources.Str_VG_PaymentType, 100, true));
			verticalGridColumns.Add(new VerticalGridColumn(17, Properties.Resources.Str_VG_Conflicts, 100, true));
			// Drag handlers are attached here and removed again in Dispose. The click and
			// mouse-down handlers are attached in InitializeComponent.
			VerticalGrid.MouseMove += new MouseEventHandler(OnVerticalGridMouseMove);
			VerticalGrid.DragEnter += new DragEventHandler(OnVerticalGridDragEnter);
			VerticalGrid.DragDrop += new DragEventHandler(OnVerticalGridDragDrop);
			VerticalGrid.DragOver += new DragEventHandler(OnVerticalGridDragOver);
			VerticalGrid.DragLeave += new System.EventHandler(OnVerticalGridDragLeave);
		}

		/// <summary>
		/// When true, ChangeTooltipButtonState turns off add, remove, properties and status
		/// actions. Play and open-media-plan stay available.
		/// </summary>
		public bool ReadOnlyState {
			get { return IsReadOnlyState; }
			set { IsReadOnlyState = value; }
		}
		#endregion		
		#region Layout
		/// <summary>
		/// Maps a fixed column id to its current display index. The result is -1 if the id is not
		/// in the list.
		/// </summary>
		private int GetGridColumnIndexPosById(int id) {
			return verticalGridColumns.FindIndex(gridColumn => gridColumn.Id == id);
		}
		/// <summary>
		/// Applies the stored width and visibility to each column object. Each stored Index puts
		/// that column at that slot in a copy of the list. Columns with no stored index, or an
		/// index outside 0..Count-1, stay in their current slot. Any exception, for example from a
		/// value that cannot be converted, ends the loop and leaves the list order unchanged.
		/// Widths and visibility set before the exception stay in place.
		/// </summary>
		public void LoadLayout(ExternalSettings settingsNode) {
			if (settingsNode == null) { return; }
			try {
				List<VerticalGridColumn> newGridColumns = new List<VerticalGridColumn>(verticalGridColumns);
				foreach (VerticalGridColumn column in verticalGridColumns) {
					object widthValue = settingsNode.GetValue(string.Format("{0}\\Columns\\{1}\\Width", SettingsPath, column.Id.ToString()));
					if (widthValue != null) {
						column.Width = Convert.ToInt32(widthValue);
					}
					object visibleValue = settingsNode.GetValue(string.Format("{0}\\Columns\\{1}\\Visible", SettingsPath, column.Id.ToString()));
					if (visibleValue != null) {
						column.Visible = Convert.ToBoolean(visibleValue);
					}
					object valueIdx = settingsNode.GetValue(string.Format("{0}\\Columns\\{1}\\Index", SettingsPath, column.Id.ToString()));
					if (valueIdx != null) {
						int idx = Convert.ToInt32(valueIdx);
						if (idx >= 0 && idx < newGridColumns.Count) {
							newGridColumns[idx] = column;
						}
					}
				}
				verticalGridColumns = newGridColumns;
			} catch (Exception e) {
			}
		}

		/// <summary>
		/// Pulls the current widths from the grid before the null check, so the model is updated
		/// even when nothing is saved. Each column's list position is written as its Index, and
		/// Visible is written as 0 or 1.
		/// </summary>
		public void SaveLayout(ExternalSettings settingsNode) {
			UpdateGridLayout();
			if (settingsNode == null) { return; }
			for (int i = 0; i < verticalGridColumns.Count; i++) {
				VerticalGridColumn column = verticalGridColumns[i];
				settingsNode.SetValue(string.Format("{0}\\Columns\\{1}\\Index", SettingsPath, column.Id.ToString()), i);
				settingsNode.SetValue(string.Format("{0}\\Columns\\{1}\\Width", SettingsPath, column.Id.ToString()), column.Width);
				settingsNode.SetValue(string.Format("{0}\\Columns\\{1}\\Visible", SettingsPath, column.Id.ToString()), Convert.ToInt32(column.Visible));
			}
		}
		#endregion
		#region Methods
		
		/// <summary>
		/// Copies widths the user dragged in the grid back into the model. The header cell's
		/// Column.Tag holds the column id, so the match works whatever the display order.
		/// </summary>
		private void UpdateGridLayout() {
			for (int i = 0; i < VerticalGrid.ColumnsCount; i++) {
				if (VerticalGrid[0, i].Column != null) {
					object id = VerticalGrid[0, i].Column.Tag;
					if (id != null) {
						VerticalGridColumn column = verticalGridColumns.Find(delegate(VerticalGridColumn gridColumn) { return gridColumn.Id == (int)id; });
						if (column != null) {
							column.Width = VerticalGrid[0, i].Column.Width;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The order matters. RowsCount must be computed before CreateGrid sizes the grid, and
		/// RowObjects must be emptied because LoadGrid only inserts into it. The caption date comes
		/// from the block in source row 0 of the day, with a placeholder when there is none.
		/// </summary>
		private void ReInitialize(MediaGridView mediaGridView, int dayColumnIndex) {
			MediaGridView = mediaGridView;
			Component = (MediaPlannerControl)MediaGridView.MediaGrid.Component;
			CurrentDayColumnIndex = dayColumnIndex;
			RowsCount = GetMaxRowsCount();
			RowObjects.Clear();
			GridBlock cGridBlock = MediaGridView.GetBlock(CurrentDayColumnIndex, 0);
			headerText.Text = string.Format(Properties.Resources.Str_VG_AdvertScheduleOn, cGridBlock != null ? cGridBlock.Date.ToShortDateString() : "XX:XX:XXXX");
			CreateGrid();
			LoadGrid();
		}

		/// <summary>
		/// Scales a grid row to a proportional scrollbar value. Example: Maximum 1000, row 30 of
		/// 120 gives 1000*30/120 = 250. The result is capped at Maximum, and -1 keeps the current
		/// value.
		/// </summary>
		private int GetVerticalScrollValueByPosition(int row) {
			if (row == -1) {
				return VerticalGrid.VScrollBar.Value;
			}
			int value = (VerticalGrid.VScrollBar.Maximum * row) / VerticalGrid.RowsCount;
			return value < VerticalGrid.VScrollBar.Maximum ? value : VerticalGrid.VScrollBar.Maximum;
		}

		/// <summary>
		/// Selects the block whose source row is row in the given day column, rebuilding first when
		/// the day changes. With no spot, the block header row is selected. With a spot, rows are
		/// scanned forward from the header until one holds a reference whose phonogram, or one of
		/// its substitute spots, has the same hash code as the spot.
		/// </summary>
		public void SetCursorPosition(int row, int column, Phonogram spot) {
			if (CurrentDayColumnIndex != column) {
				ReInitialize(MediaGridView, column);
			}
			VerticalGrid.Selection.ResetSelection(false);
			int curRow = VerticalGrid.Selection.ActivePosition.Row;
			for (int i = 0; i < VerticalGrid.RowsCount; i++) {
				// RowObjects is offset by one, and grid row 0 is the column header with no entry.
				object rowObject = i > 0 ? RowObjects[i-1] : null;
				if (rowObject != null && rowObject is BlockRow) {
					BlockRow blockRow = (BlockRow)rowObject;
					// blockRow.row is the index of the row in MediaGridView, not the visible-row
					// counter.
					if (blockRow.type == BlockRowType.Header && blockRow.row == row) {
						// When the header row is already selected, selection is left as it is, but
						// the scroll still moves to that header.
						if (!VerticalGrid.Selection.IsSelectedRow(i)) {
							if (spot == null) {
								VerticalGrid.Selection.SelectRow(i, true);
								VerticalGrid.Selection.FocusRow(i);
								curRow = i;
								break;
							}
							while (i < VerticalGrid.RowsCount) {
								rowObject = i > 0 ? RowObjects[i-1] : null;
								if (rowObject != null && rowObject is ReferenceSet<Phonogram>.ReferenceItem) {
									ReferenceSet<Phonogram>.ReferenceItem refItem = (ReferenceSet<Phonogram>.ReferenceItem)rowObject;
									if (refItem.Value.GetHashCode() == spot.GetHashCode() ||
										refItem.Value.SubstSpots.Exists(replSpot => replSpot.Spot.GetHashCode() == spot.GetHashCode())) {
										VerticalGrid.Selection.SelectRow(i, true);
										VerticalGrid.Selection.FocusRow(i);
										break;
									}
								}
								i++;
							}
						}
						curRow = i;
						break;
					}
				}
			}
			// Scrolls so that the chosen row, or the active row when none matched, comes into
			// view.
			VerticalGrid.VScrollBar.Value = GetVerticalScrollValueByPosition(curRow);
		}
		
		/// <summary>
		/// Decides whether a spot is listed. It is listed when it belongs to the open media plan. A
		/// spot from another plan is listed when that plan's status is above MPStatusLocked and it
		/// either is a one-local plan on the same schedule or includes this schedule. The status
		/// tests compare enum values by order.
		/// </summary>
		private bool IsSpotShow(ReferenceSet<Phonogram>.ReferenceItem spotRef) {
			if (spotRef.Value.MediaPlan == this.MediaGridView.MediaPlan) {
				return true;
			}
			if (spotRef.Value.MediaPlan.Status <= MediaPlanStatus.MPStatusLocked && spotRef.Value.MediaPlan == this.MediaGridView.MediaPlan) {
				return true;
			}
			// For a one-local plan, only the schedule id is compared.
			if (spotRef.Value.MediaPlan.PlanType == MediaPlanType.OneLocal && spotRef.Value.MediaPlan.Status > MediaPlanStatus.MPStatusLocked && spotRef.Value.MediaPlan.Schedule.Id == this.MediaGridView.MediaPlan.Schedule.Id) {
				return true;
			}
			bool spotInSchedule = spotRef.Value.MediaPlan.ScheduleExists(this.MediaGridView.MediaPlan.Schedule.Id);
			if (spotRef.Value.MediaPlan.Status > MediaPlanStatus.MPStatusLocked && spotInSchedule) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Keeps references whose version is the current version of the open plan, plus all
		/// references with version 1 from any plan. In both cases the spot's plan must include the
		/// open schedule. &amp;&amp; binds tighter than ||, so the version test groups as (current
		/// version and open plan) or version 1.
		/// </summary>
		private List<ReferenceSet<Phonogram>.ReferenceItem> GetActualSpots(GridBlock block) {
			int scheduleId = this.MediaGridView.MediaPlan.Schedule.Id;
			List<ReferenceSet<Phonogram>.ReferenceItem> spotList =
				block.Phonograms.FindAll(x => (x.Version == this.MediaGridView.CurrentVersion && x.Value.MediaPlan.Id == this.MediaGridView.MediaPlan.Id ||
				                               x.Version == 1) && x.Value.MediaPlan.ScheduleExists(scheduleId));
			// Осущствляем сортировку мультилокальных мультимастер роликов
			spotList.Sort(delegate(ReferenceSet<Phonogram>.ReferenceItem itemLeft, ReferenceSet<Phonogram>.ReferenceItem itemRight) {
			              	// The order comes from SpotsSorter for the open schedule. LoadGrid
			              	// numbers spots in this order.
			              	return SpotsSorter.SortStaticCompare(this.MediaGridView.MediaPlan.Schedule, itemLeft, itemRight);
			              });
			return spotList;
		}
		
		/// <summary>
		/// Must apply the same filters as LoadGrid (row visible, block present, IsSpotShow) so that
		/// Redim matches the rows LoadGrid writes. Example: two visible blocks with 3 and 0 shown
		/// spots give (3+2)+(0+2) = 7 data rows, so the grid gets 8 rows.
		/// </summary>
		private int GetMaxRowsCount() {
			int i = 0;
			for (int j = 0; j != MediaGridView.Rows.Count; j++) {
				if (!MediaGridView.RowVisible(j)) {
					continue;
				}
				GridBlock cGridBlock = MediaGridView.GetBlock(CurrentDayColumnIndex, j);
				if (cGridBlock == null) {
					continue;
				}
				List<ReferenceSet<Phonogram>.ReferenceItem> spotRefList = GetActualSpots(cGridBlock);
				foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in spotRefList) {
					if (IsSpotShow(phRef)) {
						i++;
					}
				}
				// 1 - Заголовок, 1 - итоги
				i += 2;
			}
			return i;
		}

		/// <summary>
		/// Clears all data rows but keeps row 0 once it exists and matches the column order, so
		/// the column headers and the columns menu are rebuilt only when that order changes.
		/// </summary>
		private void CreateGrid() {
			UpdateGridLayout();
			// One extra row for the column header row 0. FixedColumns keeps the block-time column
			// in view while scrolling sideways.
			VerticalGrid.Redim(RowsCount + 1, ColumnsCount);
			VerticalGrid.FixedColumns = 1;
			VerticalGrid.FixedRows = 1;
			// The old header is kept only when row 0 exists and every header Tag still matches the
			// id at the same list position.
			bool keepHeader = VerticalGrid[0,0] != null && IsHeaderInColumnOrder();
			for (int i = 0; i < VerticalGrid.RowsCount; i++) {
				if (i == 0 && keepHeader) {
					continue;
				}
				for (int j = 0; j < VerticalGrid.ColumnsCount; j++) {
					VerticalGrid[i,j] = null;
				}
			}
			if (keepHeader) {
				return;
			}
			int k = 0;
			// The column menu is rebuilt from scratch: a sort item, a separator, then one
			// checkable item per column.
			columnsContextMenu.Items.Clear();
			ToolStripMenuItem sortItem = new ToolStripMenuItem(Properties.Resources.Str_VG_ColumnSort);
			sortItem.Click += OnColumnSortItemClick;
			columnsContextMenu.Items.Add(sortItem);
			columnsContextMenu.Items.Add(new ToolStripSeparator());
			// Columns are laid out in list order. Column.Tag stores the fixed id that
			// UpdateGridLayout and IsHeaderInColumnOrder read back.
			foreach(VerticalGridColumn column in verticalGridColumns) {
				VerticalGrid[0, k] = CreateColumnHeader(column.Name, ContentAlignment.MiddleCenter);
				VerticalGrid[0, k].Column.Width = column.Width;
				VerticalGrid[0, k].Column.Visible = column.Visible;
				VerticalGrid[0, k].Column.Tag = column.Id;
				ToolStripMenuItem tsmItem = new ToolStripMenuItem(column.Name);
				tsmItem.Checked = column.Visible;
				tsmItem.CheckOnClick = true;
				tsmItem.Click += OnColumnVisibleItemClick;
				// The menu item stores the grid column index, which OnColumnVisibleItemClick uses
				// to hide or show that column.
				tsmItem.Tag = k;
				columnsContextMenu.Items.Add(tsmItem);
				k++;
			}
		}

		/// <summary>
		/// Compares header Tags with list ids position by position, up to the shorter of the two
		/// lengths. A missing header cell counts as out of order.
		/// </summary>
		private bool IsHeaderInColumnOrder() {
			for (int k = 0; k < verticalGridColumns.Count && k < VerticalGrid.ColumnsCount; k++) {
				// object.Equals compares the boxed id values, not references.
				if (VerticalGrid[0, k] == null || !object.Equals(VerticalGrid[0, k].Column.Tag, verticalGridColumns[k].Id)) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Used for the column header row and also for block time, title and totals cells, so those
		/// rows look like headers. Automatic sort is off because row order comes from the block
		/// layout.
		/// </summary>
		private ColumnHeader CreateColumnHeader(string name, ContentAlignment align) {
			ColumnHeader Header = new ColumnHeader(name);
			Header.AutomaticSortEnabled = false;
			Header.ResizeEnabled = true;
			SourceGrid.Cells.Views.Cell view = new SourceGrid.Cells.Views.Cell();
			view.TextAlignment = align;
			view.BackColor = Color.FromKnownColor(KnownColor.Control);
			view.ForeColor = Color.Black;
			Header.View = view;
			return Header;
		}

		private Cell CreateCell(string text, ContentAlignment align) {
			Cell Header = new Cell(text);
			Header.View.TextAlignment = align;
			return Header;
		}
		
		/// <summary>
		/// A conflict matches when the key is its own key or in its group, and its type is the one
		/// asked for.
		/// </summary>
		private bool ConflictExists(List<ConflictBlock> conflicts, int conflictKey, Conflicts type) {
			return conflicts.Exists(delegate(ConflictBlock item) {
				return (item.Key == conflictKey || item.ContainsInGroup(conflictKey)) && item.ConflictType == type;
			});
		}

		/// <summary>
		/// Builds the conflicts cell. Each visible conflict type recorded for the spot adds its
		/// icon, in the order of the settings list. Icons are anchored 15 pixels apart from the
		/// left edge: 0, 15, 30 and so on.
		/// </summary>
		private Cell CreateCell(int spotHash, List<ConflictBlock> conflicts) {
			Cell Header = new Cell();
			MultiImages images = new MultiImages();
			images.TextAlignment = ContentAlignment.MiddleLeft;
			int i = 0;
			// Only types listed in VisibleConflicts are checked, so a conflict of another type
			// shows no icon.
			foreach (ConflictValue conflict in Component.Settings.VisibleConflicts) {
				if (!ConflictExists(conflicts, spotHash, conflict.Conflict)) {
					continue;
				}
				System.Drawing.Bitmap image = GridBlockConflictIcon.GetIcon(conflict.Conflict);
				images.SubImages.Add(new DevAge.Drawing.VisualElements.Image(image));
				images.SubImages[images.SubImages.Count-1].AnchorArea = new AnchorArea(i, float.NaN,
				                                                                       float.NaN,
				                                                                       float.NaN,
				                                                                       false, true);
				i += 15;
			}
			Header.View = images;
			return Header;
		}
		
		/// <summary>
		/// Icons exist for unbound and first, second, third and last position. ClockBound and other
		/// values return null, so the cell shows no image.
		/// </summary>
		private System.Drawing.Bitmap GetIconByPositionType(TrailerPlacementMethod placementMethod) {
			switch (placementMethod) {
				case TrailerPlacementMethod.Unbound:
					return MediaPlanner.Properties.Resources.C_0;
				case TrailerPlacementMethod.FirstInBlock:
					return MediaPlanner.Properties.Resources.C_1;
				case TrailerPlacementMethod.SecondInBlock:
					return MediaPlanner.Properties.Resources.C_2;
				case TrailerPlacementMethod.ThirdInBlock:
					return MediaPlanner.Properties.Resources.C_3;
				case TrailerPlacementMethod.LastInBlock:
					return MediaPlanner.Properties.Resources.C_4;
			}
			return null;
		}
		
		/// <summary>
		/// Only multi-local plans get an icon. A null plan or any other type returns null.
		/// </summary>
		private System.Drawing.Bitmap GetIconByMediaplanType(MediaPlan mediaPlan) {
			if (mediaPlan != null && mediaPlan.PlanType == MediaPlanType.MultiLocal) {
				return MediaPlanner.Properties.Resources.A;
			}
			return null;
		}

		/// <summary>
		/// Draws a 13x13 swatch: a one-pixel light grey border with the given colour inside. The
		/// payment column uses it.
		/// </summary>
		private System.Drawing.Bitmap GetIconByColor(System.Drawing.Color color) {
			System.Drawing.Bitmap image = new System.Drawing.Bitmap(13, 13);
			for (int i = 0; i < 13; i++) {
				for (int j = 0; j < 13; j++) {
					if (i == 0 || i == 12 || j == 0 || j == 12)
						image.SetPixel(i,j,System.Drawing.Color.FromArgb(192,192,192));
					else
						image.SetPixel(i,j,color);
				}
			}
			return image;
		}
		
		/// <summary>
		/// Writes each visible block as a header row, one row per shown spot and a totals row,
		/// starting at grid row 1. Each row's BlockRow goes into both the row Tag and RowObjects,
		/// except spot rows, whose RowObjects entry is the spot reference. The row count must match
		/// GetMaxRowsCount.
		/// </summary>
		private void LoadGrid() {
			Font boldFont = new Font(this.Font.FontFamily, 8, FontStyle.Bold);
			int curRow = 1;
			// Counts visible source rows, including rows whose block is null, because it is
			// incremented before the null check. It becomes BlockRow.mappingRow.
			int blockRow = -1;
			// Per-network static spot value from the settings. It is taken from each block's
			// available time in the totals below.
			int staticSpotsOffset = MediaPlanUtils.GetStaticBlockValue(MediaGridView.MediaPlan.Network.Id, new List<StaticBlock>(Component.Settings.StaticSpotsInBlock.ToArray()));
			for (int i = 0; i < MediaGridView.Rows.Count; i++) {
				// Если строка не отображается - пропускаем
				if (!MediaGridView.RowVisible(i)) {
					continue;
				}
				blockRow++;
				GridBlock gridBlock = MediaGridView.GetBlock(CurrentDayColumnIndex, i);
				if (gridBlock == null) {
					continue;
				}
				List<ReferenceSet<Phonogram>.ReferenceItem> spotRefList = GetActualSpots(gridBlock);
				// Новый блок
				VerticalGrid[curRow,0] = CreateColumnHeader(gridBlock.DateTime.ToShortTimeString(), ContentAlignment.MiddleCenter);
				VerticalGrid[curRow, 0].View.Font = boldFont;
				VerticalGrid.Rows[curRow].Tag = new BlockRow(i, blockRow, CurrentDayColumnIndex, BlockRowType.Header);
				RowObjects.Insert(curRow - 1, new BlockRow(i, blockRow, CurrentDayColumnIndex, BlockRowType.Header));
				List<Phonogram> spotList = new List<Phonogram>();
				foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in spotRefList) {
					if (IsSpotShow(phRef)) {
						spotList.Add(phRef.Value);
					}
				}
				#region Заголовок
				// Duration is in milliseconds. Integer division drops the remainder here, while
				// the totals round. Substring(3) cuts the hours from hh:mm:ss, leaving mm:ss.
				TimeSpan duration = new TimeSpan(0, 0, gridBlock.Duration / 1000);
				string str = string.Format(Properties.Resources.Str_VG_Title1, MediaPlannerUtils.GridBlockTypeToString(gridBlock.Type), duration.ToString().Substring(3));
				// Named blocks use the second title format, which includes the name.
				if (!string.IsNullOrEmpty(gridBlock.Name)) {
					str = string.Format(Properties.Resources.Str_VG_Title2, MediaPlannerUtils.GridBlockTypeToString(gridBlock.Type), gridBlock.Name, duration.ToString().Substring(3));
				}
				VerticalGrid[curRow, 1] = CreateColumnHeader(str, ContentAlignment.MiddleLeft);
				VerticalGrid[curRow, 1].View.Font = boldFont;
				VerticalGrid[curRow, 1].ColumnSpan = ColumnsCount - 1;
				curRow++;
				#endregion
				// Сделать смержено ячеек с разницей втыков между продолжительностью блока
				VerticalGrid[curRow, 0] = CreateCell(string.Empty, ContentAlignment.MiddleCenter);
				VerticalGrid[curRow, 0].RowSpan = spotList.Count + 1;
				// Conflicts for this block are read once and shared by all its spot rows.
				List<ConflictBlock> conflicts = MediaGridView.GetConflicts(i, CurrentDayColumnIndex);

				#region Заполнение
				int spotNumber = 1;
				foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in spotRefList) {
					if (IsSpotShow(phRef)) {
						PhonogramRelease ph = MediaGridView.ConvertPhRefToPhRelease(phRef);
						// spotNumber counts only shown spots, starting at 1 in each block.
						VerticalGrid[curRow, GetGridColumnIndexPosById(1)] = CreateCell((spotNumber++).ToString(), ContentAlignment.MiddleCenter);
						// Plan identifiers are shown only for spots of the open plan.
						VerticalGrid[curRow, GetGridColumnIndexPosById(2)] = CreateCell(ph.MediaPlan.Id == MediaGridView.MediaPlan.Id ? ph.PlanIdentifier : string.Empty, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(3)] = CreateCell(ph.Text, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(4)] = CreateCell(ph.Duration.ToString(), ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(5)] = CreateCell(ph.Type.ToString(), ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(6)] = CreateCell(ph.Text, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(7)] = CreateCell(ph.MediaPlanName, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(8)] = CreateCell(string.Empty, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(8)].Image = GetIconByPositionType(ph.PlacementMethod);
						VerticalGrid[curRow, GetGridColumnIndexPosById(9)] = CreateCell(ph.MediaPlanStatus, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(10)] = CreateCell(ph.ReleasedText, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(11)] = CreateCell(ph.ReleasedDate.ToString(), ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(12)] = CreateCell(ph.BonusText, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(13)] = CreateCell(ph.Activity, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(14)] = CreateCell(ph.Vocal, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(15)] = CreateCell(string.Empty, ContentAlignment.MiddleCenter);
						// The payment colour comes from the spot's plan. Plans with no payment get
						// no swatch.
						VerticalGrid[curRow, GetGridColumnIndexPosById(15)].Image = ph.Phonogram.MediaPlan.Payment != null ? GetIconByColor(ph.Phonogram.MediaPlan.Payment.Color) : null;
						VerticalGrid[curRow, GetGridColumnIndexPosById(16)] = CreateCell(string.Empty, ContentAlignment.MiddleCenter);
						VerticalGrid[curRow, GetGridColumnIndexPosById(16)].Image = GetIconByMediaplanType(ph.Phonogram.MediaPlan);
						// The phonogram's hash code is the key looked up in the conflict blocks.
						VerticalGrid[curRow, GetGridColumnIndexPosById(17)] = CreateCell(ph.Phonogram.GetHashCode(), conflicts);
						// Spot rows get a Middle BlockRow in the Tag. The spot reference goes to
						// RowObjects, so a row can be resolved either to its block or to its spot.
						VerticalGrid.Rows[curRow].Tag = new BlockRow(i, blockRow, CurrentDayColumnIndex, BlockRowType.Middle);
						RowObjects.Insert(curRow - 1, phRef);
						curRow++;
					}
				}
				#endregion
				#region Итоги
				// Totals. Free time = available time (Duration, minus RunTime when the static-spot
				// check is on, minus the static offset) minus the shown spots' duration. Example:
				// Duration 180000, check off, offset 0, spots 150000 gives free 30000 and shown
				// 150000 ms, i.e. "02:30" and "00:30". Spots of 200000 give free -20000, shown as
				// "-00:20".
				int blockDur = MediaGridView.GetPhonogramsDuration(spotList, false);
				int nRealBlockDur = Component.Settings.UseStaticSpotsInBlockCheck ? gridBlock.Duration - gridBlock.RunTime : gridBlock.Duration;
				nRealBlockDur -= staticSpotsOffset; // вычитаем статику
				int tmpValueRes = nRealBlockDur - blockDur;
				// Equals the spots' duration plus whatever the static offset and RunTime took
				// away.
				int nBlockDur = gridBlock.Duration - tmpValueRes;
				bool isNegative = tmpValueRes < 0;
				if (isNegative) {
					tmpValueRes = tmpValueRes * -1;
				}
				TimeSpan rowDur = new TimeSpan(0, 0, (int)Math.Round(nBlockDur / 1000.0));
				TimeSpan rowDur1 = new TimeSpan(0, 0, (int)Math.Round(tmpValueRes / 1000.0));
				str = string.Format("{0}", rowDur1.ToString().Substring(3));
				if (isNegative) {
					str = string.Format("-{0}", str);
				}
				str = string.Format(Properties.Resources.Str_VG_Title3, rowDur.ToString().Substring(3), str);
				VerticalGrid[curRow, 1] = CreateColumnHeader(str, ContentAlignment.MiddleLeft);
				VerticalGrid[curRow, 1].ColumnSpan = ColumnsCount - 1;
				VerticalGrid.Rows[curRow].Tag = new BlockRow(i, blockRow, CurrentDayColumnIndex, BlockRowType.Footer);
				RowObjects.Insert(curRow - 1, new BlockRow(i, blockRow, CurrentDayColumnIndex,
				                                           BlockRowType.Footer));
				curRow++;
				#endregion
			}
			VerticalGrid.Invalidate();
		}

		/// <summary>
		/// Focuses the clicked cell. A right click on a spot row opens the grid menu, and a right
		/// click on any other row opens the column menu. A click outside all cells opens the column
		/// menu whatever the button.
		/// </summary>
		private void OnGridMouseClick(object sender, MouseEventArgs e) {
			Point pt = new Point(e.X, e.Y);
			Position pos = VerticalGrid.PositionAtPoint(pt);
			if (pos != Position.Empty) {
				VerticalGrid.Selection.Focus(pos, true);
				#region Context Menu
				bool state = ChangeTooltipButtonState(pos);
				if (e.Button == MouseButtons.Right & state) {
					gridContextMenu.Show(VerticalGrid, pt);
				} else if (e.Button == MouseButtons.Right && !state) {
					columnsContextMenu.Show(VerticalGrid, pt);
				}
				#endregion
			} else {
				columnsContextMenu.Show(VerticalGrid, pt);
			}
		}

		/// <summary>
		/// Enables the toolbar for the row at currentPos and reports whether it is a spot row.
		/// Play, add and open need any spot. Remove, properties and status also need the spot to
		/// belong to the open plan.
		/// </summary>
		private bool ChangeTooltipButtonState(Position currentPos) {
			if (currentPos == Position.Empty) { return false; }
			if (currentPos.Row == 0) { return false; }
			// Row 0 was rejected above, so row - 1 is a valid index into RowObjects.
			object rowObject = RowObjects[currentPos.Row - 1];
			bool state = rowObject != null && rowObject is ReferenceSet<Phonogram>.ReferenceItem;
			addBtn.Enabled = playBtn.Enabled = openMediaplan.Enabled = state;
			removeBtn.Enabled = propertiesBtn.Enabled = SpotStatus.Enabled = state && ((ReferenceSet<Phonogram>.ReferenceItem)rowObject).Value.MediaPlan == this.MediaGridView.MediaPlan;
			if (this.ReadOnlyState) {
				addBtn.Enabled = removeBtn.Enabled = propertiesBtn.Enabled = SpotStatus.Enabled = false;
			}
			return state;
		}
		
		/// <summary>
		/// Sets the flag around the work so that IsCursorPositionChanged is true while
		/// OnCursorPositionChangedEvent is raised.
		/// </summary>
		private void OnVerticalGridSelectionChanged(object sender, RangeRegionChangedEventArgs e) {
			CursorPositionChangedProcess = true;
			ChangeTooltipButtonState(VerticalGrid.Selection.ActivePosition);
			CursorPositionChanged(VerticalGrid.Selection.ActivePosition);
			CursorPositionChangedProcess = false;
		}

		/// <summary>
		/// Sends the source row of the selected block to the owner. The row Tag is tried first,
		/// because it holds a BlockRow for spot rows as well. RowObjects is the fallback.
		/// </summary>
		private void CursorPositionChanged(Position currentPos) {
			if (currentPos == Position.Empty) { return; }
			if (currentPos.Row == 0) { return; }
			object rowObject = VerticalGrid.Rows[currentPos.Row].Tag;
			if (rowObject == null) {
				rowObject = RowObjects[currentPos.Row - 1];
			}
			if (rowObject == null) { return; }
			if (!(rowObject is BlockRow)) { return; }
			BlockRow blockRow = (BlockRow)rowObject;
			if(OnCursorPositionChangedEvent != null)
				OnCursorPositionChangedEvent(blockRow.row, this.CurrentDayColumnIndex);			
		}
		
		private void OnVerticalGridMouseDown(object sender, MouseEventArgs e) {
			Point pt = new Point(e.X, e.Y);
			currentPositionAfterMouseDown = VerticalGrid.PositionAtPoint(pt);
		}

		/// <summary>
		/// After a press on the column header row or outside all cells (row below 1), scrolling
		/// turns mouse auto-scroll off.
		/// </summary>
		private void OnVerticalGridScrollPositionChanged(object sender, ScrollPositionChangedEventArgs e) {
			if (currentPositionAfterMouseDown.Row < 1) {
				AutoScrollEnable(VerticalGrid, false);
			}
		}

		/// <summary>
		/// Rebuilds the whole grid from the view, then restores the scroll offset and selects the
		/// same row index as before. After a rebuild that index may hold another spot or block.
		/// </summary>
		private void UpdateGrid() {
			Position curFocusedPos = VerticalGrid.Selection.ActivePosition;
			int vValue = VerticalGrid.VerticalScroll.Value;
			ReInitialize(MediaGridView, CurrentDayColumnIndex);
			VerticalGrid.VerticalScroll.Value = vValue;
			if (curFocusedPos != Position.Empty) {
				VerticalGrid.Selection.SelectRow(curFocusedPos.Row, true);
			}
		}

		/// <summary>
		/// A null view is ignored. Otherwise the view and its component are replaced and the grid
		/// is rebuilt.
		/// </summary>
		public void UpdateGrid(MediaGridView mediaGridView) {
			if (mediaGridView == null) { return; }
			this.MediaGridView = mediaGridView;
			this.Component = (MediaPlannerControl)this.MediaGridView.MediaGrid.Component;
			UpdateGrid();
		}

		/// <summary>
		/// Only drops the view reference. The rows stay until the next build.
		/// </summary>
		public void ClearMediaGrid() {
			this.MediaGridView = null;
		}
		#endregion
		#region Context menu
		private ReferenceSet<Phonogram>.ReferenceItem GetActiveCellSpotRef() {
			return GetSelectedCellSpotRef(VerticalGrid.Selection.ActivePosition);
		}
		
		/// <summary>
		/// Resolves a grid position to the spot shown on that row, or null for row 0, header and
		/// totals rows.
		/// </summary>
		private ReferenceSet<Phonogram>.ReferenceItem GetSelectedCellSpotRef(Position position) {
			if (position == Position.Empty) { return null; }
			if (position.Row == 0) { return null; }
			object rowObject = RowObjects[position.Row - 1];
			if (rowObject == null) { return null; }
			if (!(rowObject is ReferenceSet<Phonogram>.ReferenceItem)) { return null; }
			return (ReferenceSet<Phonogram>.ReferenceItem)rowObject;
		}
		
		/// <summary>
		/// Scans downward from startPosition for the row holding a reference with the same Id. It
		/// keeps the start column and returns Position.Empty when there is no match.
		/// </summary>
		private Position GetPositionBySpotRef(Position startPosition, ReferenceSet<Phonogram>.ReferenceItem spotRef) {
			if (startPosition == Position.Empty || spotRef == null) { return Position.Empty; }
			for (int i = startPosition.Row; i < VerticalGrid.Rows.Count; i++) {
				Position position = new Position(i, startPosition.Column);
				ReferenceSet<Phonogram>.ReferenceItem itm = GetSelectedCellSpotRef(position);
				if (itm != null && itm.Id == spotRef.Id) {
					return position;
				}
			}
			return Position.Empty;
		}
		
		private BlockRow GetActiveCellBlockRow() {
			return GetSelectedCellBlockRow(VerticalGrid.Selection.ActivePosition);
		}
		
		/// <summary>
		/// Resolves a position to the BlockRow of its block. This works for spot rows too, through
		/// the row Tag.
		/// </summary>
		private BlockRow GetSelectedCellBlockRow(Position position) {
			if (position == Position.Empty) { return null; }
			int row = position.Row;
			object rowObject = VerticalGrid.Rows[row].Tag;
			if (rowObject == null) {
				rowObject = RowObjects[row - 1];
			}
			if (rowObject == null) { return null; }
			if (!(rowObject is BlockRow)) { return null; }
			return (BlockRow)rowObject;
		}
		
		/// <summary>
		/// Walks upward from startPosition to the nearest block header row.
		/// </summary>
		private Position GetHeaderBlockPosition(Position startPosition) {
			if (startPosition == Position.Empty) { return Position.Empty; }
			for (int i = startPosition.Row; i >= 0; i--) {
				object rowObject = VerticalGrid.Rows[i].Tag;
				if (rowObject == null) {
					rowObject = RowObjects[i - 1];
				}
				if (rowObject == null || !(rowObject is BlockRow)) { continue; }
				BlockRow blockRow = (BlockRow)rowObject;
				if (blockRow.type == BlockRowType.Header) {
					return new Position(i, startPosition.Column);
				}
			}
			return Position.Empty;
		}

		private void openMediaplan_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			Component.OpenMediaPlan(spotRef.Value.MediaPlan);
		}
		
		private void playBtn_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			// Every external phonogram of the spot is sent to the player. The loop stops at the
			// first file that does not exist, after a warning, and the earlier ones have already
			// been sent.
			IEnumerable<ExternalPhonogram> phonograms = spotRef.Value.GetExternalPhomograms();
			foreach (var spot in phonograms) {
				ExternalPhonogram phonogram = (ExternalPhonogram)spot;
				if (phonogram == null) { continue; }
				string file = phonogram.FileName != null ? phonogram.FileName.Trim() : string.Empty;
				if (!File.Exists(file)) {
					MessageBox.Show(Properties.Resources.Str_SpotNotExist, Properties.Resources.Str_Warning,
					                MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
				// The control's window handle is passed as an int, together with the phonogram id.
				Component.CallbackTable.PlayTrailer(this.Handle.ToInt32(), phonogram.Id);
			}
		}

		private void addBtn_Click(object sender, EventArgs e) {
			if (AddTrailer != null) {
				AddTrailer(this, EventArgs.Empty);
				UpdateGrid();
			}
		}
		
		private void propertiesBtn_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			// The dialog edits the spot's local copy for the open schedule. Only a confirmed
			// dialog saves the attributes and refreshes both the main grid and this one.
			Phonogram spot = spotRef.Value.GetLocalSpot(MediaGridView.MediaPlan.Schedule);
			if (!PhonogramInput.Edit(this.Component, spot, this.ParentForm)) { return; }
			Component.DataAccessor.UpdatePhonogramAtrributes(spot);
			MediaGridView.UpdateGrid();
			UpdateGrid();
		}

		/// <summary>
		/// Needs both the spot and its block. A false result from RemoveTrailer leaves the grid as
		/// it is.
		/// </summary>
		private void removeBtn_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			BlockRow blockRow = GetActiveCellBlockRow();
			if (blockRow == null) { return; }
			if (!MediaGridView.RemoveTrailer(blockRow.row, blockRow.column, spotRef.Value, spotRef.Version, true)) { return; }
			UpdateGrid();
		}

		/// <summary>
		/// Both arguments are needed. Otherwise nothing changes and no rebuild happens.
		/// </summary>
		private void SetPhonogramReleased(BlockRow blockRow, ReferenceSet<Phonogram>.ReferenceItem spotRef, bool value) {
			if (blockRow == null) { return; }
			if (spotRef == null) { return; }
			MediaGridView.SetSpotReleased(blockRow.row, blockRow.column, spotRef, value);
			UpdateGrid();
		}
		
		private void setNotReleasedBtn_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			BlockRow blockRow = GetActiveCellBlockRow();
			SetPhonogramReleased(blockRow, spotRef, false);
		}

		private void setReleasedBtn_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			BlockRow blockRow = GetActiveCellBlockRow();
			SetPhonogramReleased(blockRow, spotRef, true);
		}
		
		private void setAsBonused_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			BlockRow blockRow = GetActiveCellBlockRow();
			if (blockRow == null) { return; }
			MediaGridView.SetSpotBonusState(blockRow.row, blockRow.column, spotRef, true);
			UpdateGrid();
		}

		private void setAsNotBonused_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			BlockRow blockRow = GetActiveCellBlockRow();
			if (blockRow == null) { return; }
			MediaGridView.SetSpotBonusState(blockRow.row, blockRow.column, spotRef, false);
			UpdateGrid();
		}
		
		/// <summary>
		/// Maps a menu item's Name to a placement. FreeMoveSpot and any unknown name give
		/// ClockBound.
		/// </summary>
		private TrailerPlacementMethod GetPlacement(string objectName) {
			switch(objectName) {
				case "ToFirstPosition":   { return TrailerPlacementMethod.FirstInBlock; }
				case "ToSecondPosition":  { return TrailerPlacementMethod.SecondInBlock; }
				case "ToThirdPosition":   { return TrailerPlacementMethod.ThirdInBlock; }
				case "ToLastPosition":    { return TrailerPlacementMethod.LastInBlock; }
				case "DoNotBound":        { return TrailerPlacementMethod.Unbound; }
				case "FreeMoveSpot":      { return TrailerPlacementMethod.ClockBound; }
				default:                  { return TrailerPlacementMethod.ClockBound; }
			}
		}
		
		/// <summary>
		/// The block header's row is taken before the rebuild, since the new placement can move the
		/// spot inside its block. After UpdateGrid the spot is searched for by Id from that row
		/// downward and selected again. The search relies on the header staying at the same row
		/// index.
		/// </summary>
		private void BoundToPosition_Click(object sender, EventArgs e) {
			var spotRef = GetActiveCellSpotRef();
			if (spotRef == null) { return; }
			BlockRow blockRow = GetActiveCellBlockRow();
			if (blockRow == null) { return; }
			ToolStripMenuItem toolItem = (ToolStripMenuItem)sender;
			TrailerPlacementMethod placement = GetPlacement(toolItem.Name);
			Position pos = GetHeaderBlockPosition(VerticalGrid.Selection.ActivePosition);
			MediaGridView.SetSpotPlacement(blockRow.row, blockRow.column, spotRef, placement);
			UpdateGrid();
			pos = GetPositionBySpotRef(pos, spotRef);
			if (pos != Position.Empty) {
				VerticalGrid.Selection.ResetSelection(false);
				VerticalGrid.Selection.SelectRow(pos.Row, true);
			}
		}
		#endregion
		#region Drag&Drop
		
		/// <summary>
		/// Reaches SourceGrid's MouseSelection controller to start or stop its auto-scroll. Nothing
		/// happens when the grid or controller is missing.
		/// </summary>
		internal static void AutoScrollEnable(Grid grid, bool enable) {
			if (grid == null) { return; }
			if (grid.Controller == null) { return; }
			MouseSelection ms = (MouseSelection)grid.Controller.FindController(typeof(MouseSelection));
			if (ms == null) { return; }
			if (enable) {
				ms.StartAutoScroll(grid);
			} else {
				ms.StopAutoScroll();
			}
		}

		/// <summary>
		/// A drag starts when the left button is held while the pointer is still over the active
		/// cell, and only on spot rows. Multi-selection is turned off for the drag, and
		/// OnVerticalGridDragLeave turns it back on. WinForms DoDragDrop does not return until the
		/// drag ends.
		/// </summary>
		private void OnVerticalGridMouseMove(object sender, MouseEventArgs e) {
			Position pos = VerticalGrid.PositionAtPoint(e.Location);
			if(e.Button == MouseButtons.Left && VerticalGrid.Selection.ActivePosition == pos) {
				ReferenceSet<Phonogram>.ReferenceItem spotRef = GetActiveCellSpotRef();
				if (spotRef == null) {
					AutoScrollEnable(VerticalGrid, false);
					return;
				}
				VerticalGrid.AllowDrop = true;
				VerticalGrid.Selection.EnableMultiSelection = false;
				VerticalGrid.DoDragDrop(new DragDropData(spotRef, VerticalGrid.Selection.ActivePosition), DragDropEffects.Move);
			} else {
				AutoScrollEnable(VerticalGrid, false);
			}
		}

		private void OnVerticalGridDragEnter(object sender, DragEventArgs e) {
			e.Effect = e.AllowedEffect;
		}

		/// <summary>
		/// Accepts a move only when all of the following hold: the target is a cell other than the
		/// source; the dragged spot belongs to the open plan; the target row maps to an existing
		/// block; that block does not already hold the spot; and, when the source block has any
		/// clock-bound spot, the blocks share the same hour.
		/// </summary>
		private void OnVerticalGridDragOver(object sender, DragEventArgs e) {
			Position pos = VerticalGrid.PositionAtPoint(VerticalGrid.PointToClient(new Point(e.X, e.Y)));
			if (pos == Position.Empty) {
				e.Effect = DragDropEffects.None;
				return;
			}
			try {
				Cell cellInfo = (Cell)VerticalGrid[pos];
				if (cellInfo == null) {
					e.Effect = DragDropEffects.None;
					return;
				}
				DragDropData dragData = (DragDropData)e.Data.GetData(typeof(DragDropData));
				if (dragData == null) {
					e.Effect = DragDropEffects.None;
					return;
				}
				// Dropping on the source cell is refused.
				if (dragData.Position != Position.Empty && dragData.Position == pos) {
					e.Effect = DragDropEffects.None;
					return;
				}
				ReferenceSet<Phonogram>.ReferenceItem spot = (ReferenceSet<Phonogram>.ReferenceItem)dragData.Data;
				if (spot.Value.MediaPlan != MediaGridView.MediaPlan) {
					e.Effect = DragDropEffects.None;
					return;
				}
				BlockRow curBlockRow = GetSelectedCellBlockRow(pos);
				if (curBlockRow == null) {
					e.Effect = DragDropEffects.None;
					return;
				}
				GridBlock curBlock = MediaGridView.GetBlock(curBlockRow.column, curBlockRow.row);
				if (curBlock == null) {
					e.Effect = DragDropEffects.None;
					return;
				}
				// Also stops a drop back into the source block, since that block holds the spot.
				if (curBlock.Phonograms.Contains(spot)) {
					// Запрет Drag&Drop в обоих направлениях
					e.Effect = DragDropEffects.None;
					return;
				}
				BlockRow dragBlockRow = GetSelectedCellBlockRow(dragData.Position);
				if (dragBlockRow != null) {
					GridBlock dragBlock = MediaGridView.GetBlock(dragBlockRow.column, dragBlockRow.row);
					if (dragBlock != null) {
						if (dragBlock.Phonograms.Any(x => x.PublicParams.Placement == TrailerPlacementMethod.ClockBound) && dragBlock.Hour != curBlock.Hour) {
							e.Effect = DragDropEffects.None;
							return;
						}
					}
				}
				e.Effect = DragDropEffects.Move;
			} catch(Exception error) {
			}
		}

		/// <summary>
		/// Moves the spot. It is removed from the source block, then inserted at the index of the
		/// spot under the pointer in the target block's full list. Index 0 is used on a header or
		/// totals row, or when that spot is not found. MediaGridView.CanMove is asked first. A
		/// false result from any call leaves the grid as it is.
		/// </summary>
		private void OnVerticalGridDragDrop(object sender, DragEventArgs e) {
			try {
				Position pos = VerticalGrid.PositionAtPoint(VerticalGrid.PointToClient(new Point(e.X, e.Y)));
				if (pos == Position.Empty) { return; }
				Cell cellInfo = (Cell)VerticalGrid[pos];
				if (cellInfo == null) { return; }
				DragDropData dragData = (DragDropData)e.Data.GetData(typeof(DragDropData));
				if (dragData == null) { return; }
				ReferenceSet<Phonogram>.ReferenceItem draggedSpot = (ReferenceSet<Phonogram>.ReferenceItem)dragData.Data;
				if (draggedSpot == null) { return; }
				if (dragData.Position != Position.Empty && dragData.Position == pos) { return; }
				if (dragData.Position != Position.Empty) {
					BlockRow dragBlockRow = GetSelectedCellBlockRow((Position)dragData.Position);
					if (dragBlockRow == null) { return; }
					BlockRow curBlockRow = GetSelectedCellBlockRow(pos);
					if (curBlockRow == null) { return; }
					GridBlock dragBlock = MediaGridView.GetBlock(dragBlockRow.column, dragBlockRow.row);
					if (dragBlock == null) { return; }
					GridBlock curBlock = MediaGridView.GetBlock(curBlockRow.column, curBlockRow.row);
					if (curBlock == null) { return; }
					if (!MediaGridView.CanMove(dragBlock, curBlock, draggedSpot)) { return; }
					if (!MediaGridView.RemoveTrailer(dragBlockRow.row, dragBlockRow.column, draggedSpot.Value, draggedSpot.Version, true)) { return; }
					ReferenceSet<Phonogram>.ReferenceItem currSpot = GetSelectedCellSpotRef(pos);
					int curIdx = (currSpot != null ? curBlock.Phonograms.IndexOf(currSpot) : 0);
					if (!MediaGridView.AddSpotToIndex(curBlockRow.row, curBlockRow.column, draggedSpot, (curIdx < 0) ? 0 : curIdx)) { return; }
					UpdateGrid();
				}
			} catch (Exception err) {
				System.Diagnostics.Debug.WriteLine(err.Message);
			} finally {
				e.Effect = DragDropEffects.None;
				OnVerticalGridDragLeave(sender, e);
				AutoScrollEnable(VerticalGrid, false);
			}
		}

		private void OnVerticalGridDragLeave(object sender, EventArgs e) {
			VerticalGrid.Selection.EnableMultiSelection = true;
			VerticalGrid.Selection.ResetSelection(false);
		}
		#endregion
		#region ColumnsContextMenu
		/// <summary>
		/// The item's Tag gives the grid column to hide or show. The model column is found by
		/// display name, so two columns with the same name would both match the first.
		/// </summary>
		private void OnColumnVisibleItemClick(object sender, EventArgs e) {
			ToolStripMenuItem item = (ToolStripMenuItem)sender;
			int columnIndex = (int)item.Tag;
			VerticalGrid[0, columnIndex].Column.Visible = item.Checked;
			VerticalGridColumn column = verticalGridColumns.Find(delegate(VerticalGridColumn gridColumn) { return gridColumn.Name == item.Text; });
			if (column != null) {
				column.Visible = item.Checked;
			}
		}
		
		/// <summary>
		/// Column id 0 (block time) is left out of the sort dialog and always stays first. The
		/// sorted names are mapped back to columns by name. The new order is saved, and the rebuild
		/// redraws the header, because IsHeaderInColumnOrder now fails.
		/// </summary>
		private void OnColumnSortItemClick(object sender, EventArgs e) {
			List<string> itemNameList = new List<string>();
			foreach (VerticalGridColumn column in verticalGridColumns) {
				if (column.Id == 0) { continue; }
				itemNameList.Add(column.Name);
			}
			ItemSorterForm form = new ItemSorterForm(itemNameList);
			if (DialogResult.OK != form.ShowDialog()) { return; }
			itemNameList = form.GetSortedItems();
			List<VerticalGridColumn> sortedColumns = new List<VerticalGridColumn>();
			sortedColumns.Add(verticalGridColumns[0]);
			foreach (string item in itemNameList) {
				VerticalGridColumn column = verticalGridColumns.Find(delegate(VerticalGridColumn gridColumn) { return gridColumn.Name == item; });
				if (column != null) {
					sortedColumns.Add(column);
				}
			}
			verticalGridColumns = sortedColumns;
			SaveLayout(Component.SettingsNode);
			UpdateGrid();
		}
		#endregion

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;
		private Grid VerticalGrid;
		private System.Windows.Forms.ToolStripLabel headerText;
		private System.Windows.Forms.ToolStripButton removeBtn;
		private System.Windows.Forms.ToolStripButton propertiesBtn;
		private System.Windows.Forms.ToolStripButton addBtn;
		private System.Windows.Forms.ToolStripButton playBtn;
		private System.Windows.Forms.ToolStripButton openMediaplan;
		private System.Windows.Forms.ToolStripDropDownButton SpotStatus;
		private System.Windows.Forms.ToolStripMenuItem setReleasedBtn;
		private System.Windows.Forms.ToolStripMenuItem setNotReleasedBtn;
		private System.Windows.Forms.ToolStripMenuItem setAsBonused;
		private System.Windows.Forms.ToolStripMenuItem setAsNotBonused;
		private System.Windows.Forms.ToolStripMenuItem attachToPosition;
		private System.Windows.Forms.ToolStripMenuItem ToFirstPosition;
		private System.Windows.Forms.ToolStripMenuItem ToSecondPosition;
		private System.Windows.Forms.ToolStripMenuItem ToThirdPosition;
		private System.Windows.Forms.ToolStripMenuItem ToLastPosition;
		private System.Windows.Forms.ToolStripMenuItem DoNotBound;
		private System.Windows.Forms.ToolStripMenuItem FreeMoveSpot;
		private GridContextMenu gridContextMenu;
		private System.Windows.Forms.ContextMenuStrip columnsContextMenu;

		/// <summary>
		/// Removes the drag and mouse-move handlers added in the constructor before the grid is
		/// disposed.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				VerticalGrid.MouseMove -= new MouseEventHandler(OnVerticalGridMouseMove);
				VerticalGrid.DragEnter -= new DragEventHandler(OnVerticalGridDragEnter);
				VerticalGrid.DragDrop -= new DragEventHandler(OnVerticalGridDragDrop);
				VerticalGrid.DragOver -= new DragEventHandler(OnVerticalGridDragOver);
				VerticalGrid.DragLeave -= new System.EventHandler(OnVerticalGridDragLeave);
				VerticalGrid.Dispose();
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the toolbar and its SpotStatus dropdown. All placement items share
		/// BoundToPosition_Click, which tells them apart by Name, so those Names must match the
		/// cases in GetPlacement. The grid context menu reuses the same toolbar.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ToolStrip gridToolStrip;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VerticalViewGrid));
			this.headerText = new System.Windows.Forms.ToolStripLabel();
			this.removeBtn = new System.Windows.Forms.ToolStripButton();
			this.propertiesBtn = new System.Windows.Forms.ToolStripButton();
			this.addBtn = new System.Windows.Forms.ToolStripButton();
			this.playBtn = new System.Windows.Forms.ToolStripButton();
			this.openMediaplan = new System.Windows.Forms.ToolStripButton();
			this.SpotStatus = new System.Windows.Forms.ToolStripDropDownButton();
			this.setReleasedBtn = new System.Windows.Forms.ToolStripMenuItem();
			this.setNotReleasedBtn = new System.Windows.Forms.ToolStripMenuItem();
			this.setAsBonused = new System.Windows.Forms.ToolStripMenuItem();
			this.setAsNotBonused = new System.Windows.Forms.ToolStripMenuItem();
			this.attachToPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.ToFirstPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.ToSecondPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.ToThirdPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.ToLastPosition = new System.Windows.Forms.ToolStripMenuItem();
			this.DoNotBound = new System.Windows.Forms.ToolStripMenuItem();
			this.FreeMoveSpot = new System.Windows.Forms.ToolStripMenuItem();
			this.VerticalGrid = new SourceGrid.Grid();
			this.columnsContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.gridContextMenu = new GridContextMenu();
			gridToolStrip = new System.Windows.Forms.ToolStrip();
			gridToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridToolStrip
			// 
			gridToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			gridToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.headerText,
				this.removeBtn,
				this.propertiesBtn,
				this.addBtn,
				this.playBtn,
				this.openMediaplan,
				this.SpotStatus});
			resources.ApplyResources(gridToolStrip, "gridToolStrip");
			gridToolStrip.Name = "gridToolStrip";
			gridToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			gridToolStrip.Stretch = true;
			// 
			// headerText
			// 
			resources.ApplyResources(this.headerText, "headerText");
			this.headerText.Name = "headerText";
			// 
			// removeBtn
			// 
			this.removeBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.removeBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.removeBtn, "removeBtn");
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			// 
			// propertiesBtn
			// 
			this.propertiesBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.propertiesBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.propertiesBtn, "propertiesBtn");
			this.propertiesBtn.Name = "propertiesBtn";
			this.propertiesBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.propertiesBtn.Click += new System.EventHandler(this.propertiesBtn_Click);
			// 
			// addBtn
			// 
			this.addBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.addBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.addBtn, "addBtn");
			this.addBtn.Name = "addBtn";
			this.addBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
			// 
			// playBtn
			// 
			this.playBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.playBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.playBtn, "playBtn");
			this.playBtn.Name = "playBtn";
			this.playBtn.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			this.playBtn.Click += new System.EventHandler(this.playBtn_Click);
			// 
			// openMediaplan
			// 
			this.openMediaplan.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.openMediaplan.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(this.openMediaplan, "openMediaplan");
			this.openMediaplan.Name = "openMediaplan";
			this.openMediaplan.Click += new System.EventHandler(this.openMediaplan_Click);
			// 
			// SpotStatus
			// 
			this.SpotStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.SpotStatus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.setReleasedBtn,
				this.setNotReleasedBtn,
				this.setAsBonused,
				this.setAsNotBonused,
				this.attachToPosition});
			this.SpotStatus.Image = MediaPlanner.Properties.Resources.spot_status;
			resources.ApplyResources(this.SpotStatus, "SpotStatus");
			this.SpotStatus.Name = "SpotStatus";
			// 
			// setReleasedBtn
			// 
			this.setReleasedBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.setReleasedBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(this.setReleasedBtn, "setReleasedBtn");
			this.setReleasedBtn.Name = "setReleasedBtn";
			this.setReleasedBtn.Click += new System.EventHandler(this.setReleasedBtn_Click);
			// 
			// setNotReleasedBtn
			// 
			this.setNotReleasedBtn.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.setNotReleasedBtn.Name = "setNotReleasedBtn";
			resources.ApplyResources(this.setNotReleasedBtn, "setNotReleasedBtn");
			this.setNotReleasedBtn.Click += new System.EventHandler(this.setNotReleasedBtn_Click);
			// 
			// setAsBonused
			// 
			this.setAsBonused.Name = "setAsBonused";
			resources.ApplyResources(this.setAsBonused, "setAsBonused");
			this.setAsBonused.Click += new System.EventHandler(this.setAsBonused_Click);
			// 
			// setAsNotBonused
			// 
			this.setAsNotBonused.Name = "setAsNotBonused";
			resources.ApplyResources(this.setAsNotBonused, "setAsNotBonused");
			this.setAsNotBonused.Click += new System.EventHandler(this.setAsNotBonused_Click);
			// 
			// attachToPosition
			// 
			this.attachToPosition.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ToFirstPosition,
				this.ToSecondPosition,
				this.ToThirdPosition,
				this.ToLastPosition,
				this.DoNotBound,
				this.FreeMoveSpot});
			this.attachToPosition.Name = "attachToPosition";
			resources.ApplyResources(this.attachToPosition, "attachToPosition");
			// 
			// ToFirstPosition
			// 
			this.ToFirstPosition.Name = "ToFirstPosition";
			resources.ApplyResources(this.ToFirstPosition, "ToFirstPosition");
			this.ToFirstPosition.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// ToSecondPosition
			// 
			this.ToSecondPosition.Name = "ToSecondPosition";
			resources.ApplyResources(this.ToSecondPosition, "ToSecondPosition");
			this.ToSecondPosition.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// ToThirdPosition
			// 
			this.ToThirdPosition.Name = "ToThirdPosition";
			resources.ApplyResources(this.ToThirdPosition, "ToThirdPosition");
			this.ToThirdPosition.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// ToLastPosition
			// 
			this.ToLastPosition.Name = "ToLastPosition";
			resources.ApplyResources(this.ToLastPosition, "ToLastPosition");
			this.ToLastPosition.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// DoNotBound
			// 
			this.DoNotBound.Name = "DoNotBound";
			resources.ApplyResources(this.DoNotBound, "DoNotBound");
			this.DoNotBound.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// FreeMoveSpot
			// 
			this.FreeMoveSpot.Name = "FreeMoveSpot";
			resources.ApplyResources(this.FreeMoveSpot, "FreeMoveSpot");
			this.FreeMoveSpot.Click += new System.EventHandler(this.BoundToPosition_Click);
			// 
			// VerticalGrid
			// 
			this.VerticalGrid.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.VerticalGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.VerticalGrid.ClipboardUseOnlyActivePosition = true;
			resources.ApplyResources(this.VerticalGrid, "VerticalGrid");
			this.VerticalGrid.EnableSort = false;
			this.VerticalGrid.Name = "VerticalGrid";
			this.VerticalGrid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.VerticalGrid.SelectionMode = SourceGrid.GridSelectionMode.Column;
			this.VerticalGrid.TabStop = true;
			this.VerticalGrid.VScrollPositionChanged += new SourceGrid.ScrollPositionChangedEventHandler(this.OnVerticalGridScrollPositionChanged);
			this.VerticalGrid.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnGridMouseClick);
			this.VerticalGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnVerticalGridMouseDown);
			// 
			// columnsContextMenu
			// 
			this.columnsContextMenu.Name = "columnsContextMenu";
			resources.ApplyResources(this.columnsContextMenu, "columnsContextMenu");
			// 
			// gridContextMenu
			// 
			this.gridContextMenu.Name = "gridContextMenu1";
			resources.ApplyResources(this.gridContextMenu, "gridContextMenu");
			this.gridContextMenu.ToolStrip = gridToolStrip;
			// 
			// VerticalViewGrid
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.VerticalGrid);
			this.Controls.Add(gridToolStrip);
			this.Name = "VerticalViewGrid";
			gridToolStrip.ResumeLayout(false);
			gridToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region Nested type: VerticalGridColumn
		/// <summary>
		/// Column model entry. Id is fixed and is the settings key and the header's Column.Tag.
		/// Name is the header text and also the key used by the column menus.
		/// </summary>
		private class VerticalGridColumn {
			private int id;
			private string name;
			private int width;
			private bool visible;

			public VerticalGridColumn(int id, string name, int width, bool visible) {
				this.id = id;
				this.name = name;
				this.width = width;
				this.visible = visible;
			}

			public int Id {
				get { return id; }
				set { id = value; }
			}

			public string Name {
				get { return name; }
				set { name = value; }
			}

			public int Width {
				get { return width; }
				set { width = value; }
			}

			public bool Visible {
				get { return visible; }
				set { visible = value; }
			}
		}
		#endregion
		#region Nested type: BlockRow
		/// <summary>
		/// Ties a grid row to its block. row is the source row index in MediaGridView, column is
		/// the day column, and type tells header, spot or totals rows apart.
		/// </summary>
		private class BlockRow {
		#region Private fields
			private BlockRowType _type;
			private int _row;          // Value from API
			private int _mappingRow;   // Value for mapping table from Presenter
			private int _column;
		#endregion
			public BlockRow(int row, int mappingRow, int column, BlockRowType type) {
				this._row = row;
				this._mappingRow = mappingRow;
				this._column = column;
				this._type = type;
			}

			#region Public fields
			public int row	{
				get { return _row; }
				set { _row = value; }
			}
			
			public int mappingRow	{
				get { return _mappingRow; }
				set { _mappingRow = value; }
			}
			
			public int column	{
				get { return _column; }
				set { _column = value; }
			}
			
			public BlockRowType type	{
				get { return _type; }
				set { _type = value; }
			}
			#endregion
		}
		#endregion
		#region Nested type: DragDropData
		/// <summary>
		/// Drag payload: the dragged spot reference and the cell the drag started from.
		/// </summary>
		internal class DragDropData {
			public object Data;
			public Position Position;

			public DragDropData(object data, Position position) {
				Data = data;
				Position = position;
			}
		}
		#endregion
		#region Enums
		/// <summary>
		/// Header is the block title row, Middle a spot row, Footer the totals row.
		/// </summary>
		private enum BlockRowType {
			Header,
			Middle,
			Footer
		}
		#endregion
	}
}
