/*
 * Provides the spot-editing, conflict-display and keyboard handling of the advertising schedule
 * form, working on a horizontal grid of blocks by date and a vertical grid of one day's blocks.
 * GetSelectedGridBlock turns the selection of either grid into a (column, row) pair, and
 * GetGridBlock resolves that pair to a block. Edits go through advertisingGridView and are
 * followed by a redraw of the affected vertical row and horizontal cell. Copy and paste go through
 * GridBlocksBuffer, and MergeChanges reapplies unsaved spots and blocks after a data reload.
 * Hovering feeds the conflict list and a spot tooltip; ConflictsList.Tag, ToolTip.Tag and
 * TooltipTimer record what is shown, so it is not rebuilt on every mouse move.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using storm.controls;
using storm.controls.planningGrid;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;

using MediaPlanner.Utilities;
using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;
using MediaPlanner.Properties;
using MediaPlanner.Forms;
using MediaPlanner.DataAccess;
using Wintellect.PowerCollections;
using Position = SourceGrid.Position;

namespace MediaPlanner.Forms
{
    public partial class AdvertisingScheduleForm : Form, IAdvertisingScheduleEditor
    {
        /// <summary>
        /// Applies a spot action to a spot of the selected media plan in the active horizontal
        /// block. With exactly one matching spot the action runs at once; otherwise a small context
        /// menu lists the plan's spots and the action runs when one is clicked.
        /// </summary>
        private void CheckItem(ShortCutType type)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null) return;

            // Handlers attached on an earlier call are detached before the old items are dropped,
            // so each call starts from an empty menu.
            foreach (ToolStripMenuItem item in HorizontalGridSmallContextMenu.Items)
            {
                item.Click -= new EventHandler(SpotItem_Click);
            }
            HorizontalGridSmallContextMenu.Items.Clear();

            Pair<int, int> selectedBlock = GetSelectedGridBlock(HorizontalGrid);
            GridBlock gridBlock = GetGridBlock(selectedBlock);
            if (gridBlock == null) return;

            // Only spots of the plan selected in the media plan list are offered. Spots of other
            // plans in the same block are skipped.
            List<ReferenceSet<Phonogram>.ReferenceItem> items = new List<ReferenceSet<Phonogram>.ReferenceItem>();
            foreach (ReferenceSet<Phonogram>.ReferenceItem reference in gridBlock.Phonograms)
            {
                if (reference.Value.MediaPlan != mediaPlan) continue;
                items.Add(reference);
            }

            if (items.Count == 1)
            {
                // This item is never added to the menu; it only carries the action and the spot
                // through Tag, so SpotItem_Click can be reused directly.
                ToolStripMenuItem item = new ToolStripMenuItem(items[0].Value.PlanIdentifier);
                item.Tag = new Pair<ShortCutType, ReferenceSet<Phonogram>.ReferenceItem>(type, items[0]);
                SpotItem_Click(item, EventArgs.Empty);
                return;
            }

            foreach (ReferenceSet<Phonogram>.ReferenceItem reference in items)
            {
                ToolStripMenuItem item = new ToolStripMenuItem(reference.Value.PlanIdentifier);
                item.Tag = new Pair<ShortCutType, ReferenceSet<Phonogram>.ReferenceItem>(type, reference);
                item.Click += new EventHandler(SpotItem_Click);
                HorizontalGridSmallContextMenu.Items.Add(item);
            }
            HorizontalGridSmallContextMenu.Show(HorizontalGrid, ContextMenuPosition);
        }

        /// <summary>
        /// Performs the action stored in the clicked item's Tag on its spot. The block is read
        /// again from the current horizontal selection at click time, not at the moment the menu
        /// was built.
        /// </summary>
        private void SpotItem_Click(object sender, EventArgs e)
        {
            Pair<int, int> selectedBlock = GetSelectedGridBlock(HorizontalGrid);
            GridBlock gridBlock = GetGridBlock(selectedBlock);
            if (gridBlock == null) return;

            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item == null) return;

            Pair<ShortCutType, ReferenceSet<Phonogram>.ReferenceItem> values =
                            (Pair<ShortCutType, ReferenceSet<Phonogram>.ReferenceItem>)item.Tag;

            switch (values.First)
            {
                case ShortCutType.PlaySpot:
                    PlayPhonogram(values.Second.Value);
                    break;
                // Removal is refused for a locked plan, and the method returns before the redraw.
                // The other actions do not check the lock.
                case ShortCutType.RemoveSpot:
                    if (IsObjectLocked(values.Second.Value.MediaPlan.Id)) return;
                    advertisingGridView.RemoveSpot(gridBlock, values.Second);
                    break;
                case ShortCutType.ReleaseSpot:
                    advertisingGridView.SetPhonogramReleased(gridBlock, values.Second, true);
                    break;
                case ShortCutType.UnreleaseSpot:
                    advertisingGridView.SetPhonogramReleased(gridBlock, values.Second, false);
                    break;
                // Passing null instead of true or false lets SetPhonogramReleased decide the new
                // released state itself.
                case ShortCutType.ReleaseUnreleaseSpot:
                    advertisingGridView.SetPhonogramReleased(gridBlock, values.Second, null);
                    break;
                case ShortCutType.MakeSpotBonus:
                    advertisingGridView.SetSpotBonusState(gridBlock, values.Second, true);
                    break;
                case ShortCutType.RemoveBonusSpot:
                    advertisingGridView.SetSpotBonusState(gridBlock, values.Second, false);
                    break;
                case ShortCutType.BindToClock:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.ClockBound);
                    break;
                case ShortCutType.Unbound:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.Unbound);
                    break;
                case ShortCutType.PlaceFirst:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.FirstInBlock);
                    break;
                case ShortCutType.PlaceSecond:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.SecondInBlock);
                    break;
                case ShortCutType.PlaceThird:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.ThirdInBlock);
                    break;
                case ShortCutType.PlaceLast:
                    advertisingGridView.SetSpotPlacement(gridBlock, values.Second, TrailerPlacementMethod.LastInBlock);
                    break;
            }

            // The pair's Second is the row and First the column, so the vertical grid is redrawn
            // by row and the horizontal grid by (column, row).
            RedrawVerticalGridRows(new List<int> { selectedBlock.Second });
            RedrawHorizontalCell(selectedBlock.First, selectedBlock.Second);
        }

        /// <summary>
        /// Returns (column, row) of the active cell, or (-1, -1) when the given grid has no active
        /// position or is neither grid. For the vertical grid, the column is the horizontal column
        /// of CurrentDate, and the vertical row index is used as is. The code therefore treats row
        /// indexes as shared by both grids.
        /// </summary>
        private Pair<int, int> GetSelectedGridBlock(Grid grid)
        {
            int columnSelected = -1;
            int rowSelected = -1;

            if (HorizontalGrid == grid && HorizontalGrid.Selection.ActivePosition != Position.Empty)
            {
                columnSelected = HorizontalGrid.Selection.ActivePosition.Column;
                rowSelected = HorizontalGrid.Selection.ActivePosition.Row;
            }

            if (VerticalGrid == grid && VerticalGrid.Selection.ActivePosition != Position.Empty)
            {
                columnSelected = GetHorizontalGridColumnIndexByDate(CurrentDate);
                rowSelected = VerticalGrid.Selection.ActivePosition.Row;
            }
            return new Pair<int, int>(columnSelected, rowSelected);
        }

        /// <summary>
        /// Copies the selected horizontal cells of the selected plan into GridBlocksBuffer.
        /// MultiLocal plans are not copied.
        /// </summary>
        private void SpotsCopy()
        {
            if (HorizontalGrid.Selection.ActivePosition == Position.Empty) return;

            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null) return;

            Pair<int, int> selectedBlock = GetSelectedGridBlock(HorizontalGrid);
            GridBlock gridBlock = GetGridBlock(selectedBlock);
            if (gridBlock == null) return;

            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
            {
                return;
            }

            RangeRegion selectedCells = HorizontalGrid.Selection.GetSelectionRegion();
            var positions = selectedCells.GetCellsPositions();

            List<CellLocationTwice> locations = new List<CellLocationTwice>();
            foreach (Position position in positions)
            {
                // Grid positions are turned into data locations by subtracting the fixed rows and
                // columns. CellLocation takes the row first.
                CellLocation location = new CellLocation(position.Row - StaticHorizGridRows, position.Column - StaticHorizGridCols);
                locations.Add(new CellLocationTwice(location, location));
            }

            // Sorts column by column, then by row inside a column. For example (row 3, col 0),
            // (row 1, col 1), (row 2, col 0) become (2,0), (3,0), (1,1).
            locations.Sort(delegate(CellLocationTwice cell1, CellLocationTwice cell2)
            {
                if (cell1.mappingLocation.Column != cell2.mappingLocation.Column) 
                    return cell1.mappingLocation.Column.CompareTo(cell2.mappingLocation.Column);
                return cell1.mappingLocation.Row.CompareTo(cell2.mappingLocation.Row);
            });

            GridBlocksBuffer.CopyCells(gridBlock, mediaPlan, locations, 1);
        }

        /// <summary>
        /// Pastes the buffered cells at the active horizontal cell for the selected plan.
        /// appendType decides how pasted spots combine with existing ones; the keyboard handlers
        /// pass Rewrite.
        /// </summary>
        private void SpotsPaste(GridBlocksXmlFormat.AppendType appendType)
        {
            if (HorizontalGrid.Selection.ActivePosition == Position.Empty) return;

            MediaPlan selectedMediaPlan = GetSelectedMediaPlan();
            if (selectedMediaPlan == null) return;

            // MultiLocal plans and locked plans are left unchanged, with no message.
            if (selectedMediaPlan.PlanType == MediaPlanType.MultiLocal) return;
            if (IsObjectLocked(selectedMediaPlan.Id)) return;

            Pair<int, int> selectedBlock = GetSelectedGridBlock(HorizontalGrid);
            GridBlock gridBlock = GetGridBlock(selectedBlock);

            if (advertisingGridView.IsBlockFail(gridBlock))
            {
                MessageBox.Show(Resources.Str_BlockNotFound,
                                Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (advertisingGridView.IsDayClosed(gridBlock))
            {
                MessageBox.Show(Resources.Str_CanNotAddSpotToClosedDay,
                                Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The target is the active cell converted to data coordinates. The plan's current spot
            // list is handed over as a new list.
            GridBlocksBuffer.PasteCells(advertisingGridView, selectedMediaPlan, MediaplanSpots[selectedMediaPlan.Id].ToList(),
                                        new CellLocation(selectedBlock.Second - StaticHorizGridRows, selectedBlock.First - StaticHorizGridCols),
                                        appendType);

            // Only the active cell's row and cell are redrawn here.
            RedrawVerticalGridRows(new List<int> { selectedBlock.Second });
            RedrawHorizontalCell(selectedBlock.First, selectedBlock.Second);
        }

        /// <summary>
        /// Reloads the form's data and then lays the selected plan's unsaved work back onto it.
        /// Spots with id zero are re-added, and the blocks reported as modified are merged back.
        /// </summary>
        private void MergeChanges(MediaPlan mediaPlan)
        {
            int selectedRow = -1;
            // The selected row of the media plan list is remembered by index and selected again
            // after the rebuild, which repopulates that list.
            if (AdvertisingMediaplansGrid.SelectedRows.Count > 0)
            {
                selectedRow = AdvertisingMediaplansGrid.SelectedRows[0].Index;
            }

            List<Phonogram> planSpotList = new List<Phonogram>(mediaPlan.Phonograms);
            List<Phonogram> addedList = MediaplanSpots[mediaPlan.Id].ToList();
            // Spots whose Id is zero are taken as new. They are collected before the rebuild, like
            // the modified block set below, because RebuildFormAndUpdateData reloads the form's
            // data.
            var newSpots = addedList.FindAll(delegate(Phonogram spot)
            {
                return spot.Id == 0;
            });

            Set<GridBlock> changedList = advertisingGridView.GetModifiedBlocks();

            // The plan's entry is removed first, so any entry present after the rebuild comes from
            // the rebuild. The ContainsKey checks below cover the case where it does not come
            // back.
            MediaplanSpots.Remove(mediaPlan.Id);

            RebuildFormAndUpdateData(currentDate);

            if (selectedRow != -1)
            {
                AdvertisingMediaplansGrid.SelectRow(selectedRow);
            }

            // Добавление в выбранный план
            short spotIndex = MediaplanSpots.ContainsKey(mediaPlan.Id) ? (short)MediaplanSpots[mediaPlan.Id].Count : (short)0;
            // New spots are numbered after the plan's reloaded spots. With 4 reloaded spots, two
            // new spots get PlanNumber 5 and 6.
            foreach (Phonogram spot in newSpots)
            {
                spot.PlanNumber = ++spotIndex;
                AddPhonogram(mediaPlan.Id, spot);
            }

			List<Phonogram> phonograms = MediaplanSpots.ContainsKey(mediaPlan.Id) ? 
                MediaplanSpots[mediaPlan.Id].ToList() : 
                new List<Phonogram>();

            // The merge gets the plan's spots after re-adding, or an empty list when the plan has
            // none.
            advertisingGridView.MergeChangedBlocks(mediaPlan, phonograms, changedList);
            RedrawAllHorizontalCells();
            RedrawVerticalGridRows(true);
        }

        #region ConflictList

        /// <summary>
        /// Stops the timer, sets its interval back to 5000 ms, forgets the spot last shown and
        /// hides the tooltip. After this call the next hover over any spot shows a tooltip again.
        /// </summary>
        private void ResetTooltipTimer()
        {
            TooltipTimer.Stop();
            TooltipTimer.Interval = 5000;

            VerticalGrid.ToolTip.Tag = null;
            VerticalGrid.ToolTip.Hide(VerticalGrid);
        }

        /// <summary>
        /// Shows name, duration, media plan, contractor and manager of the spot under the cursor in
        /// the vertical grid. Any cell that does not carry a spot reference resets the tooltip.
        /// </summary>
        private void ShowTooltipInformation(ICell cellUnderCursor, Point location)
        {
            Cell cell = (Cell)cellUnderCursor;
            if (cell == null)
            {
                ResetTooltipTimer();
                return;
            }

            if (cell.Tag == null)
            {
                ResetTooltipTimer();
                return;
            }

            if (!(cell.Tag is ReferenceSet<Phonogram>.ReferenceItem))
            {
                ResetTooltipTimer();
                return;
            }

            ReferenceSet<Phonogram>.ReferenceItem spotReference = (ReferenceSet<Phonogram>.ReferenceItem)cell.Tag;

            // The manager name falls back to "<unknown>" when the plan's contractor has no
            // responsible manager or the name is empty.
            string managerName = "<unknown>";
            if (spotReference.Value != null &&
                spotReference.Value.MediaPlan.Covenantee.ResponsibleManager != null &&
                !string.IsNullOrEmpty(spotReference.Value.MediaPlan.Covenantee.ResponsibleManager.FullName))
            {
                managerName = spotReference.Value.MediaPlan.Covenantee.ResponsibleManager.FullName;
            }

            string tooltipText = string.Format(
                            "{0}: {1}\n{2}: {3}{4}\n{5}: {6}\n{7}: {8}\n{9}: {10}",
                            Resources.Str_Name, string.IsNullOrEmpty(spotReference.Value.Text) ? "<unknown>" : spotReference.Value.Text,
                            Resources.Str_Duration, (spotReference.Value != null) ? spotReference.Value.Duration : 0, Resources.Str_SecondsIdentifier,
                            Resources.Str_MediaPlan, (spotReference.Value != null) ? spotReference.Value.MediaPlan.Name : "<unknown>",
                            Resources.Str_Contractor, (spotReference.Value != null) ? spotReference.Value.MediaPlan.Covenantee.Name : "<unknown>",
                            Resources.Str_Manager, managerName);

            // The tooltip is shown again only for a different spot or after the timer has stopped.
            // Hovering over one spot therefore shows it at most once per 5 s, and each showing
            // lasts 1500 ms, 20 pixels right of and below the cursor.
            if (VerticalGrid.ToolTip.Tag != spotReference || !TooltipTimer.Enabled)
            {
                ResetTooltipTimer();
                TooltipTimer.Start();
                VerticalGrid.ToolTip.Tag = spotReference;
                VerticalGrid.ToolTip.Show(tooltipText, VerticalGrid, location.X + 20, location.Y + 20, 1500);
            }
        }

        /// <summary>
        /// The tick resets the tooltip state, which also stops the timer, so it fires once per
        /// start.
        /// </summary>
        private void OnTooltipTimerTick(object sender, EventArgs e)
        {
            ResetTooltipTimer();
        }


        /// <summary>
        /// Fills ConflictsList for the cell under the cursor. A vertical cell with a spot shows
        /// that spot's conflicts plus the block's common ones. A horizontal cell with conflicts
        /// shows the block's conflicts without duplicates. Any other cell shows one summary line
        /// with the day's total.
        /// </summary>
        private void ShowConflictsInformation(ICell cellUnderCursor)
        {
            if (cellUnderCursor != null && cellUnderCursor is VerticalGridCell)
            {
                GridBlockConflicts blockConflict = ((VerticalGridCell)cellUnderCursor).GetGridBlockConflicts();
                if (blockConflict != null && cellUnderCursor.Tag != null && cellUnderCursor.Tag is ReferenceSet<Phonogram>.ReferenceItem)
                {
                    ReferenceSet<Phonogram>.ReferenceItem spot = cellUnderCursor.Tag as ReferenceSet<Phonogram>.ReferenceItem;

                    // Spot conflicts are looked up by the hash code of the spot's Phonogram, while
                    // the list is tagged with the reference's Id.
                    List<ConflictBlock> resultConflicts = blockConflict.GetConflictsListByKey(spot.Value.GetHashCode());
                    resultConflicts.AddRange(blockConflict.GetCommonConflictsList());

                    UpdateConflictList(spot.Id, resultConflicts, false);
                    return;
                }
            }
            else if (cellUnderCursor != null && cellUnderCursor is HorizontalGridCell)
            {
                HorizontalGridCell curCell = (HorizontalGridCell)cellUnderCursor;

                GridBlockConflicts blockConflict = curCell.GetGridBlockConflicts();
                // A horizontal cell whose block has no conflicts falls through to the summary
                // line.
                if (blockConflict != null && blockConflict.GetConflictsCount() > 0)
                {
                    GridBlock gridBlock = curCell.Tag as GridBlock;
                    if (gridBlock != null)
                    {
                        UpdateConflictList(gridBlock.Id, blockConflict, true);
                    }

                    return;
                }
            }

            // This tag marks the summary line. When the summary is already the only item, the list
            // is not rebuilt, so its count stays as first shown until another list replaces it.
            string tag = "CmnConflicts";
            if (ConflictsList.Items.Count == 1 && tag == (string)ConflictsList.Items[0].Tag)
            {
                return;
            }

            ConflictsList.Items.Clear();
            // Clearing the list's Tag makes the next spot or block list rebuild even if it has the
            // id shown before the summary.
            ConflictsList.Tag = null;
            ListViewItem newItem = new ListViewItem(string.Format(Resources.Str_CommonConflictsCount, GetAllConflictsInCurrentDay()));
            newItem.Tag = tag;

            ConflictsList.Items.Add(newItem);
        }

        private void UpdateConflictList(int tag, GridBlockConflicts conflicts, bool onlyUniqConflict)
        {
            UpdateConflictList(tag, conflicts.GetConflictsList(), onlyUniqConflict);
        }

        /// <summary>
        /// Sums the conflict counts of every row of the horizontal grid as returned by
        /// GetHorizontalCell. Rows without a HorizontalGridCell add nothing.
        /// </summary>
        private int GetAllConflictsInCurrentDay()
        {
            int result = 0;

            for (int i = 0; i < HorizontalGrid.RowsCount; i++)
            {
                ICell cell = GetHorizontalCell(i);
                if (cell == null) continue;
                if (!(cell is HorizontalGridCell)) continue;

                GridBlockConflicts conflictsBlock = ((HorizontalGridCell)cell).GetGridBlockConflicts();
                if (conflictsBlock != null)
                {
                    result += conflictsBlock.GetConflictsCount();
                }
            }

            return result;
        }

        /// <summary>
        /// Builds 13×13 icons for the conflict types that the settings mark visible, keyed by the
        /// conflict's name. UpdateConflictList uses the same ToString key as image key, so
        /// conflicts of other types, or with no icon, show without an image.
        /// </summary>
        private void SetImageCollectionForListView()
        {
            ImageList images = new ImageList();
            images.ImageSize = new Size(13, 13);
            images.TransparentColor = Color.Magenta;
            foreach (ConflictValue visibleConflict in CurrentComponent.Settings.VisibleConflicts)
            {
                Bitmap bitmap = GridBlockConflictIcon.GetIcon(visibleConflict.Conflict);
                if (bitmap != null) images.Images.Add(visibleConflict.Conflict.ToString(), bitmap);
            }
            ConflictsList.SmallImageList = images;
        }

        /// <summary>
        /// Linear search by item text. It is used for the duplicate check, so a list of n conflicts
        /// costs about n² comparisons.
        /// </summary>
        private bool ConflictContains(string key)
        {
            foreach (ListViewItem item in ConflictsList.Items)
            {
                if (item.Text == key) return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces the list with the given conflicts, tagged with the spot or block id. A null
        /// list only clears the items. With onlyUniqConflict, a conflict whose full description is
        /// already listed is skipped.
        /// </summary>
        private void UpdateConflictList(int tag, List<ConflictBlock> conflicts, bool onlyUniqConflict)
        {
            if (conflicts == null)
            {
                ConflictsList.Items.Clear();
                return;
            }

            // The list's Tag holds the id of the spot or block last shown, so the list is not
            // rebuilt while the cursor stays over it. A spot id and a block id that are equal
            // would also count as a match. The summary branch clears this Tag.
            if (ConflictsList.Tag != null && (int)ConflictsList.Tag == tag)
            {
                return;
            }

            ConflictsList.Items.Clear();
            ConflictsList.Tag = tag;

            foreach (ConflictBlock conflictBlock in conflicts)
            {
                // The duplicate check compares FullDescription only, so two conflicts of different
                // types with the same text count as one.
                if (onlyUniqConflict && ConflictContains(conflictBlock.FullDescription)) continue;

                ListViewItem newItem = new ListViewItem(conflictBlock.FullDescription, conflictBlock.ConflictType.ToString());
                ConflictsList.Items.Add(newItem);
            }
        }
        #endregion

        #region GridMenuActions

        /// <summary>
        /// Ctrl+Insert and Ctrl+C copy, and Shift+Insert and Ctrl+V paste over existing spots.
        /// KeyData includes the modifiers, so other combinations go to the component's shortcut
        /// handler as an int key code.
        /// </summary>
        private void OnHorizontalGridPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Control | Keys.Insert:
                case Keys.Control | Keys.C:
                    SpotsCopy();
                    break;
                case Keys.Shift | Keys.Insert:
                case Keys.Control | Keys.V:
                    SpotsPaste(GridBlocksXmlFormat.AppendType.Rewrite);
                    break;
                default:
                    CurrentComponent.CallShortcutEvent(ShortcutId, (int)e.KeyData);
                    break;
            }
        }

        #region Vertical Grid

        /// <summary>
        /// The standard copy and paste keys call the vertical grid's own handlers, and three
        /// Ctrl+Shift keys open spot properties, open a plan or select a plan. Other keys are
        /// looked up as configured shortcuts.
        /// </summary>
        private void OnVerticalGridPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            Keys keyData = e.KeyData;
            switch (keyData)
            {
                case Keys.Control | Keys.Insert:
                case Keys.Control | Keys.C:
                    CopyVGSpots_Click(sender, EventArgs.Empty);
                    break;
                case Keys.Shift | Keys.Insert:
                case Keys.Control | Keys.V:
                    PasteVGSpots_Click(sender, EventArgs.Empty);
                    break;
                case Keys.Control | Keys.Shift | Keys.P:
                    OpenActiveSpotProperty();
                    break;
                case Keys.Control | Keys.Shift | Keys.O:
                    OpenMediaplanItem_Click(sender, EventArgs.Empty);
                    break;
                case Keys.Control | Keys.Shift | Keys.S:
                    SelectMediaplan_Click(sender, EventArgs.Empty);
                    break;
                default:
                    MpShortcut shortcut = CurrentComponent.GetShortcutByKeyCode(ShortcutId, (int)e.KeyData);
                    // Keys with no configured shortcut are ignored.
                    if (shortcut == null) return;

                    switch (shortcut.ShortCutType)
                    {
                        // The two filter shortcuts flip their toolbar button and reapply the
                        // filters, so the key and the button stay in step.
                        case ShortCutType.ShowOnlyFilledRows:
                            onlyFilledRowsBtn.Checked = !onlyFilledRowsBtn.Checked;
                            VisibleCellsByFilters();
                            break;
                        case ShortCutType.ShowOnlyEventsWithConflicts:
                            showConflictButton.Checked = !showConflictButton.Checked;
                            VisibleCellsByFilters();
                            break;
                        default:
                            // Other shortcuts go to VerticalGridCallEvent with the shortcut object
                            // as sender.
                            VerticalGridCallEvent(shortcut, EventArgs.Empty);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// A spot can be added to the focused cell only if it exists, is not Closed and does not
        /// already hold a spot. A cell with a null Tag passes.
        /// </summary>
        private bool CanSpotAddToVerticalGrid()
        {
            ICell focusedCell = VerticalGrid[VerticalGrid.Selection.ActivePosition];
            if (focusedCell == null) return false;
            if (focusedCell.Tag is CellState && (CellState)focusedCell.Tag == CellState.Closed) return false;
            if (focusedCell.Tag is ReferenceSet<Phonogram>.ReferenceItem) return false;
            return true;
        }

        private void EnableVerticalGridToolStripButtons(bool enable)
        {
            addSpotToVerticalGrid.Enabled = enable;
            removeSpotFromVerticalGrid.Enabled = enable;
            playSpotInVerticalGrid.Enabled = enable;
            openSpotPropertiesOnVerticalGrid.Enabled = enable;
            openMediaplanForSpotOnVerticalGrid.Enabled = enable;
        }

        /// <summary>
        /// Enables the vertical toolbar by the focused cell's Tag. A missing cell, a null Tag or
        /// Closed leave all buttons disabled. Empty enables only add. A spot enables all but add,
        /// and any other Tag enables all five.
        /// </summary>
        private void UpdateVerticalGridToolStripButtons()
        {
            EnableVerticalGridToolStripButtons(false);

            ICell focusedCell = VerticalGrid[VerticalGrid.Selection.ActivePosition];
            if (focusedCell == null) return;

            if (focusedCell.Tag == null) return;
            if (focusedCell.Tag is CellState && (CellState)focusedCell.Tag == CellState.Closed) return;

            if (focusedCell.Tag is CellState && (CellState)focusedCell.Tag == CellState.Empty)
            {
                addSpotToVerticalGrid.Enabled = true;
                return;
            }

            EnableVerticalGridToolStripButtons(true);

            if (focusedCell.Tag is ReferenceSet<Phonogram>.ReferenceItem)
            {
                addSpotToVerticalGrid.Enabled = false;
            }
        }

        private void addSpotToVerticalGrid_Click(object sender, EventArgs e)
        {
            if (!CanSpotAddToVerticalGrid()) return;
            AddSpot(VerticalGrid);
        }

        /// <summary>
        /// Removes the focused spot unless its plan is locked. The block comes from the vertical
        /// selection, so its column is the one for CurrentDate.
        /// </summary>
        private void removeSpotFromVerticalGrid_Click(object sender, EventArgs e)
        {
            ReferenceSet<Phonogram>.ReferenceItem currentSpot = GetActiveCellSpot();
            if (currentSpot == null) return;
            if (IsObjectLocked(currentSpot.Value.MediaPlan.Id)) return;

            Pair<int, int> selectedBlock = GetSelectedGridBlock(VerticalGrid);
            GridBlock gridBlock = GetGridBlock(selectedBlock);
            if (gridBlock == null) return;

            // Redraws and toolbar updates happen only when RemoveSpot reports success. The toolbar
            // is refreshed because the focused cell no longer holds the spot.
            if (advertisingGridView.RemoveSpot(gridBlock, currentSpot))
            {
                RedrawVerticalGridRows(new List<int> { selectedBlock.Second });
                RedrawHorizontalCell(selectedBlock.First, selectedBlock.Second);
                UpdateVerticalGridToolStripButtons();
            }
        }

        private void playSpotInVerticalGrid_Click(object sender, EventArgs e)
        {
            ReferenceSet<Phonogram>.ReferenceItem currentSpot = GetActiveCellSpot();
            if (currentSpot == null) return;
            PlayPhonogram(currentSpot.Value);
        }

        private void openSpotPropertiesOnVerticalGrid_Click(object sender, EventArgs e)
        {
            OpenActiveSpotProperty();
        }

        private void openMediaplanForSpotOnVerticalGrid_Click(object sender, EventArgs e)
        {
            ReferenceSet<Phonogram>.ReferenceItem currentSpot = GetActiveCellSpot();
            if (currentSpot == null) return;
            OpenMediaplan(currentSpot.Value.MediaPlan);
        }
        #endregion

        /// <summary>
        /// Applies the settings dialog by rebuilding the form with the default number of days.
        /// Unsaved changes are saved first when the user answers OK; answering Cancel skips the
        /// save and still rebuilds.
        /// </summary>
        private void SettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MediaplanSettings dialog = new MediaplanSettings(CurrentComponent);
            if (DialogResult.OK != dialog.ShowDialog()) return;

            if (ContainsChanges)
            {
                DialogResult result = MessageBox.Show(Resources.Str_UpdateHorizontalGridQuestion,
                                                      Resources.Str_SaveChangesTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK)
                {
                    SaveChanges();
                    // A failed save keeps the changes, so the rebuild that would drop them is
                    // skipped.
                    if (ContainsChanges)
                        return;
                }
            }

            // DaysCount must be set before the rebuild so the new period is used.
            DaysCount = CurrentComponent.Settings.MediaPlanDefaultPeriodView;
            RebuildFormAndUpdateData(CurrentDate);
        }
        #endregion
    }
}
