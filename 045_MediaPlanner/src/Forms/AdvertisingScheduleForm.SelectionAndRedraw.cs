/*
 * Handles spot drag-and-drop onto the vertical grid, keeps the vertical scroll of the horizontal
 * and vertical grids in step, and rebuilds grid cells from the blocks held by advertisingGridView.
 * In the horizontal grid, rows after StaticHorizGridRows are blocks, and columns after
 * StaticHorizGridCols hold block data per column index. The vertical grid shows the blocks of the
 * column for CurrentDate, one spot per cell, followed by two summary columns. Moves, selection
 * changes and edits end in a redraw method that recreates cells through CreateCell and then calls
 * UpdateCellHeight, so rows in both grids share one height. Opening a media plan releases its
 * editor lock around a modal MediaPlanForm and restores the lock, selection and scroll afterwards.
 */
using Microsoft.Win32;
using storm.controls;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using MediaPlanner.Properties;
using SourceGrid;
using SourceGrid.Cells;
using Wintellect.PowerCollections;

using CheckBox = System.Windows.Forms.CheckBox;
using ColumnHeader = System.Windows.Forms.ColumnHeader;
using Control = System.Windows.Forms.Control;
using DragDropData = MediaPlanner.Forms.VerticalViewGrid.DragDropData;
using Font = System.Drawing.Font;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
    public partial class AdvertisingScheduleForm : Form, IAdvertisingScheduleEditor
    {
        /// <summary>
        /// Sets None for each case a drop cannot be made: an empty point, a missing or disabled
        /// cell, no DragDropData or no payload, a drop on the source cell, or a spot rule that
        /// fails. Otherwise it selects the hovered cell and sets Move. An exception is swallowed
        /// and leaves the effect as it was.
        /// </summary>
        private void OnVerticalGridDragOver(object sender, DragEventArgs e)
        {
            try
            {
                Position position = VerticalGrid.PositionAtPoint(VerticalGrid.PointToClient(new Point(e.X, e.Y)));

                if (position == Position.Empty)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                
                Cell cell = (Cell)VerticalGrid[position];
                if (cell == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if (cell.Tag is CellState && (CellState)cell.Tag == CellState.Disabled)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                
                var dragData = (DragDropData)e.Data.GetData(typeof(DragDropData));
                if (dragData == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                // A drag whose source position is empty is not compared here, so a single
                // Phonogram dragged in with an empty position is not rejected by this test.
                if (dragData.Position != Position.Empty && dragData.Position == position)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }

                if (dragData.Data == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
                
                if (dragData.Data is List<ReferenceSet<Phonogram>.ReferenceItem> refPhonogramList)
                {
                    if (refPhonogramList == null)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    // Spots from a MultiLocal media plan may be reordered within their own row
                    // (block) but cannot be moved to another row.
                    if (position.Row != dragData.Position.Row)
                    {
                        if (refPhonogramList.Exists(x => x.Value.MediaPlan.PlanType == MediaPlanType.MultiLocal))
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                    // If any dragged spot belongs to a locked media plan, the whole drag is
                    // refused, not just that spot.
                    if (refPhonogramList.Exists(x => IsObjectLocked(x.Value.MediaPlan.Id)))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    // Clock-bound spots may only move between blocks of the same hour. Grid rows
                    // become block indexes by subtracting StaticHorizGridRows, and the column
                    // comes from CurrentDate.
                    if (refPhonogramList.Any(x => x.PublicParams.Placement == TrailerPlacementMethod.ClockBound))
                    {
                        int horizInfoIndex = GetGridBlockIndexByDate(CurrentDate);
                        GridBlock sourceBlock = advertisingGridView.GetBlock(horizInfoIndex, dragData.Position.Row - StaticHorizGridRows);
                        GridBlock targetBlock = advertisingGridView.GetBlock(horizInfoIndex, position.Row - StaticHorizGridRows);
                        if (sourceBlock.Hour != targetBlock.Hour)
                        {
                            e.Effect = DragDropEffects.None;
                            return;
                        }
                    }
                }
                else if (dragData.Data is Phonogram inputPhonogram)
                {
                    Phonogram phonogram = inputPhonogram as Phonogram;
                    if (phonogram == null)
                    {
                        return;
                    }

                    if (phonogram.MediaPlan.PlanType == MediaPlanType.MultiLocal)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                    if (IsObjectLocked(phonogram.MediaPlan.Id))
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }

                // Both grids lose their selection so that only the hovered target cell is
                // highlighted while dragging.
                HorizontalGrid.Selection.ResetSelection(false);
                VerticalGrid.Selection.ResetSelection(false);
                VerticalGrid.Selection.SelectCell(position, true);
                
                e.Effect = DragDropEffects.Move;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the drop. A list of spot references is moved from the source block to the target
        /// block. A single Phonogram is added as a new spot. The finally block always clears the
        /// effect, runs the drag-leave handler and turns off auto-scroll, whether the drop
        /// succeeds, returns early or throws.
        /// </summary>
        private void OnVerticalGridDragDrop(object sender, DragEventArgs e)
        {
            try
            {
                Position position = VerticalGrid.PositionAtPoint(VerticalGrid.PointToClient(new Point(e.X, e.Y)));

                if (position == Position.Empty)
                {
                    return;
                }

                Cell cell = VerticalGrid[position] as Cell;
                if (cell == null)
                {
                    return;
                }
                
                DragDropData dragData = (DragDropData)e.Data.GetData(typeof(DragDropData));
                if (dragData == null)
                {
                    return;
                }

                if (dragData.Data == null)
                {
                    return;
                }

                if (dragData.Data is List<ReferenceSet<Phonogram>.ReferenceItem>)
                {
                    // A spot list can only be moved if it came from a known cell, because the
                    // source block is found from dragData.Position.
                    if (dragData.Position == Position.Empty)
                    {
                        return;
                    }

                    if (dragData.Position != Position.Empty && dragData.Position == position)
                    {
                        return;
                    }

                    List<ReferenceSet<Phonogram>.ReferenceItem> phonogramList = (List<ReferenceSet<Phonogram>.ReferenceItem>)dragData.Data;
                    
                    int horizInfoIndex = GetGridBlockIndexByDate(CurrentDate);
                    GridBlock sourceBlock = advertisingGridView.GetBlock(horizInfoIndex, dragData.Position.Row - StaticHorizGridRows);
                    GridBlock targetBlock = advertisingGridView.GetBlock(horizInfoIndex, position.Row - StaticHorizGridRows);

                    // Spots are placed from the drop column onward, and the column moves on only
                    // after a successful MoveSpot, so they keep their order without gaps. Example:
                    // three spots dropped at column 2 land in 2, 3 and 4; if the second move
                    // fails, the third lands in 3.
                    int column = position.Column;
                    foreach (ReferenceSet<Phonogram>.ReferenceItem phonogram in phonogramList)
                    {
                        if (advertisingGridView.MoveSpot(sourceBlock, targetBlock, column, phonogram))
                        {
                            column++;
                        }
                    }

                    // Only the source and target rows are rebuilt, together with their horizontal
                    // cells. When both are the same row, that row is simply rebuilt twice.
                    RedrawVerticalGridRows(new List<int> { dragData.Position.Row, position.Row });

                    VerticalGrid.Selection.Focus(position, true);

                    // After the move, multi-selection holds only the cell that now has focus.
                    verticalGridMultiSelection.Reset();
                    verticalGridMultiSelection.TryAddSelectedPosition(VerticalGrid.Selection.ActivePosition);

                    VisibleCellsByFilters();
                }
                else if (dragData.Data is Phonogram inputPhonogram)
                {
                    Phonogram phonogram = inputPhonogram as Phonogram;
                    // Focus moves to the drop cell before AddSpot is called with the grid.
                    VerticalGrid.Selection.Focus(position, true);
                    AddSpot(VerticalGrid, phonogram);
                }

                // The payload is replaced with an empty DragDropData, so a later read of this data
                // object finds no spot and no source position.
                e.Data.SetData(new DragDropData(null, Position.Empty));
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            finally
            {
                e.Effect = DragDropEffects.None;
                OnVerticalGridDragLeave(sender, e);
                
                VerticalViewGrid.AutoScrollEnable(VerticalGrid, false);
            }
        }

        /// <summary>
        /// Accepts any effect the source offers; the real decision for each cell is made in
        /// OnVerticalGridDragOver.
        /// </summary>
        private void OnVerticalGridDragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.AllowedEffect;
        }

        /// <summary>
        /// Scrolling either grid is mirrored onto the other, so block rows stay side by side.
        /// </summary>
        private void VerticalGrid_VScrollPositionChanged(object sender, ScrollPositionChangedEventArgs e)
        {
            UpdateScrollPosition(HorizontalGrid, e);
        }

        private void HorizontalGrid_VScrollPositionChanged(object sender, ScrollPositionChangedEventArgs e)
        {
            UpdateScrollPosition(VerticalGrid, e);
        }

        /// <summary>
        /// Negates e.NewValue before using it as the scroll bar value, so a NewValue of -40 becomes
        /// 40. A value outside Minimum..Maximum is ignored, not clamped. An exception is logged as
        /// an error through CurrentComponent.SendMessage instead of being thrown.
        /// </summary>
        private void UpdateScrollPosition(Grid grid, ScrollPositionChangedEventArgs e)
        {
            try
            {
                int value = -1 * e.NewValue;

                if (value < grid.VScrollBar.Minimum)
                {
                    return;
                }
                if (value > grid.VScrollBar.Maximum)
                {
                    return;
                }
                grid.VScrollBar.Value = value;
            }
            catch (Exception ex)
            {
                CurrentComponent.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, string.Format("Grid:{0}, exception:{1}", grid.ToString(), ex.Message));
            }
        }

        /// <summary>
        /// Finds one shared height for data rows: at least 1, or the font height plus 3 pixels
        /// above and below, raised to the largest non-zero CalculatedHeight of any
        /// VerticalGridCell. Example: a font of height 13 gives 19, and a cell measuring 32 raises
        /// it to 32.
        /// </summary>
        private void UpdateCellHeight(bool updateColorComboBoxConflicts = true)
        {
            int maxValue = 1;
            if (VerticalGrid.Font != null)
            {
                maxValue = 3 + VerticalGrid.Font.Height + 3;
            }
            for (int rowIndex = 0; rowIndex < VerticalGrid.Rows.Count; rowIndex++)
            {
                for (int columnIndex = 0; columnIndex < VerticalGrid.Columns.Count; columnIndex++)
                {
                    VerticalGridCell cell = VerticalGrid[rowIndex, columnIndex] as VerticalGridCell;
                    if (cell != null && cell.CalculatedHeight != 0)
                    {
                        maxValue = Math.Max(maxValue, cell.CalculatedHeight);
                    }
                }
            }

            // Rows of height 0 are skipped, so hidden rows stay hidden. Header rows below the
            // static counts keep their own heights.
            foreach (RowInfo row in HorizontalGrid.Rows.Where(x => x.Height != 0 && x.Index >= StaticHorizGridRows))
            {
                row.Height = maxValue;
            }
            foreach (RowInfo row in VerticalGrid.Rows.Where(x => x.Height != 0 && x.Index >= StaticVerticalGridRows))
            {
                row.Height = maxValue;
            }

            if (updateColorComboBoxConflicts)
            {
                UpdateColorComboBoxConflicts();
            }
        }

        /// <summary>
        /// Builds the horizontal grid for every block row. Columns 0 to 3 are headers holding the
        /// start time (Fail style if the row is a fail row), the type, the duration and the
        /// broadcast name. Data cells follow for each column, and then the matching vertical grid
        /// row for the column of currentDate is loaded without invalidation. Row heights are evened
        /// out at the end.
        /// </summary>
        private void LoadGrid(DateTime currentDate, int horizColumnsCount, int vertColumnsCount)
        {
            int horizInfoIndex = GetGridBlockIndexByDate(currentDate);

            int staticSpotsInBlock = MediaPlanUtils.GetStaticBlockValue(AdvertisingNetwork.Id, new List<StaticBlock>(CurrentComponent.Settings.StaticSpotsInBlock.ToArray()));
            List<BroadcastFilter> broadCasts = BroadcastUtils.GetBroadcasts();

            for (int ri = 0; ri < advertisingGridView.RowsCount; ri++)
            {
                var row = advertisingGridView.Rows[ri];

                int row_index = StaticHorizGridRows + ri;
                
                HorizontalGrid[row_index, 0] = CreateColumnHeader(string.Format("{0}", row.From), row.FailCell ? ColumnType.Fail: ColumnType.Normal, false);
                HorizontalGrid[row_index, 1] = CreateColumnHeader(row.Type, ColumnType.Normal, false);
                
                // The default duration is To minus From, with the first three characters of the
                // TimeSpan text removed, so "00:15:00" is shown as "15:00".
                string duration = (row.To - row.From).ToString().Substring(3);
                
                GridBlock gridBlock = advertisingGridView.GetBlock(0, ri);
                if (gridBlock != null)
                {
                    // When a block exists in column 0, its duration replaces the default. The code
                    // treats block durations as milliseconds: RunTime is subtracted only if
                    // UseStaticSpotsInBlockCheck is set, then staticSpotsInBlock is subtracted.
                    // Example: 180000 minus 30000, minus 0, gives 150 seconds, shown as "02:30".
                    int blockDuration = CurrentComponent.Settings.UseStaticSpotsInBlockCheck ? gridBlock.Duration - gridBlock.RunTime : gridBlock.Duration;
                    blockDuration = blockDuration - staticSpotsInBlock;
                    TimeSpan time = new TimeSpan(0, 0, blockDuration / 1000);
                    duration = time.ToString().Substring(3);
                }
                HorizontalGrid[row_index, 2] = CreateColumnHeader(duration, ColumnType.Normal, false);
                BroadcastFilter broadCast = gridBlock != null ? broadCasts.FirstOrDefault(x => x.Id == gridBlock.BroadcastId) : null;
                HorizontalGrid[row_index, 3] = CreateColumnHeader(broadCast != null ? broadCast.Name : "", ColumnType.Normal, true);

                for (int ci = 0; ci < horizColumnsCount; ci++)
                {
                    int column_index = ci;
                    int index = row_index - StaticHorizGridRows;
                    Cell cell = CreateCell(advertisingGridView.GetBlock(column_index, index));
                    HorizontalGrid[row_index, column_index + StaticHorizGridCols] = cell;
                    HorizontalGrid.InvalidateCell(new Position(row_index, column_index + StaticHorizGridCols));
                }

                LoadVerticalGridRows(horizInfoIndex, row_index, 0, vertColumnsCount, false);
            }

            UpdateCellHeight();
        }

        /// <summary>
        /// Resizes the vertical grid to the largest spot count in the column for date, then
        /// rebuilds and invalidates every block row.
        /// </summary>
        private void UpdateVerticalGridRow(DateTime date)
        {
            int horizInfoIndex = GetGridBlockIndexByDate(date);

            int newCount = advertisingGridView.GetMaxSpotsCountInColumn(horizInfoIndex);
            RemidVerticalGrid(newCount);

            for (int ri = 0; ri < advertisingGridView.RowsCount; ri++)
            {
                int index = StaticVerticalGridRows + ri;
                LoadVerticalGridRows(horizInfoIndex, index, 0, newCount, true);
            }

            UpdateCellHeight();
        }

        /// <summary>
        /// Fills one vertical grid row from block (columnIndex, rowIndex minus
        /// StaticVerticalGridRows), starting at beginColumn. All columns except the last two are
        /// spot slots: below the spot count they hold a spot, exactly at the count an empty slot,
        /// and above it a disabled cell. The last two columns hold the free time and the occupied
        /// time.
        /// </summary>
        private void LoadVerticalGridRows(int columnIndex, int rowIndex, int beginColumn, int vertColumnsCount, bool invalidate)
        {
            GridBlock gridBlock = advertisingGridView.GetBlock(columnIndex, rowIndex - StaticVerticalGridRows);

            BlockDuration froff = advertisingGridView.GetPhonogramsDuration(gridBlock);

            int freeTime = froff.free;
            bool nagativeFreeTime = freeTime < 0;

            // Free time is formatted from its absolute value and then given a minus sign. Example:
            // -75 seconds becomes "00:01:15", then "01:15", then "-01:15". A negative value also
            // gives both summary cells the Fail style.
            if (nagativeFreeTime)
            {
                freeTime *= -1;
            }

            string freeTimeStr = string.Format("{0}", TimeSpan.FromSeconds(freeTime).ToString().Substring(3));

            if (nagativeFreeTime)
            {
                freeTimeStr = string.Format("-{0}", freeTimeStr);
            }

            string workTimeStr = string.Format("{0}", TimeSpan.FromSeconds(froff.occupation).ToString().Substring(3));
            
            int last_column_index = vertColumnsCount + StaticVerticalGridAdditionCols;
            for (int i = beginColumn; i < last_column_index; i++)
            {
                if (i < last_column_index - 2)
                {
                    int phonogramsCount = gridBlock != null ? gridBlock.Phonograms.Count : 0;
                    // The comparison is <=, so one empty slot follows the last spot, and a spot
                    // can be dropped or added at the end of the block.
                    if (i <= phonogramsCount)
                    {
                        ReferenceSet<Phonogram>.ReferenceItem phor = phonogramsCount > i ? gridBlock.Phonograms[i] : null;
                        if (phor != null)
                        {
                            // A spot whose media plan status is not in the status filter is shown
                            // as an empty slot, but it stays in the block.
                            if (!advertisingGridView.ContainsStatusFilter(phor.Value.MediaPlan.Status))
                                phor = null;
                        }
                        VerticalGrid[rowIndex, i] = CreateCell(phor, rowIndex, i);
                        VerticalGrid[rowIndex, i].Column.Width = CurrentComponent.Settings.AdvertisingVerticalGridCellWidth;
                    }
                    else
                    {
                        VerticalGrid[rowIndex, i] = CreateDisabledCell();
                        VerticalGrid[rowIndex, i].Column.Width = CurrentComponent.Settings.AdvertisingVerticalGridCellWidth;
                    }
                }
                else if (i < last_column_index - 1)
                {
                    VerticalGrid[rowIndex, i] = CreateColumnHeader(freeTimeStr, nagativeFreeTime ? ColumnType.Fail : ColumnType.Normal, false);
                }
                else
                {
                    VerticalGrid[rowIndex, i] = CreateColumnHeader(workTimeStr, nagativeFreeTime ? ColumnType.Fail : ColumnType.Normal, false);
                }

                if (invalidate)
                {
                    VerticalGrid.InvalidateCell(new Position(rowIndex, i));
                }
            }
        }

        /// <summary>
        /// Scrolls the vertical grid to the first row that has a non-empty string in any column
        /// except the last. It stops at that row even when the row is outside the scroll range and
        /// the scroll bar is left unchanged.
        /// </summary>
        private void SetGridSelection()
        {
            VerticalGrid.VScrollBar.Update();
            for (int row = 0; row < VerticalGrid.RowsCount; row++)
            {
                for (int col = 0; col < VerticalGrid.ColumnsCount - 1; col++)
                {
                    string value = (string)VerticalGrid[row, col].Value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (row >= VerticalGrid.VScrollBar.Minimum && row <= VerticalGrid.VScrollBar.Maximum)
                        {
                            VerticalGrid.VScrollBar.Value = row;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while RebuildProcessData is set. The spot list is reloaded when only the
        /// selected plan's spots are shown or when no list is bound yet. The extract-schedule
        /// button is enabled only for a MultiLocal plan. Both grids are then rebuilt and the
        /// filters applied again.
        /// </summary>
        private void OnMediaplanGridSelectionChanged(object sender, EventArgs e)
        {
            if (RebuildProcessData)
            {
                return;
            }

            if (OnlySelectedMediaplanSpots || SpotsGridBindingSource.DataSource == null)
            {
                MediaPlan mp = GetSelectedMediaPlan();
                LoadMediaplanSpots(mp, OnlySelectedMediaplanSpots);
                mediaPlanExtractScheduleBtn.Enabled = mp != null && mp.PlanType == MediaPlanType.MultiLocal;
            }
            RedrawAllHorizontalCells();
            RedrawVerticalGridRows();
            VisibleCellsByFilters();
        }

        /// <summary>
        /// The matching vertical cells are selected first, then conflict information for the active
        /// horizontal cell is shown.
        /// </summary>
        private void OnHorizontalGridSelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            UpdateWhenHorizontalGridCellClick();

            ICell cell = HorizontalGrid[HorizontalGrid.Selection.ActivePosition];
            if (cell == null)
            {
                return;
            }

            ShowConflictsInformation(cell);
        }

        /// <summary>
        /// Does nothing until gridSettings is set, and swallows exceptions. The active cell is
        /// added to multi-selection and its conflicts are shown. If CascadeMediaplanSelection is on
        /// and the cell holds a spot, the spot's media plan is selected (in only-selected mode, or
        /// when no plan is selected) and the spot is selected in the list. Menu state then follows
        /// the cell tag and whether the block's day is closed, and the block row header is
        /// highlighted.
        /// </summary>
        private void OnVerticalGridSelectionChanged(object sender, RangeRegionChangedEventArgs e)
        {
            if (gridSettings == null)
            {
                return;
            }

            try
            {
                ICell cell = VerticalGrid[VerticalGrid.Selection.ActivePosition];
                if (cell == null)
                {
                    return;
                }

                verticalGridMultiSelection.TryAddSelectedPosition(VerticalGrid.Selection.ActivePosition);

                ShowConflictsInformation(cell);

                if (cell.Tag is ReferenceSet<Phonogram>.ReferenceItem)
                {
                    ReferenceSet<Phonogram>.ReferenceItem item = cell.Tag as ReferenceSet<Phonogram>.ReferenceItem;
                    if (CurrentComponent.Settings.CascadeMediaplanSelection)
                    {
                        if ((OnlySelectedMediaplanSpots && item != null) || GetSelectedMediaPlan() == null)
                        {
                            SelectMediaplanByActiveSpot();
                        }
                        if (item != null)
                        {
                            SelectSpot(item);
                        }
                    }
                }

                Pair<int, int> blockIndex = GetSelectedGridBlock(VerticalGrid);
                GridBlock gridBlock = GetGridBlock(blockIndex);
                UpdateMenuItemsState(cell.Tag, advertisingGridView.IsDayClosed(gridBlock));
                
                FocusBlocksRowHeader(blockIndex.Second);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses header cell back colors as state, as two pairs: normal and focus, conflict and
        /// conflict-selected. The focused row switches to the second color of its pair, and every
        /// other row switches back. Cells with any other color are left unchanged, so these colors
        /// must stay distinct from other header colors.
        /// </summary>
        private void FocusBlocksRowHeader(int row_index)
        {
            if (gridSettings == null)
            {
                return;
            }

            for (int column_index = 0; column_index < StaticHorizGridCols; column_index++)
            {
                for (int i = StaticHorizGridRows; i < HorizontalGrid.RowsCount; i++)
                {
                    ICell cell = HorizontalGrid[i, column_index];
                    var bc = cell.View.BackColor;
                    if (i == row_index)
                    {
                        if (bc == _ControlColor)
                        {
                            cell.View.BackColor = _FocusControlColor;
                        }
                        else if (bc == CurrentComponent.Settings.DefaultConflictColor)
                        {
                            cell.View.BackColor = CurrentComponent.Settings.DefaultConflictVerticalSelectionBackColor;
                        }
                    }
                    else
                    {
                        if (bc == _FocusControlColor)
                        {
                            cell.View.BackColor = _ControlColor;
                        }
                        else if (bc == CurrentComponent.Settings.DefaultConflictVerticalSelectionBackColor)
                        {
                            cell.View.BackColor = CurrentComponent.Settings.DefaultConflictColor;
                        }
                    }
                }
            }

            HorizontalGrid.InvalidateRange(new Range(0, 0, HorizontalGrid.RowsCount, StaticHorizGridCols));
        }

        /// <summary>
        /// Clears the vertical selection, then selects the vertical cells of spots in the clicked
        /// block that belong to the selected media plan. It only does this when the block's date is
        /// CurrentDate, because the vertical grid shows only that date. The spot's index within the
        /// block is used as the column, and the horizontal row is reused as the vertical row.
        /// </summary>
        private void UpdateWhenHorizontalGridCellClick()
        {
            try
            {
                Cell cell = HorizontalGrid[HorizontalGrid.Selection.ActivePosition] as Cell;
                if (cell == null)
                {
                    return;
                }

                GridBlock gridBlock = cell.Tag as GridBlock;
                if (gridBlock == null)
                {
                    return;
                }
                
                MediaPlan mediaPlan = GetSelectedMediaPlan();
                if (mediaPlan == null)
                {
                    return;
                }

                VerticalGrid.Selection.ResetSelection(true);
                if (gridBlock.Date != CurrentDate.Date)
                {
                    return;
                }

                int blockIndex = 0;
                foreach (Phonogram phonogram in gridBlock.Phonograms.Items)
                {
                    if (phonogram.MediaPlan.Id == mediaPlan.Id && HorizontalGrid.Columns.Count - 1 > blockIndex)
                    {
                        VerticalGrid.Selection.SelectCell(new Position(HorizontalGrid.Selection.ActivePosition.Row, blockIndex), true);
                    }
                    blockIndex++;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Full rebuild: the vertical grid is resized to the largest spot count for CurrentDate,
        /// every row is reloaded, heights are evened out, and the whole grid is repainted.
        /// </summary>
        private void RedrawVerticalGridRows(bool updateColorComboBoxConflicts = true)
        {
            int horizInfoIndex = GetGridBlockIndexByDate(CurrentDate);
            int count = advertisingGridView.GetMaxSpotsCountInColumn(horizInfoIndex);
            RemidVerticalGrid(count);

            for (int ri = 0; ri < advertisingGridView.RowsCount; ri++)
            {
                int index = StaticVerticalGridRows + ri;
                LoadVerticalGridRows(horizInfoIndex, index, 0, count, true);
            }

            UpdateCellHeight(updateColorComboBoxConflicts);
            VerticalGrid.Invalidate();
        }

        /// <summary>
        /// Partial rebuild for the listed rows. Their horizontal cells for CurrentDate are
        /// recreated first. If the largest spot count differs from the current number of spot
        /// columns, the grid is resized and every row is rebuilt from column currentSpotsCount to
        /// the end, which covers the trailing slot and summary columns. The listed rows are then
        /// rebuilt in full.
        /// </summary>
        private void RedrawVerticalGridRows(List<int> rowsIndexList)
        {
            RedrawHorizontalCells(GetHorizontalGridColumnIndexByDate(CurrentDate), rowsIndexList);

            int blockIndex = GetGridBlockIndexByDate(CurrentDate);
            int currentSpotsCount = advertisingGridView.GetMaxSpotsCountInColumn(blockIndex);
            int spotsCount = VerticalGrid.ColumnsCount - StaticVerticalGridAdditionCols;
            if (currentSpotsCount != spotsCount)
            {
                RemidVerticalGrid(currentSpotsCount);
                for (int ri = 0; ri < advertisingGridView.RowsCount; ri++)
                {
                    int index = StaticVerticalGridRows + ri;
                    LoadVerticalGridRows(blockIndex, index, currentSpotsCount, currentSpotsCount, true);
                }
            }

            foreach (int index in rowsIndexList)
            {
                LoadVerticalGridRows(blockIndex, index, 0, currentSpotsCount, true);
            }
            UpdateCellHeight();
        }

        /// <summary>
        /// Recreates the given rows in one horizontal column, then clears the horizontal selection.
        /// </summary>
        private void RedrawHorizontalCells(int columnIndex, List<int> rowsIndexList)
        {
            foreach (int index in rowsIndexList)
            {
                RedrawHorizontalCell(columnIndex, index);
            }
            HorizontalGrid.Selection.ResetSelection(true);
        }

        /// <summary>
        /// Covers every data row except the BottomEmptyRow rows at the bottom.
        /// </summary>
        private void RedrawHorizontalColumn(int columnIndex)
        {
            for (int rowIndex = StaticHorizGridRows; rowIndex < HorizontalGrid.RowsCount - BottomEmptyRow; rowIndex++)
            {
                int ri = rowIndex;
                RedrawHorizontalCell(columnIndex, ri);
            }
        }

        /// <summary>
        /// Recreates every data cell, skipping the static header rows and columns and the bottom
        /// empty rows, then repaints the grid once.
        /// </summary>
        private void RedrawAllHorizontalCells()
        {
            for (int rowIndex = StaticHorizGridRows; rowIndex < HorizontalGrid.RowsCount - BottomEmptyRow; rowIndex++)
            {
                
                for (int columnIndex = StaticHorizGridCols; columnIndex < HorizontalGrid.ColumnsCount; columnIndex++)
                {
                    int ri = rowIndex;
                    int ci = columnIndex;
                    RedrawHorizontalCell(ci, ri);
                }
            }
            HorizontalGrid.Invalidate();
        }

        /// <summary>
        /// Turns grid coordinates into block coordinates by subtracting the static counts. Example:
        /// row StaticHorizGridRows+2 in column StaticHorizGridCols reads block (0, 2).
        /// </summary>
        private void RedrawHorizontalCell(int columnIndex, int rowIndex)
        {
            int horizInfoIndex = columnIndex - StaticHorizGridCols;
            int index = rowIndex - StaticHorizGridRows;
            HorizontalGrid[rowIndex, columnIndex] = CreateCell(advertisingGridView.GetBlock(horizInfoIndex, index));
            HorizontalGrid.InvalidateCell(new Position(rowIndex, columnIndex));
        }

        /// <summary>
        /// Records the vertical selection and scroll value, selects mp if it is not already
        /// selected, reloads its phonograms, and releases its editor lock under the key "name_id".
        /// If the release fails, an error is shown and the method returns before any restore step.
        /// Otherwise MediaPlanForm is shown modally and its changes are merged.
        /// </summary>
        private void OpenMediaplan(MediaPlan mp)
        {
            RangeRegion region = VerticalGrid.Selection.GetSelectionRegion();

            int top = VerticalGrid.VScrollBar.Value;
            var result = false;
            string lockName = string.Format("{0}_{1}", mp.Name, mp.Id);
            try
            {
                using (new HourGlassCursor())
                {
                    MediaPlan selected = GetSelectedMediaPlan();
                    if (selected == null || selected != mp)
                    {
                        SelectMediaplan(mp);
                    }
                    mp.ReloadPhonograms();

                    result = MultiLockEditorObject.Unlock(lockName);
                    if (!result)
                    {
                        MessageBox.Show(Resources.Str_AdvertisingMpUnlockErr, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    MediaPlanForm mediaPlanForm = new MediaPlanForm(CurrentComponent, mp, false);
                    mediaPlanForm.ShowDialog();

                    MergeChanges(mp);
                }
            }
            finally
            {
                // The lock is taken again only if it was released, and this also happens when the
                // dialog or the merge throws.
                if (result)
                {
                    MultiLockEditorObject.AddToLock(lockName);
                }
            }

            // The earlier active cell is restored unless it was at (0,0). The filters are applied
            // again and the saved scroll value is put back last.
            SetVisibleStateForAllCells(true);
            if (region.Any())
            {
                int row = region.First().Start.Row;
                int column = region.First().Start.Column;
                if (row != 0 || column != 0)
                {
                    VerticalGrid.Selection.MoveActiveCell(row, column);
                }
            }

            VisibleCellsByFilters();
            VerticalGrid.VScrollBar.Value = top;
        }

        /// <summary>
        /// Opens the selected media plan from the toolbar and does nothing when no plan is
        /// selected.
        /// </summary>
        private void changeMediaplanToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
            {
                return;
            }

            OpenMediaplan(mediaPlan);
        }

        /// <summary>
        /// Double-clicking the media plan grid opens the selected plan in the same way as the
        /// toolbar button.
        /// </summary>
        private void OnMediaplanGridDoubleClick(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
            {
                return;
            }

            OpenMediaplan(mediaPlan);
        }
    }
}
