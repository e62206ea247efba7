using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevAge.Drawing;
using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using Wintellect.PowerCollections;
using DragDropData = MediaPlanner.Forms.VerticalViewGrid.DragDropData;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The two SourceGrid views of the advertising schedule: building their cells, their menus,
    /// the locks on the listed media plans and the spots list.
    /// </summary>
    public partial class AdvertisingScheduleForm
    {
        private enum ColumnType
        {
            Normal,
            Fail
        }

        private readonly Color _ControlColor = SystemColors.Control;
        private readonly Color _FocusControlColor = SystemColors.ControlDark;

        // The shortcut commands that CallEvent runs on the horizontal grid and VerticalGridCallEvent
        // on the vertical one; the placement commands go into the position submenu.
        private static readonly ShortCutType[] HorizontalGridShortCuts =
        {
            ShortCutType.AddSpot, ShortCutType.DeleteSpot, ShortCutType.RemoveSpot, ShortCutType.PlayPhonogram,
            ShortCutType.SpotPhonogramReleased, ShortCutType.SpotPhonogramReleasedOff, ShortCutType.SpotPhonogramReleasedWithoutInformation,
            ShortCutType.SetSpotBonusState, ShortCutType.UnsetSpotBonusState,
            ShortCutType.Show_hideZeroStringMediaplan, ShortCutType.Show_HideConflictList
        };

        private static readonly ShortCutType[] VerticalGridShortCuts =
        {
            ShortCutType.AddSpot, ShortCutType.RemoveSpot, ShortCutType.PlayPhonogram,
            ShortCutType.SpotPhonogramReleased, ShortCutType.SpotPhonogramReleasedOff, ShortCutType.SpotPhonogramReleasedWithoutInformation,
            ShortCutType.SetSpotBonusState, ShortCutType.UnsetSpotBonusState
        };

        private static readonly ShortCutType[] PlacementShortCuts =
        {
            ShortCutType.SetClockBoundState, ShortCutType.SetUnboundState, ShortCutType.SetFirstInBlockState,
            ShortCutType.SetSecondInBlockState, ShortCutType.SetThirdInBlockState, ShortCutType.SetLastInBlockState
        };

        #region Grids

        /// <summary>
        /// Header rows and block columns (time, type, duration, broadcast), then one column a day.
        /// The rows are the blocks, and one empty row at the bottom.
        /// </summary>
        private void CreateHorizontalGrid(DateTime dateBegin, int daysCount)
        {
            HorizontalGrid.Redim(StaticHorizGridRows + advertisingGridView.RowsCount + BottomEmptyRow, StaticHorizGridCols + daysCount);
            HorizontalGrid.FixedRows = StaticHorizGridRows;
            HorizontalGrid.FixedColumns = StaticHorizGridCols;

            string[] captions = { Resources.Str_VG_BlockTime, Resources.Str_VG_Type, Resources.Str_VG_Duration, "Broadcast" };
            for (int column = 0; column < StaticHorizGridCols; column++)
            {
                HorizontalGrid[0, column] = CreateColumnHeader(string.Empty, ColumnType.Normal, false);
                HorizontalGrid[1, column] = CreateColumnHeader(string.Empty, ColumnType.Normal, false);
                HorizontalGrid[2, column] = CreateColumnHeader(captions[column], ColumnType.Normal, false);
            }
            for (int day = 0; day < daysCount; day++)
            {
                DateTime date = dateBegin.Date.AddDays(day);
                int column = StaticHorizGridCols + day;
                HorizontalGrid[0, column] = CreateColumnHeader(date.ToShortDateString(), ColumnType.Normal, false);
                HorizontalGrid[1, column] = CreateColumnHeader(date.ToString("dddd"), ColumnType.Normal, false);
                HorizontalGrid[2, column] = CreateColumnHeader(string.Empty, ColumnType.Normal, false);
            }
            for (int column = 0; column < HorizontalGrid.ColumnsCount; column++)
            {
                HorizontalGrid[HorizontalGrid.RowsCount - 1, column] = null;
            }
        }

        /// <summary>
        /// The same rows as the horizontal grid, so that both scroll together; the columns are the
        /// spots of the widest block, an empty slot, the free time and the occupied time.
        /// </summary>
        private void CreateVerticalGrid(int maxSpotsCount)
        {
            VerticalGrid.Redim(StaticVerticalGridRows + advertisingGridView.RowsCount + BottomEmptyRow, VerticalGrid.ColumnsCount);
            VerticalGrid.FixedRows = StaticVerticalGridRows;
            RemidVerticalGrid(maxSpotsCount);
        }

        /// <summary>
        /// Sets the number of spot columns and writes the header rows for them.
        /// </summary>
        private void RemidVerticalGrid(int spotsCount)
        {
            VerticalGrid.Redim(VerticalGrid.RowsCount, spotsCount + StaticVerticalGridAdditionCols);
            int lastColumn = VerticalGrid.ColumnsCount - 1;
            for (int column = 0; column <= lastColumn; column++)
            {
                string caption = column == lastColumn ? "Occupied" : column == lastColumn - 1 ? "Free" : (column + 1).ToString();
                VerticalGrid[0, column] = CreateColumnHeader(string.Empty, ColumnType.Normal, false);
                VerticalGrid[1, column] = CreateColumnHeader(string.Empty, ColumnType.Normal, false);
                VerticalGrid[2, column] = CreateColumnHeader(caption, ColumnType.Normal, false);
                VerticalGrid[VerticalGrid.RowsCount - 1, column] = null;
            }
        }

        /// <summary>
        /// A header cell; a failed block shows in the conflict colour, and a long text (the
        /// broadcast name) can be read in full in its tool tip.
        /// </summary>
        private Cell CreateColumnHeader(string text, ColumnType columnType, bool showToolTip)
        {
            var header = new SourceGrid.Cells.ColumnHeader(text) { AutomaticSortEnabled = false };
            header.View.BackColor = columnType == ColumnType.Fail ? CurrentComponent.Settings.DefaultConflictColor : _ControlColor;
            if (showToolTip)
            {
                header.ToolTipText = text;
                header.AddController(new ToolTipText());
            }
            return header;
        }

        /// <summary>
        /// The cell of a block in the horizontal grid; where the schedule has no block the cell is
        /// disabled.
        /// </summary>
        private Cell CreateCell(GridBlock block)
        {
            if (block == null)
            {
                return CreateDisabledCell();
            }
            return new HorizontalGridCell(this, block);
        }

        /// <summary>
        /// The cell of a spot in the vertical grid, empty where there is none.
        /// </summary>
        private Cell CreateCell(ReferenceSet<Phonogram>.ReferenceItem spot, int row, int column)
        {
            return new VerticalGridCell(this, spot, row, column, CurrentComponent.Settings.UserAttributeSettings, currentColorConflicts, colorConflicts);
        }

        private Cell CreateDisabledCell()
        {
            Cell cell = new Cell();
            cell.Tag = CellState.Disabled;
            cell.View.BackColor = CurrentComponent.Settings.DisabledCellColor;
            return cell;
        }

        /// <summary>
        /// The block behind a (column, row) pair of horizontal grid coordinates.
        /// </summary>
        private GridBlock GetGridBlock(Pair<int, int> gridPosition)
        {
            return advertisingGridView.GetBlock(gridPosition.First - StaticHorizGridCols, gridPosition.Second - StaticHorizGridRows);
        }

        /// <summary>
        /// A block starts an hour when the block above it is in another hour, or there is none.
        /// </summary>
        private bool IsBlockFirstInHour(int columnIndex, int rowIndex)
        {
            GridBlock block = advertisingGridView.GetBlock(columnIndex, rowIndex);
            if (block == null)
            {
                return false;
            }
            GridBlock previous = advertisingGridView.GetBlock(columnIndex, rowIndex - 1);
            return previous == null || previous.Hour != block.Hour;
        }

        /// <summary>
        /// The first block of an hour gets a heavy top border, so the grid is split by hours.
        /// </summary>
        private void SplitCellWithTopBorderStyle(Cell cell, bool isBlockFirstInHour)
        {
            if (cell == null || cell.View.Border == null)
            {
                return;
            }
            cell.View.Border.Top = isBlockFirstInHour ? new BorderLine(Color.Black, 2) : null;
        }

        private void UnRegisterHorizontalGridEvents()
        {
            HorizontalGrid.MouseClick -= new MouseEventHandler(OnGridMouseClick);
            HorizontalGrid.MouseDoubleClick -= new MouseEventHandler(OnGridMouseDoubleClick);
            HorizontalGrid.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnHorizontalGridPreviewKeyDown);
            HorizontalGrid.VScrollPositionChanged -= new ScrollPositionChangedEventHandler(HorizontalGrid_VScrollPositionChanged);
            HorizontalGrid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(OnHorizontalGridSelectionChanged);
        }

        private void UnRegisterVerticalGridEvents()
        {
            VerticalGrid.MouseClick -= new MouseEventHandler(OnGridMouseClick);
            VerticalGrid.MouseDoubleClick -= new MouseEventHandler(OnGridMouseDoubleClick);
            VerticalGrid.MouseMove -= new MouseEventHandler(OnVerticalGridMouseMove);
            VerticalGrid.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnVerticalGridPreviewKeyDown);
            VerticalGrid.VScrollPositionChanged -= new ScrollPositionChangedEventHandler(VerticalGrid_VScrollPositionChanged);
            VerticalGrid.Selection.SelectionChanged -= new RangeRegionChangedEventHandler(OnVerticalGridSelectionChanged);
            VerticalGrid.DragEnter -= new DragEventHandler(OnVerticalGridDragEnter);
            VerticalGrid.DragOver -= new DragEventHandler(OnVerticalGridDragOver);
            VerticalGrid.DragDrop -= new DragEventHandler(OnVerticalGridDragDrop);
            VerticalGrid.DragLeave -= new EventHandler(OnVerticalGridDragLeave);
        }

        /// <summary>
        /// Over a spot the tool tip tells about it; with the left button down on the active cell
        /// the selected spots of its row are dragged.
        /// </summary>
        private void OnVerticalGridMouseMove(object sender, MouseEventArgs e)
        {
            Position position = VerticalGrid.PositionAtPoint(e.Location);
            if (e.Button != MouseButtons.Left)
            {
                ShowTooltipInformation(VerticalGrid[position], e.Location);
                return;
            }
            List<ReferenceSet<Phonogram>.ReferenceItem> spots = verticalGridMultiSelection.GetSpots();
            if (position == Position.Empty || position != VerticalGrid.Selection.ActivePosition || spots.Count == 0)
            {
                return;
            }
            VerticalGrid.DoDragDrop(new DragDropData(spots, position), DragDropEffects.Move);
        }

        /// <summary>
        /// The drop highlight that the drag over left is cleared; the active cell stays.
        /// </summary>
        private void OnVerticalGridDragLeave(object sender, EventArgs e)
        {
            VerticalGrid.Selection.ResetSelection(true);
        }

        /// <summary>
        /// A spot of the list is dragged into the vertical grid from its selected row.
        /// </summary>
        private void OnSpotsGridMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || SpotsGrid.SelectedRows.Count == 0)
            {
                return;
            }
            DataGridViewRow row = SpotsGrid.SelectedRows[0];
            if (SpotsGrid.HitTest(e.X, e.Y).RowIndex != row.Index || !(row.DataBoundItem is Phonogram))
            {
                return;
            }
            SpotsGrid.DoDragDrop(new DragDropData(row.DataBoundItem, Position.Empty), DragDropEffects.Move);
        }

        #endregion

        #region Menus

        /// <summary>
        /// The shortcut commands of the horizontal grid, with copy and paste of the selected cells.
        /// </summary>
        private void FillHorizontaGridContextMenu()
        {
            FillShortcutItems(HorizontalGridContextMenu.Items, HorizontalGridShortCuts, new EventHandler(CallEvent));

            CopyHGSpots = new ToolStripMenuItem(Resources.Str_Context_CopySpots) { ShortcutKeyDisplayString = "Ctrl + C", Tag = AdditionalMenuItems.CopySpots };
            CopyHGSpots.Click += new EventHandler(CopySpots_Click);
            PasteWithRewrite = new ToolStripMenuItem(Resources.Str_Context_PasteSpotsWithRewrite) { ShortcutKeyDisplayString = "Ctrl + V" };
            PasteWithRewrite.Click += new EventHandler(PasteWithRewrite_Click);
            PasteWithAppend = new ToolStripMenuItem(Resources.Str_Context_PasteSpotsWithAppend);
            PasteWithAppend.Click += new EventHandler(PasteWithAppend_Click);
            var paste = new ToolStripMenuItem(Resources.Str_Context_PasteSpots) { Tag = AdditionalMenuItems.PasteSpot };
            paste.DropDownItems.AddRange(new ToolStripItem[] { PasteWithRewrite, PasteWithAppend });
            HorizontalGridContextMenu.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), CopyHGSpots, paste });
        }

        /// <summary>
        /// The shortcut commands of the vertical grid, copy and paste of one spot, and the spot's
        /// properties and media plan.
        /// </summary>
        private void FillVerticalGridContextMenu()
        {
            FillShortcutItems(VerticalGridContextMenu.Items, VerticalGridShortCuts, new EventHandler(VerticalGridCallEvent));

            CopyVGSpots = new ToolStripMenuItem(Resources.Str_Context_CopySpots) { ShortcutKeyDisplayString = "Ctrl + C", Tag = AdditionalMenuItems.CopySpots };
            CopyVGSpots.Click += new EventHandler(CopyVGSpots_Click);
            PasteVGSpots = new ToolStripMenuItem(Resources.Str_Context_PasteSpots) { ShortcutKeyDisplayString = "Ctrl + V", Tag = AdditionalMenuItems.PasteSpot };
            PasteVGSpots.Click += new EventHandler(PasteVGSpots_Click);
            SpotProperty = new ToolStripMenuItem("Spot properties...") { ShortcutKeyDisplayString = "Ctrl + Shift + P", Tag = AdditionalMenuItems.SpotProperties };
            SpotProperty.Click += new EventHandler(SpotProperty_Click);
            OpenMediaplanItem = new ToolStripMenuItem("Open media plan...") { ShortcutKeyDisplayString = "Ctrl + Shift + O", Tag = AdditionalMenuItems.OpenMediaplan };
            OpenMediaplanItem.Click += new EventHandler(OpenMediaplanItem_Click);
            SelectMediaplanItem = new ToolStripMenuItem("Select media plan") { ShortcutKeyDisplayString = "Ctrl + Shift + S", Tag = AdditionalMenuItems.SelectMediaplan };
            SelectMediaplanItem.Click += new EventHandler(SelectMediaplan_Click);
            VerticalGridContextMenu.Items.AddRange(new ToolStripItem[] { new ToolStripSeparator(), CopyVGSpots, PasteVGSpots,
                new ToolStripSeparator(), SpotProperty, OpenMediaplanItem, SelectMediaplanItem });
        }

        /// <summary>
        /// One item for each of the user's shortcuts of the given types, the placements in a
        /// submenu. Each item carries a copy of its shortcut marked with this form's ShortcutId,
        /// which the handlers check.
        /// </summary>
        private void FillShortcutItems(ToolStripItemCollection items, ShortCutType[] types, EventHandler handler)
        {
            items.Clear();
            var placement = new ToolStripMenuItem(Resources.Str_SpotPositioning) { Tag = AdditionalMenuItems.PositionCap };
            foreach (MpShortcut shortCut in CurrentComponent.Settings.ShortCuts.ToArray())
            {
                bool isPlacement = PlacementShortCuts.Contains(shortCut.ShortCutType);
                if (!isPlacement && !types.Contains(shortCut.ShortCutType))
                {
                    continue;
                }
                MpShortcut copy = shortCut.CreateCopy();
                copy.ShortCutObjectId = ShortcutId;
                var item = new ToolStripMenuItem(shortCut.Description) { ShortcutKeyDisplayString = shortCut.ShortCut, Tag = copy };
                item.Click += handler;
                if (isPlacement)
                {
                    placement.DropDownItems.Add(item);
                }
                else
                {
                    items.Add(item);
                }
            }
            if (placement.DropDownItems.Count > 0)
            {
                items.Add(placement);
            }
        }

        /// <summary>
        /// Enables the menu items that the cell under the menu allows: an empty cell takes spots,
        /// a spot can be changed unless its media plan is locked, a block of the horizontal grid
        /// takes changes to several spots, and on a closed day everything is read only. Items that
        /// no state lists stay enabled.
        /// </summary>
        private void UpdateMenuItemsState(object cellTag, bool isDayClosed)
        {
            MenuItemsAvailableState state;
            var spot = cellTag as ReferenceSet<Phonogram>.ReferenceItem;
            if (isDayClosed)
                state = MenuItemsAvailableState.Read;
            else if (cellTag is CellState)
                state = MenuItemsAvailableState.Addition;
            else if (spot != null)
                state = IsObjectLocked(spot.Value.MediaPlan.Id) ? MenuItemsAvailableState.Read : MenuItemsAvailableState.Write;
            else
                state = MenuItemsAvailableState.MultWrite;

            UpdateMenuItemsState(HorizontalGridContextMenu.Items, menuItemsAvailable[state]);
            UpdateMenuItemsState(VerticalGridContextMenu.Items, menuItemsAvailable[state]);
        }

        private void UpdateMenuItemsState(ToolStripItemCollection items, List<object> available)
        {
            foreach (ToolStripItem item in items)
            {
                object key = item.Tag is MpShortcut ? (object)((MpShortcut)item.Tag).ShortCutType : item.Tag;
                if (key != null && menuItemsAvailable.Values.Any(x => x.Contains(key)))
                {
                    item.Enabled = available.Contains(key);
                }
                if (item is ToolStripMenuItem)
                {
                    UpdateMenuItemsState(((ToolStripMenuItem)item).DropDownItems, available);
                }
            }
        }

        private void ShowStatusFilters(bool show)
        {
            foreach (ToolStripItem item in new ToolStripItem[] { toolStripSeparator5, mediaplanFilterLabel, armourMpBtnFilter, approveMpBtnFilter, airMpBtnFilter, blockedMpBtnFilter })
            {
                item.Visible = show;
            }
        }

        private void ShowBlockFilters(bool show)
        {
            foreach (ToolStripItem item in new ToolStripItem[] { advertisingBlocksBtn, newsBlocksBtn, showBlocksBtn, musicBlocksBtn, untypedBlocksBtn, toolStripSeparator1, onlyFilledRowsBtn, showConflictButton })
            {
                item.Visible = show;
            }
        }

        private void StatusFiltersToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            ShowStatusFilters(StatusFiltersToolStripMenuItem.Checked);
        }

        private void BlockFiltersToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            ShowBlockFilters(BlockFiltersToolStripMenuItem.Checked);
        }

        private void ConflictsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            RightSplitContainer.Panel2Collapsed = !ConflictsToolStripMenuItem.Checked;
        }

        #endregion

        #region Media plans and spots

        /// <summary>
        /// The lock keys (name_id, as OpenMediaplan uses) of the listed media plans that no one
        /// else holds.
        /// </summary>
        private List<string> GetMediaplanLockNames()
        {
            var names = new List<string>();
            DataTable mediaPlans = MediaPlansBindingSource.DataSource as DataTable;
            if (mediaPlans == null)
            {
                return names;
            }
            foreach (DataRow row in mediaPlans.Rows)
            {
                int planId = (int)row["id"];
                if (!IsObjectLocked(planId))
                {
                    names.Add(string.Format("{0}_{1}", row["name"], planId));
                }
            }
            return names;
        }

        /// <summary>
        /// Locks the listed media plans, so that no one edits them while their spots are moved here.
        /// </summary>
        private void LockMediaplans()
        {
            foreach (string lockName in GetMediaplanLockNames())
            {
                MultiLockEditorObject.AddToLock(lockName);
            }
        }

        private void UnlockMediaplans()
        {
            foreach (string lockName in GetMediaplanLockNames())
            {
                MultiLockEditorObject.Unlock(lockName);
            }
        }

        private void MultiLockEditorObjectError(object sender, EventArgs e)
        {
            MessageBox.Show(Resources.Str_OperationCantComplete, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Lists the spots of the selected media plan, or of every listed plan. Each plan's spots
        /// are loaded once and kept in MediaplanSpots, where the changes wait to be saved.
        /// </summary>
        private void LoadMediaplanSpots(MediaPlan mediaPlan, bool onlySelectedMediaplan)
        {
            if (onlySelectedMediaplan)
            {
                SpotsGridBindingSource.DataSource = mediaPlan == null ? null : GetMediaplanSpots(mediaPlan);
                return;
            }
            var spots = new List<Phonogram>();
            DataTable mediaPlans = MediaPlansBindingSource.DataSource as DataTable;
            if (mediaPlans != null)
            {
                foreach (DataRow row in mediaPlans.Rows)
                {
                    int planId = (int)row["id"];
                    if (!LoadedMediaplans.ContainsKey(planId))
                    {
                        LoadedMediaplans.Add(planId, CurrentComponent.DataAccessor.GetMediaPlan(planId, true));
                    }
                    spots.AddRange(GetMediaplanSpots(LoadedMediaplans[planId]));
                }
            }
            SpotsGridBindingSource.DataSource = spots;
        }

        private BindingSet<Phonogram> GetMediaplanSpots(MediaPlan mediaPlan)
        {
            if (!MediaplanSpots.ContainsKey(mediaPlan.Id))
            {
                MediaplanSpots.Add(mediaPlan.Id, new BindingSet<Phonogram>(mediaPlan.Phonograms));
            }
            return MediaplanSpots[mediaPlan.Id];
        }

        private void filterSpotsButton_Click(object sender, EventArgs e)
        {
            OnlySelectedMediaplanSpots = filterSpotsButton.Checked;
            LoadMediaplanSpots(GetSelectedMediaPlan(), OnlySelectedMediaplanSpots);
        }

        #endregion

        #region Conflicts

        /// <summary>
        /// Raised on the checker's thread: the redraw waits for the UI timer.
        /// </summary>
        private void OnCheckSpotsConflictDone()
        {
            uiEvents.PushEvent(UiEvents.UpdateConflicts);
        }

        private void UpdateCellsForConflicts(UiEventMeta eventMeta)
        {
            RedrawVerticalGridRows(false);
        }

        private void updateUITimer_Tick(object sender, EventArgs e)
        {
            uiEvents.Update();
        }

        #endregion
    }
}
