/*
 * Partial code of the media plan form that syncs the form with plan status changes, builds the
 * media grid view when a schedule is assigned, and manages the trailer (phonogram) list and its
 * broadcast assignment and filter. SetSchedule and SetScheduleWithCancelation funnel into
 * SetMediaGrid, which builds mediaGridView and mediaGridHelper once, applies settings and filters,
 * and subscribes the form to the view's change events. Those event handlers, the status logic and
 * the trailer buttons then share mediaGridView, currentStatus and the showVersions selection,
 * where index 0 means version 0 and any other index means version 1. Handlers that use
 * mediaGridView or mediaGridHelper without a null check depend on SetMediaGrid having built them
 * first.
 */
namespace MediaPlanner.Forms {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using D23API.Broadcasts;
    using D23API.Broadcasts.Models;
    using Solrovan.Sys;
    using MediaPlanner.ObjectModel;
    using MediaPlanner.Properties;
    using storm.controls;
    using storm.controls.planningGrid;
    using Wintellect.PowerCollections;
    using MediaPlanner.Utilities;
    using System.Reflection;
    
    public partial class MediaPlanForm : System.Windows.Forms.Form, IMediaPlanEditor, IEditForm {
        
        /// <summary>
        /// Syncs the form with a status the plan already has: crossing the Reserved threshold upward
        /// creates version 1, crossing it downward deletes it. currentStatus holds the previous
        /// status and is only updated once every check has passed. Returns false when the user
        /// cancels or an overflow alert blocks the change, leaving the UI and currentStatus as they
        /// were.
        /// </summary>
        private bool ApplyNewStatus() {
            // The overflow check only applies when the new status is Reserved, and only once a
            // grid view has been built. It comes before any version change, so a refused change
            // leaves the grid as it was.
            if ((this.mediaPlan.Status == MediaPlanStatus.Reserved) 
                        && ((this.mediaGridView != null) 
                        && this.mediaGridView.CheckAnyBlockHaveOverflow())) {
                // The overflow rule comes from the grid's own component settings, not from this
                // form's component field.
                MediaPlannerComponentSettings settings = mediaGridView.MediaGrid.Component.Settings;
                // When the setting is off, an overflowing block is tolerated and the status change
                // goes on to the version checks below.
                if (settings.DisallowChangeStateToReservedWithOverflowBlock)
                {
                    mediaGridView.MediaGrid.Component.SendAlert(String.Format(Resources.AlertAnyBlockOverflow, mediaPlan.Name));
                    return false;
                }
            }
            // Status values are compared by their short underlying value, so the order of the enum
            // members decides which statuses count as at or past Reserved.
            if (((short)(this.mediaPlan.Status) >= (short)(MediaPlanStatus.Reserved)) 
                        && ((short)(this.currentStatus) < (short)(MediaPlanStatus.Reserved))) {
                // Example: currentStatus None and new status Reserved crosses the threshold
                // upward, so version 1 is made from the grid.
                this.mediaGridView.MakeVersion(1);
                this.component.WriteLog(string.Format("@ Change mediaplan version @ Mediaplan={0}({1}), Version=1", 
                                /*0*/ this.mediaPlan.Id, 
                                /*1*/ this.mediaPlan.Name), Actions.MediaPlanMakeVersion);
            }
            else if (((short)(this.mediaPlan.Status) < (short)(MediaPlanStatus.Reserved)) 
                        && ((short)(this.currentStatus) >= (short)(MediaPlanStatus.Reserved))) {
                // Dropping below Reserved throws away version 1, so the user must confirm with OK; any
                // other answer cancels the whole status change.
                if ((MessageBox.Show(Resources.Str_VersionDeleteWarning, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)) {
                    // Returning here skips every UI update and the currentStatus assignment, so a
                    // later call still sees the old status as the previous one.
                    return false;
                }
                this.mediaGridView.DeleteVersion(1);
                this.component.WriteLog(string.Format("@ Change mediaplan version @ Mediaplan={0}({1}), Version=0", 
                                /*0*/ this.mediaPlan.Id, 
                                /*1*/ this.mediaPlan.Name), Actions.MediaPlanChangeVersion);
            }
            // The plan name can only be edited while the status is neither Closed nor Blocked.
            this.mediaplanNameTextBox.ReadOnly = ((this.mediaPlan.Status == MediaPlanStatus.Closed) || (this.mediaPlan.Status == MediaPlanStatus.Blocked));
            // None and Agreed show version 0; every other status shows version 1, matching the
            // version created or deleted above.
            this.showVersions.SelectedIndex = ((this.mediaPlan.Status == MediaPlanStatus.None) 
                        || (this.mediaPlan.Status == MediaPlanStatus.Agreed)) ? 0 : 1;

            // Tariff scale and amount discount can only be changed on a local plan whose status is
            // None.
            changeTariffScaleButton.Enabled = (mediaPlan.Status == MediaPlanStatus.None) && (mediaPlan.PlanType == MediaPlanType.Local);
            adjustAmountDiscountButton.Enabled = (mediaPlan.Status == MediaPlanStatus.None) && (mediaPlan.PlanType == MediaPlanType.Local);
            // The version selector is hidden for None and Agreed, and even when shown the user can
            // only switch versions in Extended mode.
            this.versionSelectionPanel.Visible = (this.mediaPlan.Status != MediaPlanStatus.Agreed) 
                        && (this.mediaPlan.Status != MediaPlanStatus.None);
            this.versionSelectionPanel.Enabled = this.mediaPlan.Mode == MediaPlanMode.Extended;
            this.SetAllowedStatuses();
            // Recorded only now, after every check has passed, so the next call compares against
            // the status that was actually applied.
            this.currentStatus = mediaPlan.Status;
            // Runs after showVersions.SelectedIndex has been set above, so it sees the version
            // chosen for the new status.
            ApplyVersion();
            uiEvents.PushEvent(UiEvents.UpdateCost);
            return true;
        }

    
        private void ChangeAtSelection()
        {
            // Any index other than 0 selects version 1.
            int version = (this.showVersions.SelectedIndex == 0) ? 0 : 1;
            this.mediaGridHelper.ChangeAtSelection(this, component, version);
            this.verticalViewGrid.UpdateGrid(mediaGridView);
        }
        /// <summary>
        /// Walks every day of the plan period and reports each phonogram the grid could not place
        /// in a block.
        /// </summary>
        private void CheckInvalidBlocks() {
            // The checked version follows the version panel: version 1 while the panel is visible,
            // version 0 otherwise.
            bool visible = (versionSelectionPanel.Visible == true);
            foreach(DateTime date in MediaPlannerUtils.EachDay(mediaPlan.BeginDate, mediaPlan.EndDate))
            {
                // Each day's block list is disposed as soon as that day has been checked.
                using(GridBlockList blocks = mediaGridView.MediaGrid[date])
                {
                    foreach (GridBlockList.InvalidSpotInfo info in blocks.InvalidPhonograms)
                    {
                        // Only spots of the displayed version that belong to this plan are
                        // reported; spots of other plans sharing the grid are ignored.
                        if ((info.Spot.Version == ((visible) ? 1 : 0)) && (info.Spot.Value.MediaPlan == this.mediaPlan))
                        {
                            // The format arguments are in the order date, channel name, spot text
                            // and plan name, not in the order they appear in the message.
                            this.component.CallbackTable.SendMessage(EVT_LOG_TYPE.EVT_ERROR, String.Format ("Cannot find grid block for phonogram \"{2}\" beginning at {0} on channel {1} mediaplan {3}", info.SpotDate, info.Spot.Value.MediaPlan.Network.Name, info.Spot.Value.Text, info.Spot.Value.MediaPlanName ));
                        }
                    }
                }
            }
        }
           
        /// <summary>
        /// Assigns the schedule and sets up the grid without letting the user cancel the build;
        /// false is returned only for a null schedule.
        /// </summary>
        public bool SetSchedule(Schedule schedule)
        {
            if (schedule == null)
            {
                MessageBox.Show(Resources.Str_ScheduleIsNull, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            using (new HourGlassCursor())
            {
                // The plan's schedule is only reassigned when it differs from the current one.
                if (mediaPlan.Schedule != schedule)
                {
                    mediaPlan.Schedule = schedule;
                }

                SetTariffScale(mediaPlan.TariffScale);
                // Passing false means the build cannot be cancelled, so the result is not checked
                // here.
                SetMediaGrid(mediaPlan.Network, false);
                InitScrollBar();
                // A new plan has no stored spots, so the invalid block check only runs for an
                // existing plan.
                if (!mediaPlan.IsNew())
                {
                    CheckInvalidBlocks();
                }
            }

            return true;
        }

        /// <summary>
        /// Same steps as SetSchedule, but the grid build can be cancelled; canceled tells the
        /// caller whether false came from cancelling rather than from a null schedule.
        /// </summary>
        public bool SetScheduleWithCancelation(Schedule schedule, out bool canceled)
        {
            canceled = false;

            if (schedule == null)
            {
                MessageBox.Show(Resources.Str_ScheduleIsNull, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            using (new HourGlassCursor())
            {
                if (mediaPlan.Schedule != schedule)
                {
                    mediaPlan.Schedule = schedule;
                }

                SetTariffScale(mediaPlan.TariffScale);
                // A false result here means BuildWithProgress returned no view, and the remaining
                // setup is skipped.
                if (!SetMediaGrid(mediaPlan.Network, true))
                {
                    canceled = true;
                    return false;
                }

                InitScrollBar();
                if (!mediaPlan.IsNew())
                {
                    CheckInvalidBlocks();
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the grid view once; when a view already exists it returns true at once, so a
        /// later schedule change does not rebuild the grid.
        /// </summary>
        private bool SetMediaGrid(Network network, bool allowCancel)
        {
            if (mediaGridView != null)
            {
                return true;
            }

            MediaGrid grid = component.GetMediaGrid(network);
            // Blocks are cleared before building so the new view starts from an empty grid.
            grid.ClearBlocks();
            mediaGridView = MediaGridView.BuildWithProgress(grid, mediaPlan, this, beginPeriodPicker.Value, endPeriodPicker.Value, allowCancel);
            // A null view leaves mediaGridView null, so a later call will try to build it again.
            if (mediaGridView == null)
            {
                return false;
            }
            
            // The helper is created right after the view because the steps below use it, and it is
            // given the form's window handle as an int.
            mediaGridHelper = new MediaPlanner.ObjectModel.MediaGridHelper(component, planningGrid, mediaGridView, Handle.ToInt32());
            mediaGridHelper.RefreshGridColors();
            AdjustAddParameters();
            tariffication.SetMediaGrid(mediaGridView);
            decrementTrailes = new DecrementTrailers(mediaGridView);
            UpdateMediaPlanPeriod();
            mediaGridView.MediaGridViewType = MediaGridView.MediaGridType.MediaplanGrid;

            // Conflict-checked attributes are reset and refilled from settings, taking only
            // attributes with CheckConflicts set; if UserAttributeSettings is null the list stays
            // empty.
            mediaGridView.ClearCheckedAttributes();
            if (component.Settings.UserAttributeSettings != null)
            {
                mediaGridView.AddCheckedAttributesIds(component.Settings.UserAttributeSettings
                .Where(x => x.CheckConflicts).Select(x => x.AttributeId));
            }
            // The disallowed-duplicate attribute list is rebuilt the same way from attributes with
            // DisallowConflicts set.
            mediaGridView.ClearCheckedDisallowDuplicateAttributes();
            if (component.Settings.UserAttributeSettings != null)
            {
                mediaGridView.AddCheckedDisallowDuplicateAttributesIds(component.Settings.UserAttributeSettings
                .Where(x => x.DisallowConflicts).Select(x => x.AttributeId));
            }
            mediaGridView.ClosedDays = component.DataAccessor.GetClosedDays(network.Id);

            // The initial filters mirror the toolbar toggles for block types and for hiding empty
            // rows and columns.
            MediaGridFilterSet filterSet = new MediaGridFilterSet();
            filterSet[GridBlockType.Advertisement] = this.advertisingBlocksBtn.Checked;
            filterSet[GridBlockType.Music] = this.musicBlocksBtn.Checked;
            filterSet[GridBlockType.News] = this.newsBlocksBtn.Checked;
            filterSet[GridBlockType.Show] = this.showBlocksBtn.Checked;
            filterSet[GridBlockType.Undefined] = this.untypedBlocksBtn.Checked;
            filterSet.HideEmptyRows = this.onlyFilledRowsBtn.Checked;
            filterSet.HideEmptyColumns = this.onlyFilledColumnsBtn.Checked;
            mediaGridView.Filters.AddRange(filterSet);

            // Handlers are attached only after the view is fully configured, so the setup above
            // raises no form updates.
            mediaGridView.BlockContentChanged += new MediaBlockEventHandler(mediaGridView_BlockChanged);
            mediaGridView.MetadataChanged += new EventHandler(mediaGridView_MetadataChanged);
            mediaGridView.Changed += new EventHandler(mediaGridView_Changed);
            mediaGridView.CostChanged += new EventHandler(mediaGridView_CostChanged);
            mediaGridView.OnBeforeSpotChanged += new BeforeSpotChanged(OnBeforeSpotChanged);

            // Calls the version selector handler directly so the view adopts the version currently
            // selected in showVersions.
            showVersions_SelectionChangeCommitted(this, EventArgs.Empty);
            planningGrid.MediaPlan = mediaGridView;
            ChangeBlockOccupation();
            verticalViewGrid.UpdateGrid(mediaGridView);
            SetVerticalGridCursorPosition(planningGrid.ActiveCell);
            // Stores the bonused spot count as it stands when the grid is built.
            OldBonusedSpotsCount = mediaGridView.GetSpotsCount(MediaGridView.SpotsCountFlags.Bonused);
            UpdateSpotsCount();

            return true;
        }

        /// <summary>
        /// RowMapping and ColumnMapping map a displayed index to a grid index; this finds the
        /// displayed index for a grid index, or -1 when it is not shown. Example: mapping [4, 2, 7]
        /// with mapIndex 7 gives 2.
        /// </summary>
        private int GetUnMapGridIndex(int mapIndex, List<int> mapping)
        {
            return mapping.IndexOf(mapIndex);
        }

        private void OnVerticalGridCursorPositionChanged(int row, int column)
        {
            row = GetUnMapGridIndex(row, new List<int>(planningGrid.RowMapping));
            column = GetUnMapGridIndex(column, new List<int>(planningGrid.ColumnMapping));
            // A row or column hidden by the filters has no displayed index, and then the active
            // cell is left as it is.
            if (row == -1 || column == -1)
            {
                return;
            }

            planningGrid.ActiveCell = new CellLocation(row, column);
        }

        /// <summary>
        /// Allows a spot change when version 0 is shown, or when version 1 is shown and the user
        /// has the EditMediaPlanVersion right.
        /// </summary>
        private bool OnBeforeSpotChanged()
        {
            if (!(showVersions.SelectedIndex < 1 || component.CheckPermission(RIGHTS.EditMediaPlanVersion, false)))
            {
                return false;
            }

            return true;
        }

        private void mediaGridView_CostChanged(object sender, EventArgs e)
        {
            // Cached tariffication for the whole grid is dropped before a cost update is queued.
            tariffication.DiscardGrid();
            uiEvents.PushEvent(UiEvents.UpdateCost);
        }

        private void mediaGridView_Changed(object sender, EventArgs e)
        {
            // The apply button follows whether any block in the view is still modified.
            SetApplyButtonState(mediaGridView.ContainsModifiedBlocks());
            trailersGrid.Invalidate();
            uiEvents.PushEvent(UiEvents.UpdateCost);
            UpdateSpotsCount();
        }

        private void InitScrollBar()
        {
            if (this.mediaGridView != null && mediaGridView.RowsCount != 0)
            {
                int currentRow = planningGrid.ActiveCell.Row;
            }
        }

        private void mediaGridView_MetadataChanged(object sender, EventArgs e)
        {
            // Metadata changes refresh conflicts and grid data, then re-run the active cell
            // handler so cell-dependent panels catch up.
            mediaGridHelper.RefreshConflicts(conflicts);
            InitScrollBar();
            planningGrid.RefreshData();
            planningGrid_ActiveCellChanged(this, e);
        }


        private void mediaGridView_BlockChanged(object sender, MediaBlockEventArgs e)
        {
            try
            {
                // Turns the displayed active cell into grid coordinates so it can be compared with
                // the row and column in the event.
                int row = this.planningGrid.RowMapping[planningGrid.ActiveCell.Row];
                int column = this.planningGrid.ColumnMapping[planningGrid.ActiveCell.Column];
                // Conflicts and spot discounts are refreshed only when the changed block is the
                // one under the cursor.
                if ((e.Column == column) && (e.Row == row))
                {
                    mediaGridHelper.RefreshConflicts(conflicts);
                    RefreshSpotsDiscount();
                }
            }
            catch{}

            // The event column is a day offset from the view's begin date; for example begin 1
            // March with column 4 gives 5 March, and only that day's tariffication is dropped.
            System.DateTime begin = this.mediaGridView.Begin.AddDays(e.Column);
            tariffication.DiscardDay(begin);
            
            uiEvents.PushEvent(UiEvents.UpdateCost);
            verticalViewGrid.UpdateGrid(mediaGridView);
            SetVerticalGridCursorPosition(planningGrid.ActiveCell);
            SetApplyButtonState(this.mediaGridView.ContainsModifiedBlocks());
            UpdateSpotsCount();
        }
    
        private void trailersGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Every trailer action except spot replacement depends only on whether a row is
            // selected.
            bool rowSelected = this.trailersGrid.SelectedRows.Count > 0;
            changeTrailerToolStripButton.Enabled = rowSelected;
            removeTrailerToolStripButton.Enabled = rowSelected;
            playTrailerToolStripButton.Enabled = rowSelected;
            // Spot replacement also requires a plan type other than Metronew and a schedule whose
            // Id is not -1.
            changeSpotToolStripButton.Enabled = (this.mediaPlan.PlanType != MediaPlanType.Metronew
                                                && mediaPlan.Schedule.Id != -1) 
                                                && rowSelected;
            createSpotCopyToolStripButton.Enabled = rowSelected;

            if (rowSelected)
            {
                // Only the first selected row drives the grid highlight and the placement menu.
                DataGridViewRow selRow = trailersGrid.SelectedRows[0];
                Phonogram ph = (Phonogram)selRow.DataBoundItem;
                planningGrid.TrailerIndex = ph.PlanNumber;
                // The six placement items mirror the spot's placement method; for one of these six
                // values exactly one item is checked.
                clockBouncePosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.ClockBound;
                firstPosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.FirstInBlock;
                secondPosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.SecondInBlock;
                thirdPosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.ThirdInBlock;
                lastPosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.LastInBlock;
                freePosMenuItem.Checked = ph.PlacementMethod == TrailerPlacementMethod.Unbound;
                plannedDurationMenuItem.Checked = ph.UsePlannedDuration;
                // The two duration items are always opposite, so exactly one is checked.
                runtimeDurationMenuItem.Checked = !ph.UsePlannedDuration;

            }
            else
            {
                // -1 tells the planning grid that no trailer is selected.
                planningGrid.TrailerIndex = -1;
            }

            // Runs on every selection change, so an active broadcast filter follows the newly
            // selected trailer.
            ApplyBroadcastFilter();

            UpdatePlayBtnState();
        }

        public Phonogram GetPhonogram(int number)
        {
            // Returns the first phonogram with that plan number, or null when none has it.
            return phonograms.FirstOrDefault(x => x.PlanNumber == number);
        }

        public List<Phonogram> GetPhonograms()
        {
            // Built from the grid's bound rows rather than the phonograms field, so it lists what
            // the grid shows; rows with no bound item, such as the new-row placeholder, are
            // skipped.
            List<Phonogram> phList = new List<Phonogram>();
            foreach (DataGridViewRow row in trailersGrid.Rows)
            {
                Phonogram ph = (Phonogram)row.DataBoundItem;
                if (ph != null)
                {
                    phList.Add(ph);
                }
            }
            return phList;
        }

        /// <summary>
        /// Copies the bonus checkbox and the selected version into the view so that spots added
        /// next use them.
        /// </summary>
        private void AdjustAddParameters()
        {
            if (mediaGridView == null)
            {
                return;
            }
            mediaGridView.CurrentIsBonus = bonusCheckBox.Checked;
            mediaGridView.CurrentVersion = showVersions.SelectedIndex == 0 ? 0 : 1;
        }

        private void addTrailer(Tuple<SpotShowType, IBroadcast> type)
        {
            // The next plan number is one above the highest in phonograms, with MinNumber 0 as the
            // floor: numbers 1, 3 and 7 give 8, and an empty list gives 1.
            short MinNumber = 0;
            short MaxNumber = 0;
            this.mediaPlan.ReloadPhonograms();
            foreach (Phonogram ph in phonograms)
            {
                MaxNumber = Math.Max(ph.PlanNumber, MaxNumber);
            }

            short planNumber = (short)(Math.Max(MinNumber, MaxNumber) + 1);

            // ShowSpot templates load every external phonogram from the data accessor instead of
            // opening the input dialog.
            if (type.Item1.Template == SpotType.ShowSpot) { // external phonogram

                List<ExternalPhonogram> epList = component.DataAccessor.GetExternalPhonograms(this);

                foreach (IPhonogramItem ip in epList)
                {
                    Phonogram ph = new Phonogram(component);
                    // Each external item is wrapped as the only inner phonogram of a new spot.
                    ReferenceSet<IPhonogramItem>.ReferenceItem item = new ReferenceSet<IPhonogramItem>.ReferenceItem(ip, null, null, ph.InnerPhonograms.GetNewNumber());
                    ph.InnerPhonograms.Add(item);
                    // Each external spot takes the next number in turn, so three items starting at
                    // 8 get 8, 9 and 10.
                    ph.PlanNumber = planNumber++;
                    ph.MediaPlan = mediaPlan;
                    ph.CovenanteeID = mediaPlan.Covenantee.Id;
                    ph.Type = type.Item1;
                    ph.Broadcast = type.Item2;
                    ph.PlacementMethod = component.Settings.DefaultSpotPosition;
                    component.DataAccessor.UpdatePhonogramAtrributes(ph);
                    AddPhonogram(ph);
                }
                // The apply button is enabled only when at least one external spot was added.
                if (epList.Count > 0)
                {
                    SetApplyButtonState(true);
                }
            }
            else
            {
                // For other templates the user enters one spot; a null result means nothing was
                // entered and nothing changes.
                Phonogram ph = PhonogramInput.Get(component, type.Item1.Template, type.Item1.ShowType);

                if (ph != null)
                {
                    ph.MediaPlan = mediaPlan;
                    ph.CovenanteeID = mediaPlan.Covenantee.Id;
                    // The spot type is not set here, unlike the external branch.
                    ph.PlanNumber = planNumber;
                    ph.Broadcast = type.Item2;
                    ph.PlacementMethod = component.Settings.DefaultSpotPosition;
                    component.DataAccessor.UpdatePhonogramAtrributes(ph);
                    AddPhonogram(ph);
                    SetApplyButtonState(true);
                }
            }
        }

        private void changeTrailerToolStripButton_Click(object sender, EventArgs e)
        {
            if (trailersGrid.SelectedRows.Count == 0)
            {
                return;
            }
            Phonogram sourcePhonogram = (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            if (sourcePhonogram == null)
            {
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.EVT_ERROR, "Spot not exists");
                return;
            }
            // The edit dialog works on the spot's AvailableLocalSpot when it has one, but the
            // follow-up refresh is done for the selected spot itself.
            Phonogram phonogram = sourcePhonogram.AvailableLocalSpot == null ? sourcePhonogram : sourcePhonogram.AvailableLocalSpot;
            if (phonogram == null)
            {
                component.CallbackTable.SendMessage(EVT_LOG_TYPE.EVT_ERROR, "Multilocal spot not exists");
                return;
            }
      
            if (PhonogramInput.Edit(component, phonogram, this))
            {
                ChangeSpotProps(sourcePhonogram);
            }
        }

        /// <summary>
        /// Saves the edited spot's durations and attributes, applies the plan, reloads phonograms
        /// and then refreshes every view that shows spots, in that order, so each refresh sees the
        /// reloaded data.
        /// </summary>
        private void ChangeSpotProps(Phonogram ph)
        {
            component.DataAccessor.UpdatePhonogramsDuration();
            component.DataAccessor.UpdatePhonogramAtrributes(ph);
            
            ApplyChanges(false);

            MediaPlan.ReloadPhonograms();

            trailersSource.ResetBindings(false);
            planningGrid.RefreshData();
            // Passing true to SetPeriod for the same period makes the view reload spots with their
            // new durations and properties.
            mediaGridView.SetPeriod(beginPeriodPicker.Value, endPeriodPicker.Value, true);
            mediaGridHelper.RefreshConflicts(conflicts);
            uiEvents.PushEvent(UiEvents.UpdateCost);
            verticalViewGrid.UpdateGrid(mediaGridView); 
            SetVerticalGridCursorPosition(planningGrid.ActiveCell);
            
        }

        private void changeSpotToolStripButton_Click(object sender, EventArgs e)
        {
            if (trailersGrid.SelectedRows.Count == 0)
            {
                return;
            }

            Phonogram ph = (Phonogram)this.trailersGrid.SelectedRows[0].DataBoundItem;
            // The replacement dialog gets the schedule currently chosen in the combo box.
            Schedule schedule = (Schedule)this.schedulesComboBox.SelectedItem;
            var replaceSpot = new ReplaceSpot(component, ph, schedule);
            DialogResult res = replaceSpot.ShowDialog();
            if (DialogResult.OK != res)
            {
                return;
            }

            trailersSource.ResetBindings(false);

            ChangeSpotProps(ph);
            SetApplyButtonState(true);
        }

        /// <summary>
        /// Collects the filters behind the broadcast list entries in list order, skipping entries
        /// that are not CheckedComboBoxItem.
        /// </summary>
        private List<BroadcastFilter> GetBroadcasts()
        {
            List<BroadcastFilter> broadcasts = new List<BroadcastFilter>();

            for (int i = 0; i < broadcastsList.Items.Count; i++)
            {
                var item = broadcastsList.Items[i] as CheckedComboBoxItem;
                if (item != null)
                {
                    broadcasts.Add(item.Item as BroadcastFilter);
                }
            }
            return broadcasts;
        }

        private void changeBroadcastToolStripButton_Click(object sender, EventArgs e)
        {
            if (trailersGrid.SelectedRows.Count == 0)
            {
                return;
            }
            Phonogram ph = (Phonogram)this.trailersGrid.SelectedRows[0].DataBoundItem;

            List<BroadcastFilter> broadcasts = GetBroadcasts();
            // With no broadcasts in the list there is nothing to choose, so no dialog is shown.
            if (broadcasts.Count == 0)
            {
                return;
            }

            List<KeyValuePair<int, string>> broadcastList = broadcasts.Select(x => new KeyValuePair<int, string>(x.Id, x.Name)).ToList();


            // The dialog offers the broadcasts as id and name pairs and preselects the spot's
            // current broadcast, or none when it has no broadcast.
            using (SelectStringItemForm form = new SelectStringItemForm(broadcastList, ph.Broadcast?.Id, null))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // A dialog closed with OK but without a selection leaves the spot unchanged.
                if (!form.SelectedItemId.HasValue)
                {
                    return;
                }

                // The spot takes the broadcast object of the filter whose Id matches the chosen
                // id.
                ph.Broadcast = broadcasts.FirstOrDefault(x => x.Id == form.SelectedItemId).Broadcast;

                trailersSource.ResetBindings(false);

                SetApplyButtonState(true);
            }
        }

        private void enableBroadcastFilterToolStripButton_Click(object sender, EventArgs e)
        {
            ApplyBroadcastFilter();
        }

        /// <summary>
        /// When the filter toggle is on, narrows the broadcast list to the selected trailer's
        /// broadcast; it does nothing when the toggle is off, no row is selected or the trailer has
        /// no broadcast.
        /// </summary>
        private void ApplyBroadcastFilter()
        {
            if (!enableBroadcastFilterToolStripButton.Checked)
            {
                return;
            }
            if (trailersGrid.SelectedRows.Count == 0)
            {
                return;
            }

            Phonogram ph = (Phonogram)this.trailersGrid.SelectedRows[0].DataBoundItem;
            if (ph.Broadcast == null)
            {
                return;
            }

            // Checks the entry with the trailer's broadcast Id and unchecks all others, then
            // CheckBroadcastsFilters applies the result.
            SetBroadcastChecked(broadcast => broadcast.Id == ph.Broadcast.Id);

            CheckBroadcastsFilters();
        }

        /// <summary>
        /// Sets every broadcast entry's checked state to the predicate result, so entries that fail
        /// it are unchecked, not left as they were.
        /// </summary>
        private void SetBroadcastChecked(Func<BroadcastFilter, bool> func) 
        {
            for (int i = 0; i < broadcastsList.Items.Count; i++)
            {
                var item = broadcastsList.Items[i] as CheckedComboBoxItem;
                if (item != null)
                {
                    BroadcastFilter broadcast = item.Item as BroadcastFilter;
                    if (broadcast != null)
                    {
                        broadcastsList.SetItemChecked(i, func.Invoke(broadcast));
                    }
                }
            }
        }
    }
}
