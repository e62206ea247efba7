/*
 * Saves and restores the media plan form's view settings, and handles its view interval, spot
 * placement, broadcast filter and daypart controls. LoadProfile reads block-type filters, empty
 * row and column hiding, window and splitter layout, scroll position, highlight colour, checked
 * broadcasts and daypart from component.SettingsNode, and SaveProfile writes them back. Some keys
 * sit directly under SettingsPath and others under the logged-in user's id. The view interval
 * combo box index is cast straight to ViewIntervalType, and changing it or scrolling reloads the
 * grid only when the picked dates differ from the grid's. Spot commands edit the Phonogram bound
 * to the selected trailersGrid row in place and enable the apply button, and RefreshGrid brings
 * the planning grid, costs, conflicts and vertical view back in line after a schedule change.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using D3API.Common;
using D3API.Common.Window;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using storm.controls;
using storm.controls.planningGrid;
using DateTimePicker = System.Windows.Forms.DateTimePicker;

namespace MediaPlanner.Forms
{
    public partial class MediaPlanForm: Form,IMediaPlanEditor, IEditForm
    {
        private void LoadProfile()
        {
            // Without a settings node the form keeps its current state and nothing is read.
            var environment = component.SettingsNode;
            if (environment == null)
                return;
            // Each setting is read and applied in turn, and any exception is swallowed. A failure
            // therefore stops loading at that step, and every later setting keeps its current
            // value.
            try
            {
                LoadBlockOccupation();
                // Each filter value sets both the grid filter and its toolbar button in one
                // chained assignment. A missing key leaves both unchanged.
                var value = environment.GetValue($@"{SettingsPath}\{GridBlockType.Advertisement}");
                if (value != null)
                    mediaGridView.Filters[GridBlockType.Advertisement] = advertisingBlocksBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\{GridBlockType.Music}");
                if (value != null)
                    mediaGridView.Filters[GridBlockType.Music] = musicBlocksBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\{GridBlockType.News}");
                if (value != null)
                    mediaGridView.Filters[GridBlockType.News] = newsBlocksBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\{GridBlockType.Show}");
                if (value != null)
                    mediaGridView.Filters[GridBlockType.Show] = showBlocksBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\{GridBlockType.Undefined}");
                if (value != null)
                    mediaGridView.Filters[GridBlockType.Undefined] = untypedBlocksBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\OnlyFilledRows");
                if (value != null)
                    mediaGridView.Filters.HideEmptyRows = onlyFilledRowsBtn.Checked = Convert.ToBoolean(value);
                value = environment.GetValue($@"{SettingsPath}\OnlyFilledColumns");
                if (value != null)
                    mediaGridView.Filters.HideEmptyColumns = onlyFilledColumnsBtn.Checked = Convert.ToBoolean(value);

                // Window state, splitter distances and scroll position are stored under the
                // logged-in user's id, so each user keeps their own layout. The scroll position is
                // also kept per media plan id.
                WindowStateData.LoadWndState(this, environment.Container, $@"{SettingsPath}\{component.LogginUserId}\WindowState");

                value = environment.GetValue($@"{SettingsPath}\{component.LogginUserId}\Split1Layout");
                if (value != null)
                    splitContainer1.SplitterDistance = Convert.ToInt32(value);
                value = environment.GetValue($@"{SettingsPath}\{component.LogginUserId}\Split2Layout");
                if (value != null)
                    splitContainer2.SplitterDistance = Convert.ToInt32(value);
                value = environment.GetValue($@"{SettingsPath}\{component.LogginUserId}\Split4Layout");
                if (value != null)
                    splitContainer4.SplitterDistance = Convert.ToInt32(value);

                value = environment.GetValue($@"{SettingsPath}\{component.LogginUserId}\Mediaplans\{MediaPlan.Id}\VertScrollPos");
                if (value != null)
                {
                    var scrollValue = Convert.ToInt32(value);
                    // A saved position is used only if it is below the grid's current maximum. For
                    // example, a saved 500 is dropped when MaxVertScroll is 300, and any saved
                    // value is dropped when the grid cannot scroll.
                    if ((planningGrid.MaxVertScroll > 0) && (scrollValue < planningGrid.MaxVertScroll))
                        planningGrid.VertScrollPos = scrollValue;
                }
                value = environment.GetValue($@"{SettingsPath}\PositionLinkColorComboBox");
                // With no saved value, the highlight colour falls back to the first entry.
                PositionLinkColorComboBox.SelectedIndex = (value != null) ? Convert.ToInt32(value) : 0;
                verticalViewGrid.UpdateGrid(mediaGridView);
                value = environment.GetValue($@"{SettingsPath}\BroadcastFiltersCount");
                if (value != null)
                {
                    var count = Convert.ToInt32(value);
                    // SaveProfile writes BroadcastFilter_0 up to BroadcastFilter_{count-1}. A
                    // missing index is skipped rather than ending the loop.
                    for (var i = 0; i < count; i++)
                    {
                        value = environment.GetValue($@"{SettingsPath}\BroadcastFilter_{i}");
                        if (value == null)
                            continue;
                        var broadcast_id = Convert.ToInt32(value);
                        // The predicate matches only the broadcast with the saved Id. For that
                        // broadcast it fills Description with the plan's interval items and adds
                        // it to the grid's broadcast items before returning true.
                        SetBroadcastChecked(broadcast =>
                        {
                            if (broadcast.Id != broadcast_id)
                                return false;
                            broadcast.Description = BroadcastUtils.GetBroadcastIntervalItems(mediaPlan.Network.Id, broadcast, mediaPlan.BeginDate, mediaPlan.EndDate);
                            mediaGridView.Broadcasts.BroadcastItems.Add(broadcast);
                            return true;
                        });
                    }
                }
                value = environment.GetValue($@"{SettingsPath}\SelectedDaypartId");
                if (value != null)
                {
                    var daypartId = Convert.ToInt32(value);
                    // SaveProfile writes 0 when no daypart is selected, so only a positive id is
                    // looked up.
                    if (daypartId > 0)
                        mediaGridView.Daypart = component.DataAccessor.GetDaypart(daypartId);
                }
                
                // This runs even when no daypart was loaded, so the block-type buttons end up
                // matching either the daypart or the grid filters.
                UpdateDaypart(mediaGridView.Daypart);
            }
            catch (Exception)
            {
            }
        }

        private void SaveProfile()
        {
            var environment = component.SettingsNode;
            if (environment == null)
                return;
            try
            {
                // Filters, block occupation and daypart are written only while a grid exists. The
                // remaining layout values are saved either way.
                if (mediaGridView != null)
                {
                    // Booleans are stored as 0 or 1 and read back with Convert.ToBoolean.
                    environment.SetValue($@"{SettingsPath}\{GridBlockType.Advertisement}", Convert.ToInt32(mediaGridView.Filters[GridBlockType.Advertisement]));
                    environment.SetValue($@"{SettingsPath}\{GridBlockType.Music}", Convert.ToInt32(mediaGridView.Filters[GridBlockType.Music]));
                    environment.SetValue($@"{SettingsPath}\{GridBlockType.News}", Convert.ToInt32(mediaGridView.Filters[GridBlockType.News]));
                    environment.SetValue($@"{SettingsPath}\{GridBlockType.Show}", Convert.ToInt32(mediaGridView.Filters[GridBlockType.Show]));
                    environment.SetValue($@"{SettingsPath}\{GridBlockType.Undefined}", Convert.ToInt32(mediaGridView.Filters[GridBlockType.Undefined]));
                    environment.SetValue($@"{SettingsPath}\BlockOccupationType", (int)mediaGridView.BlockOccupationType);
                    // Id 0 stands for no daypart, which LoadProfile skips.
                    var selected = mediaGridView.Daypart == null ? 0 : mediaGridView.Daypart.Id;
                    environment.SetValue($@"{SettingsPath}\SelectedDaypartId", selected);
                }
                environment.SetValue($@"{SettingsPath}\OnlyFilledRows", Convert.ToInt32(onlyFilledRowsBtn.Checked));
                environment.SetValue($@"{SettingsPath}\OnlyFilledColumns", Convert.ToInt32(onlyFilledColumnsBtn.Checked));
                environment.SetValue($@"{SettingsPath}\{component.LogginUserId}\Split1Layout", splitContainer1.SplitterDistance);
                environment.SetValue($@"{SettingsPath}\{component.LogginUserId}\Split2Layout", splitContainer2.SplitterDistance);
                environment.SetValue($@"{SettingsPath}\{component.LogginUserId}\Split4Layout", splitContainer4.SplitterDistance);

                WindowStateData.SaveWndState(this, environment.Container, $@"{SettingsPath}\{component.LogginUserId}\WindowState");
                environment.SetValue($@"{SettingsPath}\{component.LogginUserId}\Mediaplans\{MediaPlan.Id}\VertScrollPos", planningGrid.VertScrollPos);
                var colorSelectedindex = PositionLinkColorComboBox.SelectedIndex;
                // An index of -1, meaning no selection, is stored as 0.
                environment.SetValue($@"{SettingsPath}\PositionLinkColorComboBox", colorSelectedindex < 0 ? 0 : colorSelectedindex);
                environment.SetValue($@"{SettingsPath}\BroadcastFiltersCount", broadcastsList.CheckedItems.Count);

                // The key index is the position among the checked items. Items that are not
                // broadcast filters leave a gap at their index, which LoadProfile skips.
                for (var i = 0; i < broadcastsList.CheckedItems.Count; i++)
                {
                    if (!(broadcastsList.CheckedItems[i] is CheckedComboBoxItem item))
                        continue;
                    if (!(item.Item is BroadcastFilter filter))
                        continue;
                    environment.SetValue($@"{SettingsPath}\BroadcastFilter_{i}", filter.Id);
                }
                verticalViewGrid?.SaveLayout(environment);
            }
            catch (Exception e)
            {
                // A failed save is reported through component.SendMessage with code 2 instead of
                // being thrown.
                component.SendMessage(2, e.Message);
            }
        }

        private void UpdatePlayBtnState()
        {
            // With no selected row or no bound phonogram, the play button keeps its previous
            // state.
            if (trailersGrid.SelectedRows.Count <= 0)
            {
                return;
            }
            var ph = (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            if (ph == null)
            {
                return;
            }
            // Sponsoring spots cannot be played, so the button is disabled for them.
            playTrailerToolStripButton.Enabled = ph.Type.Template != SpotType.SponsoringSpot;
        }

        private void UpdatePositioning()
        {
            // Every cell's trailers are sorted within one batch. Begin and End must stay paired so
            // the grid applies the changes together.
            mediaGridView.BeginBatchModifications();
            for (var c = 0; c < mediaGridView.ColumnsCount; ++c)
            {
                for (var r = 0; r < mediaGridView.RowsCount; ++r)
                {
                    mediaGridView.SortTrailers(r, c);
                }
            }
            mediaGridView.EndBatchModifications();
        }
        private void OnScheduleIndexChanged(object sender, EventArgs e)
        {
            // Schedule changes raised while the plan is still loading are ignored.
            if (IsMediaPlanLoading)
                return;
            // Multi-local plans ignore schedule changes. Choosing the same schedule again also does
            // nothing.
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
                return;
            
            var schedule = (Schedule)schedulesComboBox.SelectedItem;

            // The schedules are compared by reference, so picking the current schedule again does
            // nothing.
            if (schedule == mediaPlan.Schedule)
                return;

            mediaPlan.Schedule = schedule;
            
            if (mediaGridView != null)
            {
                // Tariffication is bound to the grid again and the plan's tariff scale is
                // re-applied only when a grid exists. The grid itself is refreshed in every case.
                tariffication.SetMediaGrid(mediaGridView);
                SetTariffScale(mediaPlan.TariffScale);
            }
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            // Durations are updated before the bindings are reset, so the trailer list and the
            // grid show the new durations.
            component.DataAccessor.UpdatePhonogramsDuration();
            trailersSource.ResetBindings(false);
            planningGrid.RefreshData();
            // Changing spots needs a real schedule (Id other than -1) and at least one trailer.
            // This reads mediaPlan.Schedule.Id, so a schedule must be set.
            changeSpotToolStripButton.Enabled = (mediaPlan.Schedule.Id != -1) && (trailersSource.Count > 0);
            ApplyVersion();
            mediaGridHelper?.RefreshConflicts(conflicts);
            uiEvents.PushEvent(UiEvents.UpdateCost);
            verticalViewGrid.UpdateGrid(mediaGridView);
            // The vertical view cursor is synced last, after that view has been rebuilt from the
            // grid.
            SetVerticalGridCursorPosition(planningGrid.ActiveCell);
        }
        
        private void OnCreateSpotCopyClick(object sender, EventArgs e)
        {
            if (trailersGrid.SelectedRows.Count == 0)
                return;
            var ph = (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            if (ph == null)
                return;
            // The schedule-side maximum is fixed at 0, so numbering depends only on the plan's
            // phonograms and starts at 1.
            const short maxInScheduleNumber = 0;
            short maxInPlanNumber = 0;
            // Phonograms are reloaded before the scan so the highest PlanNumber is current.
            mediaPlan.ReloadPhonograms();
            foreach (var phonoTmp in phonograms)
            {
                if (phonoTmp.PlanNumber > maxInPlanNumber)
                    maxInPlanNumber = phonoTmp.PlanNumber;
            }
            // The new number is one past the highest. For example, plan numbers 2, 4 and 3 give 5,
            // and a list with no positive number gives 1.
            var new_num = (short)(Math.Max(maxInScheduleNumber, maxInPlanNumber) + 1);
            var duplicated = ph.DeepClone();
            // Id 0 marks the copy as a new record. The broadcast is set again from the source
            // after cloning.
            duplicated.Id = 0;
            duplicated.PlanNumber = (duplicated.Type.Template != SpotType.SponsoringSpot) ? new_num : new_num++;
            duplicated.Broadcast = ph.Broadcast;
            AddPhonogram(duplicated);
            SetApplyButtonState(true);
        }

        /// <summary>
        /// Adds up the conflict count of every row and column cell. With a null grid the result is
        /// 0.
        /// </summary>
        private int GetAllConflictsCountFromGrid(int scheduleId, MediaGridView gridView)
        {
            int count = 0;
            if (gridView == null)
                return count;
            for (var r = 0; r < gridView.RowsCount; ++r)
            {
                for (var c = 0; c < gridView.ColumnsCount; ++c)
                {
                    var conflicts = gridView.GetConflicts(r, c);
                    count += conflicts.Count;
                }
            }
            return count;
        }

        private void CheckSpotsByStatus()
        {
            // проверка спотов на запланированные на разные версии, исчезают из отображения в разных таблицах для версий <> 0
            if (mediaGridView.RemoveAllFromVersion(1))
            {
                // A log entry under Actions.Posting is written only when RemoveAllFromVersion
                // reports that something was removed.
                component.WriteLog(
                    $"@ Check spots @ Mediaplan={mediaPlan.Id}({mediaPlan.Name}), Info=Spot with version=1 exists in mediaplan with version=0!",
                    Actions.Posting);
            }
        }
        private void SetVerticalGridCursorPosition(CellLocation cellLocation)
        {
            // Nothing is done for an empty cell or when the vertical view's cursor has already
            // changed there.
            if (cellLocation == CellLocation.Empty || verticalViewGrid.IsCursorPositionChanged())
            {
                return;
            }
            if (planningGrid.ColumnMapping.Count == 0 || planningGrid.RowMapping.Count == 0)
            {
                return;
            }
            // The mappings turn the planning grid's visible cell into the grid's column and row.
            // Note that GetBlock takes column first, while SetCursorPosition takes row first.
            var col = planningGrid.ColumnMapping[cellLocation.Column];
            var row = planningGrid.RowMapping[cellLocation.Row];
            var block = mediaGridView.GetBlock(col, row);
            if (block == null)
            {
                // For a cell with no block, the vertical view cursor moves there with no
                // phonogram.
                verticalViewGrid.SetCursorPosition(row, col, null);
                planningGrid.Focus();
                return;
            }
            // Uses the reference of the grid's current version that belongs to this media plan.
            // When none exists, the cursor is set with a null phonogram.
            var phbAsRef = block.Phonograms.FindReference((phRef) =>
            {
                return phRef.Version == mediaGridView.CurrentVersion && phRef.Value.MediaPlan == MediaPlan;
            });

            Phonogram phon = null;
            if (phbAsRef != null)
            {
                var phonogramRelease = mediaGridView.ConvertPhRefToPhRelease(phbAsRef);
                phon = phonogramRelease.Phonogram;
            }

            // The vertical view follows only while the planning grid has no range selection. Focus
            // goes back to the planning grid in every path.
            if (planningGrid.Selection.HasSelection == false)
                verticalViewGrid.SetCursorPosition(row, col, phon);
            planningGrid.Focus();
        }
        
        private void SetEditMobeButton_Click(object sender, EventArgs e)
        {
            // Edit mode is entered only if the lock is acquired. Otherwise the form stays
            // read-only and unchanged.
            if (!lockEditor.Lock())
                return;
            lockEditor.ResetError();
            SetEditModeButton.Enabled = viewonlyFlag = false;
            SetReadOnlyState(false);
        }

        protected void OnComboBoxColorSelectedValueChanged(object sender, EventArgs e) {
            // The combo box index is used directly as the highlight mode, so with no selection the
            // grid gets -1.
            mediaGridView.HighLightPlacementPosition = PositionLinkColorComboBox.SelectedIndex;
        }
        private void SetApplyButtonState(bool state)
        {
            applyButton.Enabled = state;
        }

        /// <summary>
        /// Changes the placement of the first selected spot only. Re-running the selection handler
        /// updates the controls that depend on the selected spot, and the apply button marks the
        /// change as unsaved.
        /// </summary>
        private void SetSpotPosition(TrailerPlacementMethod placement)
        {
            if (trailersGrid.SelectedRows.Count == 0) return;
            var ph= (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            if (ph == null) return;
            ph.PlacementMethod = placement;
            trailersGrid.Refresh();
            trailersGrid_SelectionChanged(null, null);
            SetApplyButtonState(true);
        }

        private void clockBouncePosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.ClockBound);
        }

        private void firstPosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.FirstInBlock);
        }

        private void secondPosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.SecondInBlock);
        }

        private void thirdPosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.ThirdInBlock);
        }

        private void lastPosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.LastInBlock);
        }

        private void freePosMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotPosition(TrailerPlacementMethod.Unbound);
        }

        private void SetSpotDurationType(bool plannedDuration)
        {
            if (trailersGrid.SelectedRows.Count == 0) return;
            var ph = (Phonogram)trailersGrid.SelectedRows[0].DataBoundItem;
            if (ph == null) return;
            ph.UsePlannedDuration = plannedDuration;
            trailersGrid.Refresh();
            trailersGrid_SelectionChanged(null, null);
            // The grid metadata is refreshed because the duration flag changes how the grid reads
            // the spot.
            mediaGridView.RefreshMetadata();
            SetApplyButtonState(true);
        }

        private void plannedDurationMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotDurationType(true);
        }

        private void runtimeDurationMenuItem_Click(object sender, EventArgs e)
        {
            SetSpotDurationType(false);
        }

        private void OnCommentDoubleClick(object sender, EventArgs e)
        {
            ShowEditCommentForm();
        }
        
        private void InitViewInterval()
        {
            // The items must stay in the numeric order of ViewIntervalType, because the selected
            // index and the enum are cast into each other.
            periodSelectorComboBox.Items.Add(Properties.Resources.ViewIntervalType_Custom);
            periodSelectorComboBox.Items.Add(Properties.Resources.ViewIntervalType_Mediaplan);
            periodSelectorComboBox.Items.Add(Properties.Resources.ViewIntervalType_Week1);
            periodSelectorComboBox.Items.Add(Properties.Resources.ViewIntervalType_Week2);
            periodSelectorComboBox.Items.Add(Properties.Resources.ViewIntervalType_Week4);
            // The default dates are stored before Mediaplan is selected. Setting the index can
            // raise SelectedIndexChanged, and RecalculateViewInterval then reads these dates.
            SaveDefaultMediaplanViewInterval();
            SetViewIntervalType(ViewIntervalType.Mediaplan);
            UpdateViewIntervalControlsVisibility();
        }
        
        private void SaveDefaultMediaplanViewInterval()
        {
            // The dates keep only the date part, so a time of day in the plan bounds does not
            // count as a difference when RecalculateViewInterval compares them with the grid.
            _defaultMediaplanPeriaodBeginDate = mediaPlan.BeginDate.Date;
            _defaultMediaplanPeriaodEndDate = mediaPlan.EndDate.Date;
        }

        private ViewIntervalType GetViewIntervalType()
        {
            var index = periodSelectorComboBox.SelectedIndex;
            // No selection (-1) or an index outside the enum is treated as Custom.
            return Enum.IsDefined(typeof(ViewIntervalType), index)
                ? (ViewIntervalType) index
                : ViewIntervalType.Custom;
        }
        
        private void SetViewIntervalType(ViewIntervalType type)
        {
            periodSelectorComboBox.SelectedIndex = (int)type;
        }
        
        private void periodSelectorComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateViewIntervalControlsVisibility();
            RecalculateViewInterval();
        }

        private void scrollPeriodBackwardButton_Click(object sender, EventArgs e)
        {
            MoveViewInterval(backward:true);
        }

        private void scrollPeriodForwardButton_Click(object sender, EventArgs e)
        {
            MoveViewInterval();
        }
        
        private void UpdateViewIntervalControlsVisibility()
        {
            switch (GetViewIntervalType())
            {
                // Custom and Mediaplan show both date pickers and the change button. The week
                // modes hide the end picker because the end is derived from the begin date, and
                // show the scroll buttons instead.
                case ViewIntervalType.Custom:
                case ViewIntervalType.Mediaplan:
                    
                    beginPeriodLabel.Visible = true;
                    beginPeriodPicker.Visible = true;
                    
                    endPeriodLabel.Visible = true;
                    endPeriodPicker.Visible = true;
                    changePeriodButton.Visible = true;
                    
                    scrollPeriodBackwardButton.Visible = false;
                    scrollPeriodForwardButton.Visible = false;

                    break;
                case ViewIntervalType.Week1:
                case ViewIntervalType.Week2:
                case ViewIntervalType.Week4:
                    beginPeriodLabel.Visible = true;
                    beginPeriodPicker.Visible = true;
                    
                    endPeriodLabel.Visible = false;
                    endPeriodPicker.Visible = false;
                    changePeriodButton.Visible = false;

                    scrollPeriodBackwardButton.Visible = true;
                    scrollPeriodForwardButton.Visible = true;
                    
                    break;
            }
        }

        private void RecalculateViewInterval()
        {
            if (mediaGridView == null)
                return;
            // Pending edits are applied first. If they fail to apply, the grid keeps its current
            // interval.
            if (applyButton.Enabled && !ApplyChanges(false))
                return;

            switch (GetViewIntervalType())
            {
                // Custom sets no dates here and uses whatever the pickers already hold.
                case ViewIntervalType.Mediaplan:
                {
                    beginPeriodPicker.Value = _defaultMediaplanPeriaodBeginDate;
                    endPeriodPicker.Value = _defaultMediaplanPeriaodEndDate;
                    break;
                }
                case ViewIntervalType.Week1:
                    // The offsets are inclusive spans. Week1 begins on the 1st and ends on the
                    // 7th, Week2 ends on the 14th (+13), and Week4 ends on the 28th (+27).
                    endPeriodPicker.Value = beginPeriodPicker.Value + TimeSpan.FromDays(6);
                    break;
                case ViewIntervalType.Week2:
                    endPeriodPicker.Value = beginPeriodPicker.Value + TimeSpan.FromDays(13);
                    break;
                case ViewIntervalType.Week4:
                    endPeriodPicker.Value = beginPeriodPicker.Value + TimeSpan.FromDays(27);
                    break;
            }
            
            // The grid is reloaded only when the picked dates, compared without their time part,
            // differ from its current range.
            if (mediaGridView.Begin != beginPeriodPicker.Value.Date ||
                mediaGridView.End != endPeriodPicker.Value.Date)
            {
                ApplySelectedIntervalToGrid();
            }
        }
        
        private void MoveViewInterval(bool backward = false)
        {
            // The shift depends on the mode: Week1 moves by 3 days, Week2 by 7 and Week4 by 14.
            // Custom and Mediaplan move by 0, which only triggers a recalculation. For example,
            // Week2 going forward from the 1st gives a begin of the 8th and an end of the 21st.
            var type = GetViewIntervalType();
            var days = 0;
            switch (type)
            {
                case ViewIntervalType.Week1:
                    days = 7 - 4;
                    break;
                case ViewIntervalType.Week2:
                    days = 15 - 8;
                    break;
                case ViewIntervalType.Week4:
                    days = 14;
                    break;
            }
            beginPeriodPicker.Value = backward ? beginPeriodPicker.Value - TimeSpan.FromDays(days) :
                beginPeriodPicker.Value + TimeSpan.FromDays(days);
            RecalculateViewInterval();
        }
        
        private void InitBroadCasts()
        {
            broadcastsList.DisplayMember = "Name";
            broadcastsList.Text = "";
            broadcastsList.Items.Clear();
            // Broadcasts are sorted by name, and each item keeps its position in the sorted list.
            var list = BroadcastUtils.GetBroadcasts();
            list.Sort((f1,f2)=>f1.Name.CompareTo(f2.Name));
            for (var i = 0; i < list.Count; i++)
            {
                var broadcast = list[i];
                broadcastsList.Items.Add(new CheckedComboBoxItem(broadcast.Name, broadcast, i));
            }
            // The filter is applied when the drop-down closes, not on each check.
            broadcastsList.DropDownClosed += OnBroadcastsDropDownClosed;
            // With no broadcasts, the list and both broadcast toolbar buttons are disabled.
            var hasBroadcasts = list.Count>0;
            broadcastsList.Enabled=hasBroadcasts;
            changeBroadcastToolStripButton.Enabled = hasBroadcasts;
            enableBroadcastFilterToolStripButton.Enabled = hasBroadcasts;
        }
        
        private void OnBroadcastsDropDownClosed(object sender, EventArgs e)
        {
            CheckBroadcastsFilters();
        }

        private void CheckBroadcastsFilters()
        {
            // The grid's broadcast set is rebuilt from the checked items. Each Description is
            // recomputed for the plan's network and date range.
            mediaGridView.Broadcasts.BroadcastItems.Clear();
            foreach (var checkedItem in broadcastsList.CheckedItems)
            {
                if (!(checkedItem is CheckedComboBoxItem item))
                    continue;
                var filter = item.Item as BroadcastFilter;
                filter.Description = BroadcastUtils.GetBroadcastIntervalItems(mediaPlan.Network.Id, filter, mediaPlan.BeginDate, mediaPlan.EndDate);
                mediaGridView.Broadcasts.BroadcastItems.Add(filter);
            }
            planningGrid.RefreshData();
            // The active cell is cleared because the filtered grid may no longer hold it.
            planningGrid.ActiveCell = CellLocation.Empty;
        }

        private void button1_Click(object sender, EventArgs e)
        {
           // The dialog opens with the plan's tariff scale id and the current daypart. Only OK
           // applies the choice.
           var daypartForm = new DaypartSelectionForm(MediaPlan, component, MediaPlan.TariffScale.Id, mediaGridView.Daypart);
            if (daypartForm.ShowDialog(this) != DialogResult.OK)
                return;

            UpdateDaypart(daypartForm.SelectedDaypart);
        }

        private void resetDaypartButton_Click(object sender, EventArgs e)
        {
            UpdateDaypart(null);
        }

        private void UpdateDaypart(Daypart daypart)
        {
            // A null daypart resets the daypart text, disables the reset button and shows the
            // grid's own filters again.
            using (new HourGlassCursor())
            {
                resetDaypartButton.Enabled = daypart != null;
                selecetedDaypartTextBox.Text = daypart == null ? string.Empty : daypart.Name;
                mediaGridView.Daypart = daypart;
                UpdateBlockTypeCheckBoxes();
                planningGrid.RefreshData();
                planningGrid.ActiveCell = CellLocation.Empty;
            }
        }

        private void UpdateBlockTypeCheckBoxes()
        {
            var daypart = mediaGridView.Daypart;
            // The flag is true only while the buttons are set in this method.
            _ignoreBlockTypeCheckBoxes = true;
            if (daypart == null)
            {
                advertisingBlocksBtn.Checked = mediaGridView.Filters[GridBlockType.Advertisement];
                musicBlocksBtn.Checked = mediaGridView.Filters[GridBlockType.Music];
                newsBlocksBtn.Checked = mediaGridView.Filters[GridBlockType.News];
                showBlocksBtn.Checked = mediaGridView.Filters[GridBlockType.Show];
                untypedBlocksBtn.Checked = mediaGridView.Filters[GridBlockType.Undefined];

                onlyFilledRowsBtn.Checked = mediaGridView.Filters.HideEmptyRows;
                onlyFilledColumnsBtn.Checked = mediaGridView.Filters.HideEmptyColumns;
            }
            else
            {
                // With a daypart, the buttons show its block types and hiding flags instead of the
                // grid filters. The grid filters themselves are left as they are.
                advertisingBlocksBtn.Checked = daypart.CheckBlockType(GridBlockType.Advertisement);
                musicBlocksBtn.Checked = daypart.CheckBlockType(GridBlockType.Music);
                newsBlocksBtn.Checked = daypart.CheckBlockType(GridBlockType.News);
                showBlocksBtn.Checked = daypart.CheckBlockType(GridBlockType.Show);
                untypedBlocksBtn.Checked = daypart.CheckBlockType(GridBlockType.Undefined);

                onlyFilledRowsBtn.Checked = daypart.HideEmptyRows;
                onlyFilledColumnsBtn.Checked = daypart.HideEmptyColumns;
            }
            _ignoreBlockTypeCheckBoxes = false;
        }

    }
}
