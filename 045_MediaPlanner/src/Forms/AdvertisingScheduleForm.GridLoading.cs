/*
 * Builds and refreshes the advertising schedule form: which menu commands each edit state allows,
 * the media plan list with its lock state, the day grids, saved layout settings and the save
 * prompt. RebuildFormAndUpdateData drives a refresh. It reloads the media plan table into
 * MediaPlansBindingSource and marks locked plans read-only. It then replaces advertisingGridView
 * with a view over a fresh MediaGrid, builds and fills the horizontal and vertical grids, and
 * hides rows by the toolbar filters. The bound DataTable is shared state:
 * GetMediaPlanAttributeValues and CheckMediaplansOnloaded read it, so they only see current data
 * after LoadMediaplansGrid has run. GetSelectedMediaPlan keeps each fetched plan in
 * LoadedMediaplans for reuse.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using MediaPlanner.ObjectModel;
using MediaPlanner.ObjectModel.GridCells;

using MediaPlanner.Properties;
using MediaPlanner.Utilities;


using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Controllers;
using DevAge.Drawing;

using D3API.Common.Window;

namespace MediaPlanner.Forms
{
    public partial class AdvertisingScheduleForm
    {
		#region Методы класса

        /// <summary>
        /// Fills menuItemsAvailable with the commands allowed in each edit state. ShortCutType and
        /// AdditionalMenuItems values sit in the same lists, which is why the lists hold Object
        /// rather than one enum type.
        /// </summary>
        private void FillAvailableMenuItemsState()
        {
            // While a spot is being added, only cancel, grid paging and pasting a spot are
            // offered.
            menuItemsAvailable[MenuItemsAvailableState.Addition] = new List<Object>(new Object[] {
                            ShortCutType.Cancel,
                            ShortCutType.PreviousGridPage,
                            ShortCutType.NextGridPage,
                            AdditionalMenuItems.PasteSpot});

            // Read state: copying, paging and opening or selecting a plan and its spot properties,
            // with no command that changes spots.
            menuItemsAvailable[MenuItemsAvailableState.Read] = new List<Object>(new Object[] {
                            ShortCutType.Copy, 
                            ShortCutType.PreviousGridPage,
                            ShortCutType.NextGridPage,
                            AdditionalMenuItems.OpenMediaplan,
                            AdditionalMenuItems.SelectMediaplan,
                            AdditionalMenuItems.SpotProperties});

            // Write state: every spot editing command plus CopySpots and PositionCap.
            menuItemsAvailable[MenuItemsAvailableState.Write] = new List<Object>(new Object[] {
                            ShortCutType.Add,
                            ShortCutType.Edit,
                            ShortCutType.Copy, 
                            ShortCutType.Cut,
                            ShortCutType.Paste,
                            ShortCutType.Delete,
                            ShortCutType.Undo,
                            ShortCutType.Redo,
                            ShortCutType.SpotPlus,
                            ShortCutType.SpotMinus,
                            ShortCutType.MoveSpotUp,
                            ShortCutType.MoveSpotDown,
                            ShortCutType.MoveSpotLeft,
                            ShortCutType.MoveSpotRight,
                            ShortCutType.PreviousGridPage,
                            ShortCutType.NextGridPage,
                            AdditionalMenuItems.CopySpots,
                            AdditionalMenuItems.OpenMediaplan,
                            AdditionalMenuItems.SelectMediaplan,
                            AdditionalMenuItems.SpotProperties,
                            AdditionalMenuItems.PositionCap
                            });

            // Multiple-selection write state: the same as Write except Add, Edit and CopySpots,
            // which are left out.
            menuItemsAvailable[MenuItemsAvailableState.MultWrite] = new List<Object>(new Object[] {
                            ShortCutType.Copy,
                            ShortCutType.Cut,
                            ShortCutType.Paste,
                            ShortCutType.Delete,
                            ShortCutType.Undo,
                            ShortCutType.Redo,
                            ShortCutType.SpotPlus,
                            ShortCutType.SpotMinus,
                            ShortCutType.MoveSpotUp,
                            ShortCutType.MoveSpotDown,
                            ShortCutType.MoveSpotLeft,
                            ShortCutType.MoveSpotRight,
                            ShortCutType.PreviousGridPage,
                            ShortCutType.NextGridPage,
                            AdditionalMenuItems.OpenMediaplan,
                            AdditionalMenuItems.SelectMediaplan,
                            AdditionalMenuItems.SpotProperties,
                            AdditionalMenuItems.PositionCap
                            });
        }
        
              
        /// <summary>
        /// Rebuilds every grid for the current network and schedule. currentDate picks the day
        /// column whose largest spot count sets how many rows the vertical grid gets.
        /// </summary>
        private void RebuildFormAndUpdateData(DateTime currentDate)
        {
            // This runs before the null check, so the day checker is stopped even when the method
            // then returns early.
            AbortDayChecker();

            // With no network or schedule the method leaves the grids, the toolbar and the change
            // flag as they were.
            if (AdvertisingNetwork == null || AdvertisingSchedule == null)
                return;

            EnableVerticalGridToolStripButtons(false);
            // A rebuild clears the pending-changes flag and disables Apply.
            IndicateChanges(false);

            // Stays true for the whole rebuild and is set back to false just before the filters
            // are applied at the end.
            RebuildProcessData = true;

            NetworkNameTextbox.Text = AdvertisingNetwork.Name;
            ScheduleNameTextbox.Text = AdvertisingSchedule.Name; 
            int daysCount = DaysCount; 
            // The end is exclusive and lies daysCount whole days after the begin. With 7 days and
            // a begin at midnight of some day D, the end is midnight of D+7, which
            // GetGridBlockIndexByDate uses as its reference point.
            AdvertisingDateEnd = AdvertisingDateBegin + TimeSpan.FromDays(daysCount);

            // Locks are released first, then the plan table is reloaded, then locks are taken for
            // the new set. CheckMediaplansOnloaded refreshes readOnlyMediaplansId from the freshly
            // bound table before LockMediaplans runs.
            UnlockMediaplans();
            LoadMediaplansGrid();
            if (CheckMediaplansOnloaded())
                LockMediaplans();

            // With no rows selected, GetSelectedMediaPlan returns null, so spots are loaded with
            // no selected plan.
            AdvertisingMediaplansGrid.ClearSelection();
            LoadMediaplanSpots(GetSelectedMediaPlan(), OnlySelectedMediaplanSpots);
            
            MediaGrid advertisingGrid = new MediaGrid(CurrentComponent, AdvertisingNetwork);
            advertisingGrid.Schedule = AdvertisingSchedule;
            // The new grid starts with no blocks.
            advertisingGrid.ClearBlocks();
            
            // The old view's handler is detached before the view is replaced, so block changes
            // from the old view no longer reach this form.
            if (advertisingGridView != null)
            {
                advertisingGridView.BlockChanged -= OnGridViewBlockChanged;
            }

            // This reads the binding source, so it has to come after LoadMediaplansGrid.
            UpdateAttributeValueColors();

            advertisingGridView = new AdvertisingGridView(this, advertisingGrid, AdvertisingDateBegin, AdvertisingDateEnd, 1);
            advertisingGridView.BlockChanged += OnGridViewBlockChanged;

            advertisingGridView.ClosedDays = CurrentComponent.DataAccessor.GetClosedDays(AdvertisingNetwork.Id);
            
            // The new view gets the four status filters again, taken from the toolbar buttons'
            // current state.
            UpdateMediaPlansGridFilter(MediaPlanStatus.Reserved, armourMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Approved, approveMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.ToAir, airMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Blocked, blockedMpBtnFilter.Checked);

            // Attributes with CheckConflicts set are registered for conflict checks. Without user
            // attribute settings the list stays empty after the clear.
            advertisingGridView.ClearCheckedAttributes();
            if (CurrentComponent.Settings.UserAttributeSettings != null)
            {
                advertisingGridView.AddCheckedAttributesIds(CurrentComponent.Settings.UserAttributeSettings.Where(x => x.CheckConflicts).Select(x => x.AttributeId));
            }

            // The same clear-then-fill pattern applies to attributes whose DisallowConflicts is
            // set.
            advertisingGridView.ClearCheckedDisallowDuplicateAttributes();
            if (CurrentComponent.Settings.UserAttributeSettings != null)
            {
                advertisingGridView.AddCheckedDisallowDuplicateAttributesIds(CurrentComponent.Settings.UserAttributeSettings.Where(x => x.DisallowConflicts).Select(x => x.AttributeId));
            }

            SetCurrentOccupationStateToGridView();

            CreateHorizontalGrid(AdvertisingDateBegin, daysCount);
            // The column for currentDate comes from GetGridBlockIndexByDate. If that day holds at
            // most 5 spots, the vertical grid is built for 5.
            int maxSpotsCount = advertisingGridView.GetMaxSpotsCountInColumn(GetGridBlockIndexByDate(currentDate)); //max count of spots in column
            
            CreateVerticalGrid(maxSpotsCount);

            // The grids are filled only after both have been created with their final sizes.
            LoadGrid(currentDate, daysCount, maxSpotsCount);

            AdvertisingMediaplansGrid.Invalidate();
            HorizontalGrid.Invalidate();
            VerticalGrid.Invalidate();

            SetGridSelection();
            
            StartVerticalGridChecker();

            // The conflicts color box is shown only when it has items and background colors come
            // from attributes.
            colorComboBoxConflicts.Visible = colorComboBoxConflicts.ItemCount != 0 && CurrentComponent.Settings.BackgroundColorFromAttribute;
            
            advertisingGridView.UpdateSpotsDefaultState();
            // RebuildProcessData is cleared before the filters run, so VisibleCellsByFilters works
            // on a finished view.
            RebuildProcessData = false;

            VisibleCellsByFilters();
        }  

        /// <summary>
        /// Update attribute colors in Db for current Network\Schedule
        /// </summary>
        private void UpdateAttributeValueColors()
        {
            // A null result means the binding source holds no DataTable, and then nothing is sent.
            // An empty table gives an empty sequence, which is still sent.
            var attr = GetMediaPlanAttributeValues();
            if (attr != null)
            {
                CurrentComponent.DataAccessor.UpdateAttributeValueColors(GetMediaPlanAttributeValues());
            }
        }

        /// <summary>
        /// Returns the list of attribute values of loaded mediaplans (after loading from Db)
        /// </summary>
        private IEnumerable<PhonogramAttributeValue> GetMediaPlanAttributeValues()
        {
            // The `as` cast yields null rather than throwing when the data source is not a
            // DataTable.
            DataTable lMediaPlansDataTable = this.MediaPlansBindingSource.DataSource as DataTable;

            if (lMediaPlansDataTable == null)
                return null;

            List<MediaPlan> mediaPlans = new List<MediaPlan>();

            foreach (System.Data.DataRow row in lMediaPlansDataTable.Rows)
            {
                // Each row's id column has to hold a boxed int, or this cast throws.
                int planId = ((int)row["id"]);

                // Each plan is fetched from the data accessor. Ids for which no plan comes back
                // are skipped.
                MediaPlan lNewMediaPlan = CurrentComponent.DataAccessor.GetMediaPlan(planId, true);
                if (lNewMediaPlan != null)
                {
                    mediaPlans.Add(lNewMediaPlan);
                }
            }

            // For each attribute used by any phonogram this collects the attribute's full list of
            // values, not only the values assigned. Distinct then drops repeats when several
            // phonograms share an attribute.
            return mediaPlans
                .SelectMany(x => x.Phonograms)
                .SelectMany(x => x.Attributes.Values)
                .SelectMany(x => x.Attribute.Values)
                .Distinct();
        }

        private void StartVerticalGridChecker()
        {
            // Old conflicts are always cleared. A new check starts only when commercial-match
            // conflicts are enabled in the visible-conflicts setting.
            verticalGridChecker.ResetConflicts();
            if (GridBlockConflicts.IsConflictVisible(CurrentComponent.Settings.VisibleConflicts, Conflicts.CommercialMatch))
                verticalGridChecker.StartCheck();
        }

        private void IndicateChanges(bool value)
        {
            // The flag and the Apply button are always set together, so Apply is enabled exactly
            // when changes are pending.
            ContainsChanges = value;
            ApplyBtn.Enabled = value;
        }
    
        private void LoadLayout()
        {
            ExternalSettings programSettings = CurrentComponent.SettingsNode;
            if (programSettings == null)
                return;

            object lLayoutValue;

            //system settings
            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Advertisement.ToString()));
            if (lLayoutValue != null)
                advertisingBlocksBtn.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Music.ToString()));
            if (lLayoutValue != null)
                musicBlocksBtn.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.News.ToString()));
            if (lLayoutValue != null)
                newsBlocksBtn.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Show.ToString()));
            if (lLayoutValue != null)
                showBlocksBtn.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Undefined.ToString()));
            if (lLayoutValue != null)
                untypedBlocksBtn.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Reserved.ToString()));
            // Unlike the block buttons, each status filter gets a default when its key is missing:
            // only ToAir defaults to checked.
            armourMpBtnFilter.Checked = lLayoutValue != null ? Convert.ToBoolean(lLayoutValue) : false;

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Approved.ToString()));
            approveMpBtnFilter.Checked = lLayoutValue != null ? Convert.ToBoolean(lLayoutValue) : false;

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.ToAir.ToString()));
            airMpBtnFilter.Checked = lLayoutValue != null ? Convert.ToBoolean(lLayoutValue) : true; //в эфир

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Blocked.ToString()));
            blockedMpBtnFilter.Checked = lLayoutValue != null ? Convert.ToBoolean(lLayoutValue) : false;
            
            // обновить таблицу
            UpdateMediaPlansGridFilter(MediaPlanStatus.Reserved, armourMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Approved, approveMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.ToAir, airMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Blocked, blockedMpBtnFilter.Checked);
            
            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, "onlyFilledRows"));
            if (lLayoutValue != null)
                onlyFilledRowsBtn.Checked = Convert.ToBoolean(lLayoutValue);
            
            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, "showOnlyConflicts"));
            if (lLayoutValue != null)
                showConflictButton.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, "showOnlySelectedMediaplanSpots"));
            // One stored value sets both the filter property and its toolbar button.
            if (lLayoutValue != null)
                OnlySelectedMediaplanSpots = filterSpotsButton.Checked = Convert.ToBoolean(lLayoutValue);

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, "StatusFiltersToolStripMenuItem"));
            if (lLayoutValue != null)
            {
                StatusFiltersToolStripMenuItem.Checked = Convert.ToBoolean(lLayoutValue);
                // When the menu item's state is restored, the status filter panel is shown or
                // hidden to match it.
                ShowStatusFilters(StatusFiltersToolStripMenuItem.Checked);
            }

            lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}", SettingsPath, "BlockFiltersToolStripMenuItem"));
            if (lLayoutValue != null)
            {
                BlockFiltersToolStripMenuItem.Checked = Convert.ToBoolean(lLayoutValue);
                ShowBlockFilters(BlockFiltersToolStripMenuItem.Checked);
            }

            //user settings
            WindowStateData.LoadWndState(this, programSettings.Container, string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "WindowState"));
            
            // Conversion errors and values the splitters reject are swallowed. The first failure
            // skips the remaining splitters in this block, which then keep their designer
            // distances.
            try
            {
                lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "MainSplitContainerLayout"));
                if (lLayoutValue != null)
                    MainContainer.SplitterDistance = Convert.ToInt32(lLayoutValue);

                lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "LeftSplitContainerLayout"));
                if (lLayoutValue != null)
                    LeftSplitContainer.SplitterDistance = Convert.ToInt32(lLayoutValue);

                lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "RightSplitContainerLayout"));
                if (lLayoutValue != null)
                    RightSplitContainer.SplitterDistance = Convert.ToInt32(lLayoutValue);
            }
            catch
            {
            }

            // If no width is stored or it cannot be read, the column is 600 wide.
            int columnWidth = 600;
            try
            {
                lLayoutValue = programSettings.GetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "ConflictColumnWidth"));
                if (lLayoutValue != null)
                    columnWidth = Convert.ToInt32(lLayoutValue);
            }
            catch
            {
            }
            // The single conflicts column is created here. SaveLayout reads Columns[0], so
            // LoadLayout has to run before SaveLayout.
            ConflictsList.Columns.Add(Properties.Resources.Str_ConflictsList, columnWidth);

            CurrentComponent.LoadFilterState(AdvertisingMediaplansGrid);
            // принудительно запускаем обработчик изменения состояния фильтров, чтобы обновить таблицу
            OnMediaplanListColumnFilterUsed(AdvertisingMediaplansGrid, EventArgs.Empty);

            // The form's own plan filter is registered under the key "ext_filter", next to the
            // column filters restored above.
            AdvertisingMediaplansGrid.UpdateExternalFilters("ext_filter", MediaplanGridFilter);
        }

        /// <summary>
        /// Writes the same keys LoadLayout reads. Booleans are stored as 0 or 1, and LoadLayout's
        /// Convert.ToBoolean turns any nonzero value back into true.
        /// </summary>
        private void SaveLayout()
        {
            ExternalSettings programSettings = CurrentComponent.SettingsNode;
            if (programSettings == null)
                return;

            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Advertisement.ToString()), Convert.ToInt32(advertisingBlocksBtn.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Music.ToString()), Convert.ToInt32(musicBlocksBtn.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.News.ToString()), Convert.ToInt32(newsBlocksBtn.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Show.ToString()), Convert.ToInt32(showBlocksBtn.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, GridBlockType.Undefined.ToString()), Convert.ToInt32(untypedBlocksBtn.Checked));

            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Reserved.ToString()), Convert.ToInt32(armourMpBtnFilter.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Approved.ToString()), Convert.ToInt32(approveMpBtnFilter.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.ToAir.ToString()), Convert.ToInt32(airMpBtnFilter.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, MediaPlanStatus.Blocked.ToString()), Convert.ToInt32(blockedMpBtnFilter.Checked));

            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, "onlyFilledRows"), Convert.ToInt32(onlyFilledRowsBtn.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, "showOnlyConflicts"), Convert.ToInt32(showConflictButton.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, "StatusFiltersToolStripMenuItem"), Convert.ToInt32(StatusFiltersToolStripMenuItem.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, "BlockFiltersToolStripMenuItem"), Convert.ToInt32(BlockFiltersToolStripMenuItem.Checked));
            programSettings.SetValue(string.Format("{0}\\{1}", SettingsPath, "showOnlySelectedMediaplanSpots"), Convert.ToInt32(filterSpotsButton.Checked));

            programSettings.SetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "MainSplitContainerLayout"), MainContainer.SplitterDistance);
            programSettings.SetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "LeftSplitContainerLayout"), LeftSplitContainer.SplitterDistance);
            programSettings.SetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "RightSplitContainerLayout"), RightSplitContainer.SplitterDistance);

            WindowStateData.SaveWndState(this, programSettings.Container, string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "WindowState"));

            // Requires the column that LoadLayout adds, or indexing Columns[0] throws.
            programSettings.SetValue(string.Format("{0}\\{1}\\{2}", SettingsPath, CurrentComponent.LogginUserId, "ConflictColumnWidth"), ConflictsList.Columns[0].Width);

            // save filter state
            CurrentComponent.SaveFilterState(AdvertisingMediaplansGrid);
        }

        /// <summary>
        /// Returns true when the caller may go on (changes saved, discarded or none), and false
        /// when the user cancels the dialog or the save fails.
        /// </summary>
        private bool DoSaveChanges(CommitedOperations commitedOperations)
        {
            // With nothing pending the caller may always go on.
            if (ContainsChanges)
            {                                   
                // When no setting exists for this operation, the user is asked, as if the
                // operation were marked used.
                CommitedOperation lOpCommited = CurrentComponent.Settings.GetCommitedOperationByType(commitedOperations);               
                bool isCommitedUsed = lOpCommited != null ? lOpCommited.OperationUsed : true;               

                // A tab switch whose operation is not marked used returns at once. The changes are
                // neither saved nor discarded and stay pending.
                if (commitedOperations == CommitedOperations.TabSwitch && !isCommitedUsed)
                    return true;

                // Any other unmarked operation saves without asking. Success is judged by whether
                // ContainsChanges is false afterwards.
                if (commitedOperations != CommitedOperations.TabSwitch && !isCommitedUsed)
                {
                    SaveChanges();
                    return !ContainsChanges;
                }

                // Yes saves, No discards and lets the caller go on, and Cancel, or closing the
                // box, returns false.
                DialogResult saveChanges = MessageBox.Show(Resources.Str_SaveChangesText, Resources.Str_SaveChangesTitle, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (saveChanges == DialogResult.Yes)
                {
                    SaveChanges();
                    return !ContainsChanges;
                }
                else if (saveChanges == DialogResult.No)
                {
                    ResetChanges();
                    return true;
                }
                return false;
            }
            return true;
        }
                
        private void LoadMediaplansGrid()
        {
            // The payment color column name is set before the new table is bound.
            PaymentWay.ColorColumnName = "PaymentColor";
            // Binding is suspended while the data source is replaced; during that time
            // GetSelectedMediaPlan returns null.
            this.MediaPlansBindingSource.SuspendBinding();
            // The table covers the network, the schedule and the date span, with times of day
            // dropped.
            DataTable mediaPlanDataTable = CurrentComponent.DataAccessor.CreateMediaPlanTableView(AdvertisingNetwork, AdvertisingSchedule, AdvertisingDateBegin.Date, AdvertisingDateEnd.Date);
            this.MediaPlansBindingSource.DataSource = mediaPlanDataTable;
            this.MediaPlansBindingSource.ResumeBinding();  

            // If the name column is missing, rows keep the order the table has.
            DataGridViewColumn sortColumn = AdvertisingMediaplansGrid.Columns["mediaplanNameColumn2"];
            if (sortColumn != null)
            {
                AdvertisingMediaplansGrid.Sort(sortColumn, ListSortDirection.Ascending);
            }
        }
          
        private int GetGridBlockIndexByDate(DateTime date)
        {
            // Counts whole days back from the exclusive end. With DaysCount 7, the begin date
            // gives 7 - 7 = 0 and begin + 3 days gives 3. Begin + 3 days 12 hours leaves 3.5 days,
            // Days truncates that to 3, and the index is 4. The end itself gives 7, one past the
            // last block.
            return DaysCount - (AdvertisingDateEnd - date).Days;
        }

        private int GetHorizontalGridColumnIndexByDate(DateTime date)
        {
            int startColumn = StaticHorizGridCols;
            // Block indexes are shifted right past the fixed leading columns. With 2 fixed
            // columns, block 0 is column 2.
            return startColumn + GetGridBlockIndexByDate(date);
        }

       
        /// <summary>
        /// Each view row maps to one row in each grid, offset by that grid's fixed header rows.
        /// Both grids are switched together so their rows stay aligned.
        /// </summary>
        private void SetVisibleStateForAllCells(bool show = true)
        {
            for (int rowIndex = 0; rowIndex < advertisingGridView.RowsCount; rowIndex++)
            {
                int horizRowIndex = rowIndex + StaticHorizGridRows;
                int vertRowIndex = rowIndex + StaticVerticalGridRows;

                HorizontalGrid.Rows.ShowRow(horizRowIndex, show);
                VerticalGrid.Rows.ShowRow(vertRowIndex, show);
            }
        }

        private void VisibleCellsByFilters()
        {
            // Every row is first shown again, so a row hidden by an earlier filter setting comes
            // back when that filter no longer applies.
            SetVisibleStateForAllCells();

            var visibleBlockTypes = GetVisibleBlockTypes();

            for (int rowIndex = 0; rowIndex < advertisingGridView.RowsCount; rowIndex++)
            {
                int horizRowIndex = rowIndex + StaticHorizGridRows;
                int vertRowIndex = rowIndex + StaticVerticalGridRows;

                // The block in the first day column decides whether the whole row is shown, for
                // every day.
                GridBlock block = advertisingGridView.GetBlock(0, rowIndex);
                // A row with no block in the first column is always hidden.
                if (block == null)
                {
                    HorizontalGrid.Rows.ShowRow(horizRowIndex, false);
                    VerticalGrid.Rows.ShowRow(vertRowIndex, false);
                    continue;
                }

                bool blockTypeVisibility = visibleBlockTypes.Contains(block.Type);
                bool blockContentVisibility = true;
                // When only filled rows are wanted, a block with no phonograms hides its row.
                if (onlyFilledRowsBtn.Checked && block.Phonograms.Count == 0)
                {
                    blockContentVisibility = false;
                }

                bool conflictVisibility = true;

                if (showConflictButton.Checked)
                {
                    // Conflicts are read from the row's first block cell. If that cell is not a
                    // HorizontalGridCell, or returns no conflicts, the row stays visible.
                    ICell titleCell = HorizontalGrid[horizRowIndex, StaticHorizGridCols];
                    if (titleCell != null && titleCell is HorizontalGridCell)
                    {
                        GridBlockConflicts conflicts = (titleCell as HorizontalGridCell).GetGridBlockConflicts();
                        if (conflicts != null && !conflicts.ConflictExists())
                        {
                            conflictVisibility = false;
                        }
                    }
                }

                // A row is shown only when all three filters pass.
                bool blockVisibility = blockTypeVisibility && blockContentVisibility && conflictVisibility;

                HorizontalGrid.Rows.ShowRow(horizRowIndex, blockVisibility);
                VerticalGrid.Rows.ShowRow(vertRowIndex, blockVisibility);
                
                bool isBlockFirstInHour = IsBlockFirstInHour(0, rowIndex);

                // When the grid is split by hour, every cell in both grids gets the hour border
                // state, hidden rows included.
                if (CurrentComponent.Settings.SplitGridByHour)
                {
                    for (int colIndex = 0; colIndex < HorizontalGrid.ColumnsCount; colIndex++)
                    {
                        SplitCellWithTopBorderStyle(HorizontalGrid[horizRowIndex, colIndex] as SourceGrid.Cells.Cell, isBlockFirstInHour);
                    }

                    for (int colIndex = 0; colIndex < VerticalGrid.ColumnsCount; colIndex++)
                    {
                        SplitCellWithTopBorderStyle(VerticalGrid[vertRowIndex, colIndex] as SourceGrid.Cells.Cell, isBlockFirstInHour);
                    }
                }
            }

            // Row heights are recalculated after the visibility changes.
            UpdateCellHeight(true);
        }
    
        /// <summary>
        /// Records which loaded plans are locked by others. Each plan's lock key has the form
        /// 'prepared name_id', in single quotes, with the name passed through
        /// LockEditor.PrepareObject.
        /// </summary>
        private bool CheckMediaplansOnloaded()
        {
            List<string> mediaPlanLockSet = new List<string>();

            // The direct cast requires the data source to be a DataTable or null; any other type
            // throws here.
            DataTable lMediaPlansDataTable = (DataTable)this.MediaPlansBindingSource.DataSource;

            if (lMediaPlansDataTable == null)
                return true;

            foreach (System.Data.DataRow row in lMediaPlansDataTable.Rows)
            {
                int planId = ((int)row["id"]);
                string planName = ((string)row["name"]);

                mediaPlanLockSet.Add(string.Format("'{0}_{1}'", LockEditor.PrepareObject(planName), planId));
            }

            // With no rows the method returns before readOnlyMediaplansId is cleared, so earlier
            // entries remain.
            if (mediaPlanLockSet.Count == 0)
                return true;

            List<LockedMediaplan> lockedMediaPlans = CurrentComponent.DataAccessor.GetLockedMediaplans(mediaPlanLockSet);
            
            // The read-only list is cleared before the no-locks return, so plans whose locks were
            // released become editable again.
            readOnlyMediaplansId.Clear();
            if (lockedMediaPlans.Count == 0)
                return true;

            // A second pass matches locks to rows by id. For each locked plan the owner is written
            // into the row's editor_name column, which the plan list displays, and the lock is
            // added to the read-only list.
            foreach (DataRow row in lMediaPlansDataTable.Rows)
            {
                int planId = (int)row["id"];
                // If several locks share an id, only the first one found is used.
                int index = lockedMediaPlans.FindIndex(obj => obj.Id == planId);

                if (index != -1)
                {
                    LockedMediaplan lockMediaplan = lockedMediaPlans[index];
                    row["editor_name"] = lockMediaplan.Owner;
                    readOnlyMediaplansId.Add(lockMediaplan);
                }
            }

            // Every path returns true, so the caller always goes on to lock the plans.
            return true;
        }
        
        public MediaPlan GetSelectedMediaPlan()
        {
            // Returns null when no row is selected or while binding is suspended during a reload.
            if (AdvertisingMediaplansGrid.SelectedRows.Count < 1 || MediaPlansBindingSource.IsBindingSuspended)
                return null;

            // Only the first selected row counts when several are selected.
            int selectId = (int)AdvertisingMediaplansGrid.SelectedRows[0].Cells[mediaPlanIdColumn.Name].Value;

            // Each plan is fetched once and then served from LoadedMediaplans. A null returned by
            // the accessor is cached too and is not fetched again.
            if (!LoadedMediaplans.ContainsKey(selectId))
            {
                LoadedMediaplans.Add(selectId, CurrentComponent.DataAccessor.GetMediaPlan(selectId, true));
            }

            return LoadedMediaplans[selectId];
        }
              
		#endregion
    }

}
