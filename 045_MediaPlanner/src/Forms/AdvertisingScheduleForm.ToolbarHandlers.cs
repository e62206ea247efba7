/*
 * Handles the toolbar and button actions of the advertising schedule form. These actions build
 * reports for the selected media plan, switch network, schedule or date, and save or discard
 * edits. They also filter media plans by status, and add, copy, remove, play and edit the spots
 * (phonograms) of a media plan. Most handlers share the MediaplanSpots lists, which are keyed by
 * media plan id, along with the advertisingGridView blocks and the current SpotsGrid row. Edits
 * mark the form as changed through IndicateChanges(true). SaveChanges writes spot lists before
 * grid blocks, and it clears the changed flag only if nothing threw.
 */
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;
using SourceGrid;
using SourceGrid.Cells.Editors;
using storm.controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Wintellect.PowerCollections;
using Range = SourceGrid.Range;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Форма "Расписание рекламного эфира"
    /// </summary>
    public partial class AdvertisingScheduleForm : Form, IAdvertisingScheduleEditor
    {
        #region methods: mediaplan reports
        /// <summary>
        /// Returns without any message when no media plan is selected. The report form object
        /// itself is handed to the generator as ReportParams, and generation runs under an
        /// hourglass cursor.
        /// </summary>
        private void mediaPlanReportToolStripBtn_Click(object sender, EventArgs e)
        {
            MediaPlan mediaplan = GetSelectedMediaPlan();
            if (mediaplan == null)
                return;

            var reportForm = new MediaPlanReportForm(CurrentComponent, mediaplan, ReportTypes.MediaPlan);
            var settings = new ReportSettings
                               {
                                   Component = CurrentComponent,
                                   ReportType = ReportTypes.MediaPlan,
                                   ReportParams = reportForm,
                                   ReportName = string.Empty,
                                   ShowReportView = true
                               };
            using (new HourGlassCursor())
                ReportHelper.GenerateWithProgressReport(settings);
        }

        /// <summary>
        /// Follows the same path as the media plan report but with the AirCertificate type. Here
        /// the report form is given version 1 before the settings are built.
        /// </summary>
        private void mediaPlanAirCertificateReportBtn_Click(object sender, EventArgs e)
        {
            MediaPlan mediaplan = GetSelectedMediaPlan();
            if (mediaplan == null)
                return;

            var reportForm = new MediaPlanReportForm(CurrentComponent, mediaplan, ReportTypes.AirCertificate);
            reportForm.SetVersion(1);
            var settings = new ReportSettings
                               {
                                   Component = CurrentComponent,
                                   ReportType = ReportTypes.AirCertificate,
                                   ReportParams = reportForm,
                                   ReportName = string.Empty,
                                   ShowReportView = true
                               };
            using (new HourGlassCursor())
                ReportHelper.GenerateWithProgressReport(settings);
        }
        #endregion

        /// <summary>
        /// Pending edits are saved before switching; if DoSaveChanges returns false, the new choice
        /// is dropped. If the dialog returns the current network, schedule and date, nothing is
        /// rebuilt.
        /// </summary>
        private void ChangeScheduleBtn_Click(object sender, EventArgs e)
        {
            var scheduleChangeForm = new AdvertisingScheduleChangeForm(CurrentComponent, AdvertisingNetwork, 
                AdvertisingSchedule, CurrentDate);
            if (DialogResult.OK != scheduleChangeForm.ShowDialog())
                return;

            if (!DoSaveChanges(CommitedOperations.FourthOperation))
                return;

            if (scheduleChangeForm.Network == AdvertisingNetwork &&
                scheduleChangeForm.Schedule == AdvertisingSchedule &&
                scheduleChangeForm.DateTime == CurrentDate)
                    return;

            AdvertisingNetwork = scheduleChangeForm.Network;
            AdvertisingSchedule = scheduleChangeForm.Schedule;
            // The backing field is written, not the CurrentDate property the day buttons use, so
            // the rebuild is done explicitly below. Begin and end both get the chosen date, giving
            // a one-day range.
            currentDate = AdvertisingDateBegin = AdvertisingDateEnd = scheduleChangeForm.DateTime;

            SetVisibleStateForAllCells(true);
            RebuildFormAndUpdateData(currentDate);

            // Raised only when a handler is attached, to pass the new date on.
            if (DateTimeChanged != null)
                DateTimeChanged(currentDate);
        }

        private void prevDateBtn_Click(object sender, EventArgs e)
        {
            // Goes through the CurrentDate property, one calendar day back.
            CurrentDate -= TimeSpan.FromDays(1);
        }

        private void nextDateBtn_Click(object sender, EventArgs e)
        {
            CurrentDate += TimeSpan.FromDays(1);
        }

        private void ApplyBtn_Click(object sender, EventArgs e)
        {
            // The result of the save is ignored and the form stays open.
            DoSaveChanges(CommitedOperations.SecondOperation);
        }

        private void SaveAndExitBtn_Click(object sender, EventArgs e)
        {
            // The dialog result is set to OK only when the save leaves no pending changes; after a
            // failed save the form stays open with the changes shown.
            SaveChanges();
            if (!ContainsChanges)
                DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The close-day dialog's result is not checked. Closed days for the network are always
        /// reloaded afterwards, then cells and the button title are refreshed.
        /// </summary>
        private void CloseDayBtn_Click(object sender, EventArgs e)
        {
            var closeDayForm = new CloseDayForm(CurrentComponent, CurrentDate);
            closeDayForm.ShowDialog();
            advertisingGridView.ClosedDays = CurrentComponent.DataAccessor.GetClosedDays(AdvertisingNetwork.Id);
            RedrawAllHorizontalCells();
            UpdateClosedDayButtonTitle();
        }

        private void SettingsButton_Click(object sender, EventArgs e)
        {
            // Anchors the menu at the button's top-right corner. Those coordinates are in the
            // button's parent and are converted with the form's PointToScreen.
            Point point = new Point(SettingsButton.Right, SettingsButton.Top);
            MainFormMenu.Show(PointToScreen(point));
        }

        /// <summary>
        /// Order of work: first, for each media plan, delete removed phonograms and update the kept
        /// ones. Next, collect the modified plan ids and save the grid blocks. Then stamp the plans
        /// and write a log line. On any exception the error is reported and the method returns
        /// before IndicateChanges(false), so the form still shows changes. Steps that finished
        /// before the exception are not undone here.
        /// </summary>
        private void SaveChanges()
        {
            try
            {
                // Сохранить расстановку роликов медиапланов
                foreach (var ph in MediaplanSpots)
                {
                    // Removed phonograms are handled before the remaining items. Each is deleted
                    // and also has its spots removed from version 1.
                    var deleteds = ph.Value.ReferenceSet.RemovedValues;
                    foreach (Phonogram deletedPhonogram in deleteds)
                    {
                        CurrentComponent.DataAccessor.DeletePhonogram(deletedPhonogram);
                        CurrentComponent.DataAccessor.RemoveAllSpotFromVersion(deletedPhonogram, 1);
                    }

                    foreach (Phonogram phonogram in ph.Value.ReferenceSet.Items)
                    {
                        // The in-memory plan number is kept and restored after the update.
                        var planNumber = phonogram.PlanNumber;
                        CurrentComponent.DataAccessor.UpdatePhonogram(phonogram);
                        // Restoring the number keeps the order shown in the media plan, including
                        // numbers shifted after a removal.
                        phonogram.PlanNumber = planNumber;
                        phonogram.MediaPlan.ReloadPhonograms();
                    }
                    // Clears the removed list after processing, so a later save does not delete
                    // the same phonograms again.
                    ph.Value.ReferenceSet.ClearRemovedItems();
                }

                // Collected before advertisingGridView.SaveChanges runs, so the ids come from the
                // blocks modified up to this save.
                var changedMediaplans = GetModifiedMediaplans();
                
                // save grid changes
                advertisingGridView.SaveChanges();
                // Plans are stamped only when at least one modified block had a media plan.
                if (changedMediaplans.Count > 0)
                    CurrentComponent.DataAccessor.UpdateMediaPlanLastPositionChangedTime(changedMediaplans);

                // The log line records network and schedule as id(name) plus the short date, e.g.
                // "Network=7(Radio), Schedule=2(Day), Date=…".
                var logMsg = new StringBuilder();
                logMsg.Append("@ Save advertising schedule ");
                logMsg.AppendFormat("@ Network={0}({1}), ", AdvertisingNetwork.Id, AdvertisingNetwork.Name);
                logMsg.AppendFormat("Schedule={0}({1}), ", AdvertisingSchedule.Id, AdvertisingSchedule.Name);
                logMsg.AppendFormat("Date={0}", currentDate.ToShortDateString());
                CurrentComponent.WriteLog(logMsg.ToString(), Actions.SaveChanges);
            }
            catch (Exception e)
            {
                // The exception message goes out as an error event; the return leaves the changed
                // flag set.
                CurrentComponent.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, e.Message);
                return;
            }
            IndicateChanges(false);
        }

        /// <summary>
        /// Get all mediaplan identifiers from modified grid blocks
        /// </summary>
        /// <returns></returns>
        private List<int> GetModifiedMediaplans()
        {
            var changedMediaplans = new List<int>();
            Set<GridBlock> changedBlocks = advertisingGridView.GetModifiedBlocks();
            foreach (var block in changedBlocks)
            {
                changedMediaplans.AddRange(block.Mediaplans.Select(x => x.Id));
            }
            return changedMediaplans.Distinct().ToList();
        }

        /// <summary>
        /// Сбросить все внесенные изменения для плейлистов (расстановка роликов)
        /// </summary>
        private void ResetChanges()
        {
            // Keys are gathered first and removed afterwards, because the dictionary cannot be
            // changed while it is being enumerated.
            var removeKeys = new List<int>();
            // Выгрузить все загруженные контексты роликов, назначенных плейлистам
            foreach (var phonograms in MediaplanSpots)
            {
                for (int i = 0; i < phonograms.Value.Count; i++)
                {
                    Phonogram phonogram = phonograms.Value[i];
                    if (phonogram != null && phonogram.Id == 0) 
                        removeKeys.Add(phonograms.Key); 
                }
                // Contains keeps a plan from being queued a second time through the removed-items
                // check.
                if (phonograms.Value.ReferenceSet.RemovedItemsCount > 0 && !removeKeys.Contains(phonograms.Key))
                {
                    removeKeys.Add(phonograms.Key); 
                }
            }

            foreach (int key in removeKeys)
            {
                MediaplanSpots.Remove(key);
            }

            IndicateChanges(false);
        }

        /// <summary>
        /// Обновить значение фильтра на основе статуса медиаплана
        /// </summary>
        /// <param name="status"></param>
        /// <param name="enable"></param>
        private void UpdateMediaPlansGridFilter(MediaPlanStatus status, bool enable)
        {
            // The status enum is cast to short and then to int before it is used as the "statusId"
            // filter value.
            if (enable)
            {
                MediaplanGridFilter.AddExternalFilter("statusId", (int)(short)status);
            }
            else
            {
                MediaplanGridFilter.RemoveExternalFilter("statusId", (int)(short)status);
            }
            // The grid view is told about the status only when it exists.
            if (advertisingGridView != null)
                advertisingGridView.UpdateStatusFilter(status, enable);
        }

        /// <summary>
        /// Recomputes all five status filters from the four buttons every time. None is enabled
        /// only when none of the four is checked. For example, with only the approve button
        /// checked, Approved is added and Reserved, ToAir, Blocked and None are removed.
        /// </summary>
        private void OnMediaplansFilterChanged(object sender, EventArgs e)
        {
            // обновить все фильтры
            UpdateMediaPlansGridFilter(MediaPlanStatus.Reserved, armourMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Approved, approveMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.ToAir, airMpBtnFilter.Checked);
            UpdateMediaPlansGridFilter(MediaPlanStatus.Blocked, blockedMpBtnFilter.Checked);
            bool noneStatus = armourMpBtnFilter.Checked || approveMpBtnFilter.Checked || airMpBtnFilter.Checked || blockedMpBtnFilter.Checked;
            UpdateMediaPlansGridFilter(MediaPlanStatus.None, !noneStatus);
            
            // применить фильтр к гриду
            AdvertisingMediaplansGrid.UpdateExternalFilters("ext_filter", MediaplanGridFilter);
        }

        private void OnHorizonlaGridFilterChanged(object sender, EventArgs e)
        {
        }

        private void OnEmptyBlockViewChanged(object sender, EventArgs e)
        {
        }

        private void OnShowConflictsChanged(object sender, EventArgs e)
        {
        }

        private void clearFiltersBtn_Click(object sender, EventArgs e)
        {
            // Each name in MediaplanColumns is cast directly to the extended text-box column, so
            // every listed column is expected to be of that type.
            foreach (string columnName in MediaplanColumns)
            {
                var tbColumn = (DataGridViewTextBoxColumnEx) AdvertisingMediaplansGrid.Columns[columnName];
                tbColumn.ClearFilter();
            }
        }
        
        /// <summary>
        /// Uses the indexer, so the plan id must already be a key. Callers check ContainsKey before
        /// calling.
        /// </summary>
        private void AddPhonogram(int mpId, Phonogram phonogram)
        {
            MediaplanSpots[mpId].Add(phonogram);
            IndicateChanges(true);
        }

        /// <summary>
        /// New spots get consecutive plan numbers after the plan's current highest. For example,
        /// existing numbers 1, 2, 4 give 5; an empty list gives 1. Sponsoring templates create one
        /// phonogram per external phonogram returned. Other templates take at most one phonogram
        /// from the input dialog, and a null result adds nothing.
        /// </summary>
        private void AddTrailer(SpotShowType type)
        {
            short index = 0;
            short mpMaxTraillerIndex = 0;
            MediaPlan mediaplan = GetSelectedMediaPlan();
            if (mediaplan == null)
                return;

            // A plan without a loaded spot list cannot receive spots; an error box is shown
            // instead.
            if (!MediaplanSpots.ContainsKey(mediaplan.Id))
            {
                MessageBox.Show(Resources.Str_SpotAdditionError, Resources.Str_Error, 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            mediaplan.ReloadPhonograms();
            foreach (Phonogram phonogram in MediaplanSpots[mediaplan.Id])
            {
                if (phonogram.PlanNumber > mpMaxTraillerIndex)
                    mpMaxTraillerIndex = phonogram.PlanNumber;
            }

            // index starts at 0 and the highest number is never negative, so this yields highest +
            // 1.
            index = (short)(Math.Max(index, mpMaxTraillerIndex) + 1);

            if (type.Template == SpotType.SponsoringSpot)
            {
                // Получить список контекстов роликов спонсоров
                List<ExternalPhonogram> slist = CurrentComponent.DataAccessor.GetExternalPhonograms(this);
                foreach (IPhonogramItem item in slist)
                {
                    var p = new Phonogram(CurrentComponent);
                    // Wraps the external item as the phonogram's only inner item, numbered by
                    // InnerPhonograms.GetNewNumber.
                    var refItem = new ReferenceSet<IPhonogramItem>.ReferenceItem(item, null, null, p.InnerPhonograms.GetNewNumber());
                    p.InnerPhonograms.Add(refItem);
                    // Post-increment: the first sponsor spot takes index, and the next one index +
                    // 1.
                    p.PlanNumber = index++;
                    p.MediaPlan = mediaplan;
                    p.CovenanteeID = mediaplan.Covenantee.Id;
                    p.Type = type;
                    p.PlacementMethod = CurrentComponent.Settings.DefaultSpotPosition;
                    // The attributes are passed to the data accessor here, before the phonogram is
                    // added to the unsaved list.
                    CurrentComponent.DataAccessor.UpdatePhonogramAtrributes(p);
                    AddPhonogram(mediaplan.Id, p);
                }
            }
            else
            {
                Phonogram phonogram = PhonogramInput.Get(CurrentComponent, type.Template, type.ShowType);
                if (phonogram != null)
                {
                    phonogram.MediaPlan = mediaplan;
                    phonogram.CovenanteeID = mediaplan.Covenantee.Id;
                    phonogram.PlanNumber = index;
                    phonogram.PlacementMethod = CurrentComponent.Settings.DefaultSpotPosition;
                    CurrentComponent.DataAccessor.UpdatePhonogramAtrributes(phonogram);

                    AddPhonogram(mediaplan.Id, phonogram);
                }
            }
        }

        /// <summary>
        /// For non-federal spots, the local spot is played when one is available and the given spot
        /// otherwise. The first loop refuses playback if any external inner item is flagged
        /// removed, so nothing plays in that case.
        /// </summary>
        private void PlayPhonogram(Phonogram ph)
        {
            if (ph == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_SpotDoesNotExist);
                return;
            }

            ph = ph.IsFederalSpot ? ph : ph.AvailableLocalSpot ?? ph;
            if (ph == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_MultilocalSpotDoesNotExist);
                return;
            }
            
            // check if any of multilocal spot is deleted
            foreach (IPhonogramItem subPh in ph.InnerPhonograms.Items)
            {
                if (subPh is ExternalPhonogram)
                {
                    var trailer = (ExternalPhonogram) subPh;
                    if (trailer.RemovedFlag)
                    {
                        MessageBox.Show(Resources.Str_PhonogramDeleted, Resources.Str_Warning);
                        return;
                    }
                }
            }
            
            // Items play in order. A missing file stops the loop with a warning, after earlier
            // items have already been sent to play.
            foreach (var phItem in ph.InnerPhonograms.Items)
            {
                if (phItem is ExternalPhonogram)
                {
                    var trailer = (ExternalPhonogram)phItem;
                    if (trailer == null)
                        continue;
                    
                    // A null file name becomes an empty string, which File.Exists reports as
                    // missing.
                    string fileName = trailer.FileName != null ? trailer.FileName.Trim() : string.Empty;
                    if (!File.Exists(fileName))
                    {
                        MessageBox.Show(Resources.Str_SpotNotExist, Resources.Str_Warning, 
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Passes the form's window handle, as an int, together with the trailer id.
                    CurrentComponent.CallbackTable.PlayTrailer(Handle.ToInt32(), trailer.Id);
                }
            }
        }

        /// <summary>
        /// Matches by GetHashCode equality against both direct spots and their substitute spots.
        /// Only the first match is replaced, then the method returns.
        /// </summary>
        private void UpdateMediaplanSpot(Phonogram ph)
        {
            foreach (var spots in MediaplanSpots)
            {
                for (int i = 0; i < spots.Value.Count; i++)
                {
                    Phonogram spot = spots.Value[i];
                    if (spot.GetHashCode() == ph.GetHashCode())
                    {
                        spots.Value[i] = ph;
                        return;
                    }
                    foreach (var replacement in spot.SubstSpots)
                    {
                        if (replacement.Spot.GetHashCode() == ph.GetHashCode())
                        {
                            replacement.Spot = ph;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches only the column for CurrentDate, across all rows. Unlike UpdateMediaplanSpot,
        /// it replaces every matching spot and substitute, not just the first.
        /// </summary>
        private void UpdateVerticalGridSpots(Phonogram ph)
        {
            int colIndex = GetGridBlockIndexByDate(CurrentDate);
            for (int rowIndex = 0; rowIndex < advertisingGridView.RowsCount; rowIndex++)
            {
                GridBlock block = advertisingGridView.GetBlock(colIndex, rowIndex);
                if(block == null) 
                    continue;
                
                foreach (var spot in block.Phonograms)
                {
                    Phonogram p = (Phonogram) spot.Value;
                    if (p.GetHashCode() == ph.GetHashCode())
                    {
                        spot.Value = ph;
                    }
                    foreach (var replacement in p.SubstSpots)
                    {
                        if (replacement.Spot.GetHashCode() == ph.GetHashCode())
                        {
                            replacement.Spot = ph;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The data accessor is called first. Then the edited instance is placed into the spot
        /// lists and the current day's blocks, the plan's phonograms are reloaded, and the bindings
        /// are reset without metadata so the grid redraws its rows.
        /// </summary>
        private void ChangeSpotProps(Phonogram ph)
        {
            CurrentComponent.DataAccessor.UpdatePhonogramAtrributes(ph);
            CurrentComponent.DataAccessor.UpdatePhonogramsDuration();

            UpdateMediaplanSpot(ph);

            UpdateVerticalGridSpots(ph);

            ph.MediaPlan.ReloadPhonograms();

            SpotsGridBindingSource.ResetBindings(metadataChanged: false);
        }

        /// <summary>
        /// Works on the first selected row only.
        /// </summary>
        private void playTrailerToolStripButton_Click(object sender, EventArgs e)
        {
            if (SpotsGrid.SelectedRows.Count == 0)
                return;

            Phonogram phonogram = (Phonogram) SpotsGrid.SelectedRows[0].DataBoundItem;
            if (phonogram == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_SpotDoesNotExist);
                return;
            }
            PlayPhonogram(phonogram);
        }

        /// <summary>
        /// Checks in order, each stopping with a message: the spot is null, the plan is locked, the
        /// spot exists in version 0, no plan is selected, or the user cancels removing a spot in
        /// use. The handler reads SelectedRows[0] directly; OnSpotGridSelectionChanged enables the
        /// button only when a row is selected.
        /// </summary>
        private void removeTrailerToolStripButton_Click(object sender, EventArgs e)
        {
            // remove trailers or mediaplan spot
            Phonogram ph = (Phonogram)SpotsGrid.SelectedRows[0].DataBoundItem;
            if (ph == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_SpotDoesNotExist);
                return;
            }
            if (IsObjectLocked(ph.MediaPlan.Id))
            {
                MessageBox.Show(Resources.Str_SpotDoesNotRemoveBecauseLocked, Resources.Str_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (CurrentComponent.DataAccessor.SpotExistsInVersion(ph, 0))
            {
                MessageBox.Show(Resources.Str_SpotDoesNotRemove, Resources.Str_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MediaPlan mediaplan = GetSelectedMediaPlan();
            if (mediaplan == null)
            {
                MessageBox.Show(Resources.Str_MediaplanIsNotSelected, Resources.Str_Error,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Asks for confirmation only when the grid reports the spot as in use; otherwise
            // removal goes ahead.
            if (advertisingGridView.CheckInUse(ph) && 
                DialogResult.Cancel == MessageBox.Show(
                Resources.Str_ConfirmToDeleteSpot_Text,
                Resources.Str_ConfirmToDeleteSpot_Title,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question))
            {
                return;
            }

            // remove from basic grid
            var rowIndexes = new List<int>();
            for (int rowIndex = 0; rowIndex != advertisingGridView.Rows.Count; rowIndex++)
            {
                for (int colIndex = 0; colIndex != advertisingGridView.ColumnsCount; colIndex++)
                {
                    GridBlock block = advertisingGridView.GetBlock(colIndex, rowIndex);
                    if(block == null) continue;

                    // Matches by plan number and media plan rather than by reference, so copies of
                    // the spot in any block or substitute position are found. Each block gives up
                    // the reference FindReference returns.
                    var phRef = block.Phonograms.FindReference((phRef) =>
                    {
                        bool isMatch = phRef.Value.PlanNumber == ph.PlanNumber &&
                                       phRef.Value.MediaPlan == ph.MediaPlan;
                        if (isMatch) return true;

                        foreach (var replacement in phRef.Value.SubstSpots)
                        {
                            if (replacement.Spot.PlanNumber == ph.PlanNumber &&
                                replacement.Spot.MediaPlan == ph.MediaPlan)
                                return true;
                        }

                        return false;
                    });
                    if (phRef != null)
                    {
                        // проверка на наличие позиций в удаляемом споте произведена выше
                        advertisingGridView.RemoveSpot(block, phRef);
                    }
                }
            }

            MediaplanSpots[mediaplan.Id].Remove(ph);

            // смещение относительных номеров вверх в медиаплане
            short removedPhonogramPlanNumber = ph.PlanNumber;
            foreach (Phonogram phonogram in MediaplanSpots[mediaplan.Id])
            {
                if (phonogram.PlanNumber > removedPhonogramPlanNumber)
                    phonogram.PlanNumber--;
            }

            // Re-runs the button-state logic for the changed list before the grids are redrawn.
            OnSpotGridSelectionChanged(this, EventArgs.Empty);

            SpotsGrid.Invalidate();

            // verticalGrid
            RedrawAllHorizontalCells();

            RedrawVerticalGridRows(true);
            VerticalGrid.Selection.ResetSelection(true);
            IndicateChanges(true);
        }

        /// <summary>
        /// Reads SelectedRows[0] directly and edits the local spot when one is available, otherwise
        /// the selected spot.
        /// </summary>
        private void ShowSpotProps()
        {
            var selectedPhonogram = (Phonogram) SpotsGrid.SelectedRows[0].DataBoundItem;
            if (selectedPhonogram == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_SpotDoesNotExist);
                return;
            }
            Phonogram ph = selectedPhonogram.AvailableLocalSpot == null
                ? selectedPhonogram
                : selectedPhonogram.AvailableLocalSpot;
            SpotPropertyChange(ph);
        }

        private void changeTrailerToolStripButton_Click(object sender, EventArgs e)
        {
            ShowSpotProps();
        }

        /// <summary>
        /// A copy gets the next number after the plan's highest, found the same way as in
        /// AddTrailer.
        /// </summary>
        private void createSpotCopyToolStripButton_Click(object sender, EventArgs e)
        {
            var selectedPhonogram = (Phonogram) SpotsGrid.SelectedRows[0].DataBoundItem;
            if (selectedPhonogram == null)
            {
                CurrentComponent.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, Resources.Str_SpotDoesNotExist);
                return;
            }

            short index = 0;
            short mpMaxTraillerIndex = 0;
            MediaPlan mediaplan = GetSelectedMediaPlan();
            if (mediaplan == null)
                return;

            if (!MediaplanSpots.ContainsKey(mediaplan.Id))
            {
                MessageBox.Show(Resources.Str_SpotAdditionError, Resources.Str_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            mediaplan.ReloadPhonograms();
            foreach (Phonogram phonogram in MediaplanSpots[mediaplan.Id])
            {
                if (phonogram.PlanNumber > mpMaxTraillerIndex)
                    mpMaxTraillerIndex = phonogram.PlanNumber;
            }

            index = (short)(Math.Max(index, mpMaxTraillerIndex) + 1);

            Phonogram phonogramCopy = selectedPhonogram.DeepClone();
            // Id 0 also makes ResetChanges drop this plan's list on reset.
            phonogramCopy.Id = 0; // выставить признак нового спота
            // Both branches give the current index, because index++ returns the value before
            // incrementing. For example, a highest number of 4 gives 5 for either spot type.
            phonogramCopy.PlanNumber = !phonogramCopy.Type.IsShowSpot() ? index : index++;
            AddPhonogram(mediaplan.Id, phonogramCopy);
        }

        /// <summary>
        /// Skipped while the form is rebuilding. Button states are first set from the selection and
        /// OnlySelectedMediaplanSpots, then narrowed by the selected spot's plan type. A non-Local
        /// plan turns off add, remove and copy, and only MultiLocal enables changeFederalSpot.
        /// </summary>
        private void OnSpotGridSelectionChanged(object sender, EventArgs e)
        {
            if (RebuildProcessData) return;

            bool spotInGridSelected = SpotsGrid.SelectedRows.Count > 0;
            MediaPlan mediaplanSelected = GetSelectedMediaPlan();
            addTrailerBtn.Enabled = OnlySelectedMediaplanSpots && mediaplanSelected != null && 
                mediaplanSelected.PlanType == MediaPlanType.Local;
            changeTrailerToolStripButton.Enabled = spotInGridSelected;
            removeTrailerToolStripButton.Enabled = spotInGridSelected && OnlySelectedMediaplanSpots;
            playTrailerToolStripButton.Enabled = spotInGridSelected;
            createSpotCopyToolStripButton.Enabled = spotInGridSelected && OnlySelectedMediaplanSpots;
            changeFederalSpot.Enabled = false;
            // Can turn play back off for sponsoring spots after it was enabled just above.
            UpdatePlayBtnState();

            Phonogram phonogram = null;
            if (spotInGridSelected)
            {
                DataGridViewRow currentRow = SpotsGrid.SelectedRows[0];
                phonogram = (Phonogram) currentRow.DataBoundItem;
            }
            // When the grid lists spots of all plans, selecting a spot also selects its media
            // plan.
            if (!OnlySelectedMediaplanSpots && phonogram != null)
            {
                SelectMediaplan(phonogram.MediaPlan);
            }
            if (phonogram != null)
            {
                addTrailerBtn.Enabled = phonogram.MediaPlan.PlanType == MediaPlanType.Local ? addTrailerBtn.Enabled : false;
                removeTrailerToolStripButton.Enabled = phonogram.MediaPlan.PlanType == MediaPlanType.Local
                                                           ? removeTrailerToolStripButton.Enabled
                                                           : false;
                createSpotCopyToolStripButton.Enabled = phonogram.MediaPlan.PlanType == MediaPlanType.Local
                                                            ? createSpotCopyToolStripButton.Enabled
                                                            : false;
                changeFederalSpot.Enabled = phonogram.MediaPlan.PlanType == MediaPlanType.MultiLocal;
            }
        }

        /// <summary>
        /// Leaves the play button as it was when nothing is selected or the row has no bound item.
        /// </summary>
        private void UpdatePlayBtnState()
        {
            if (SpotsGrid.SelectedRows.Count <= 0) 
                return;
            
            var selectedPhonogram = (Phonogram) SpotsGrid.SelectedRows[0].DataBoundItem;
            if (selectedPhonogram == null) 
                return;
            
            playTrailerToolStripButton.Enabled = selectedPhonogram.Type.Template != SpotType.SponsoringSpot;
        }

        private void onlyFilledRowsBtn_Click(object sender, EventArgs e)
        {
            VisibleCellsByFilters();
        }

        private void advertisingBlocksBtn_Click(object sender, EventArgs e)
        {
            VisibleCellsByFilters();
        }

        /// <summary>
        /// Adds one entry per checked type button; with none checked, the list is empty.
        /// </summary>
        private List<GridBlockType> GetVisibleBlockTypes()
        {
            var visibleBlockTypes = new List<GridBlockType>();
            if (advertisingBlocksBtn.Checked)
                visibleBlockTypes.Add(GridBlockType.Advertisement);
            if (newsBlocksBtn.Checked)
                visibleBlockTypes.Add(GridBlockType.News);
            if (showBlocksBtn.Checked)
                visibleBlockTypes.Add(GridBlockType.Show);
            if (musicBlocksBtn.Checked)
                visibleBlockTypes.Add(GridBlockType.Music);
            if (untypedBlocksBtn.Checked)
                visibleBlockTypes.Add(GridBlockType.Undefined);

            return visibleBlockTypes;
        }

        private bool IsBlockByTypeVisible(GridBlock block)
        {
            List<GridBlockType> visibleTypes = GetVisibleBlockTypes();
            // Returns false for a null block, and for every block when no type is checked.
            return visibleTypes.Exists(blockType => block != null && block.Type == blockType);
        }

        // Скрыть/отобразить ячейки, не удовлетворяющие фильтрам заполненности и конфликтам
        private void showConflictButton_Click(object sender, EventArgs e)
        {
            VisibleCellsByFilters();
        }

        /// <summary>
        /// Any block edit in the grid view marks the form as changed and refreshes the close-day
        /// button title.
        /// </summary>
        private void OnGridViewBlockChanged(GridBlock block)
        {
            IndicateChanges(true);
            UpdateClosedDayButtonTitle();
        }
    }
}
