/*
 * Toolbar and popup-menu handlers that act on the media plan selected in the grid. Each handler
 * gathers choices through modal dialogs, calls the data accessor to persist the change, writes an
 * action-log entry and reloads the affected grids. Handlers that restructure a plan (extract, add
 * schedule, transform, change schedules) lock it with a LockEditor keyed "name_id" before editing.
 * They release the lock in a finally block and reload the media plan grid only after that.
 * RefreshMediaPlanToolbarButtons checks the same key, so buttons for a plan that is locked
 * elsewhere are disabled. Copy and extract pick the new plan's name by the same rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solrovan.Events;
using D3API;
using storm.controls;
using MediaPlanner.ObjectModel;
using Solrovan.Sys;
using Solrovan;
using D23API;
using System.Windows.Forms;
using System.Drawing;
using MediaPlanner.Utilities;
using MediaPlanner.Forms;
using d = D23API;
using NetHelpers.Localized;
using Solrovan.Plugins;
using System.Data;
using MediaPlanner.DataAccess;
using Solrovan.Helpers;
using d3 = D3API;
using MediaPlanner.Properties;
using Utils;
using DocumentFormat.OpenXml.Spreadsheet;

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IMediaPlannerComponent
    {
        #region EventHandlers

        /// <summary>
        /// Changing owners needs two rights: the general EditMediaPlanOwners right, then a second
        /// one that depends on whether the current user is already an owner. If only the first
        /// check passes, no owners change, but the grid row is still rewritten from the plan's
        /// current owners.
        /// </summary>
        private void editMpOwnersButton_Click(object sender, EventArgs e)
        {
            var mediaPlan = GetSelectedMediaPlan();

            if (mediaPlan == null)
                return;

            if (this.component.CheckPermission(RIGHTS.EditMediaPlanOwners, false))
            {
                // For example, if the current user's id is among the owners,
                // EditMediaPlanOwners_Remove is required; otherwise EditMediaPlanOwners_Set is
                // required.
                if (this.component.CheckPermission(mediaPlan.ContainsOwner(this.component.GetCurrentUser().Id) ? RIGHTS.EditMediaPlanOwners_Remove : RIGHTS.EditMediaPlanOwners_Set, false))
                {
                    // The dialog receives every user plus the current owners and returns the
                    // chosen set. That set replaces the owners on the in-memory plan first and is
                    // then saved to the store under the plan id.
                    IEnumerable<User> selectedUsers = MediaPlannerEntityHelper.EditMediaplanOwners(this.component.DataAccessor.GetUsers(), mediaPlan.GetOwners().ToList(), this);
                    mediaPlan.SetOwners(selectedUsers);
                    this.component.DataAccessor.OwnersSave(mediaPlan.Id, selectedUsers);

                }

                // The grid is patched in place rather than reloaded: the BindingSource's
                // underlying DataTable has its userName cell rewritten. If the data source is not
                // a DataTable, nothing is updated.
                var dtable = ((BindingSource)this.mediaplansGrid.DataSource).DataSource as DataTable;
                if (dtable == null)
                    return;
                foreach (DataRow row in dtable.Rows)
                {
                    // Every row whose int "id" column equals the plan id is updated, so a
                    // duplicated row would also be refreshed.
                    if ((int)(row["id"]) == mediaPlan.Id)
                        row["userName"] = MediaPlannerEntityHelper.MediaplanOwnersToString(mediaPlan.GetOwners().ToList());
                }
            }
        }

        private void moveMediaPlanButton_Click(object sender, EventArgs e)
        {
            var mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;

            this.MoveMediaPlanDialog(mediaPlan);
        }

        private void copyMediaplanButton_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;
            // Answering No cancels the copy before any other dialog is shown.
            if (MessageBox.Show(this, Resources.Str_ConfirmCopyMediaPlan,
                            Resources.Str_Confirmation, MessageBoxButtons.YesNo,
                            MessageBoxIcon.Asterisk) == DialogResult.No)
                return;

            int version = 0;
            // Only plans whose status is Worked or later, by enum order, ask which version (layer)
            // to copy from. Earlier statuses copy version 0.
            if (mediaPlan.Status >= MediaPlanStatus.Worked)
            {
                var selectVersionFrom = new SelectVersion();
                if (DialogResult.Cancel == selectVersionFrom.ShowDialog())
                    return;
                version = selectVersionFrom.GetVersion();
            }

            // For a plan with one schedule, the schedule list sent to CopyMediaPlan is that
            // schedule's id. For MultiLocal plans it is replaced by the comma-joined ids the user
            // checks.
            var schedules = mediaPlan.Schedule.Id.ToString();
            if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
            {
                // The original ScheduleItems list is kept so it can be restored once
                // UpdateMediaplanCost has been run on the narrowed selection. For example, a plan
                // with schedules 3, 7 and 9 where the user checks 3 and 9 produces "3,9". The cost
                // is computed for those two schedules, and the plan then gets back all three.
                var ms = new List<Schedule>(mediaPlan.ScheduleItems);

                var schedulesForm = new Forms.SelectSchedulesForm(mediaPlan.ScheduleItems);
                if (DialogResult.OK != schedulesForm.ShowDialog())
                    return;

                mediaPlan.ScheduleItems = schedulesForm.ChekedSchedules;
                schedules = String.Join(",", schedulesForm.CheckedSchedulesId.ToArray());

                UpdateMediaplanCost(mediaPlan);

                mediaPlan.ScheduleItems = ms;
            }

            String name = mediaPlan.Name;
            // Name rules: the user is prompted for a name only when the equal-name check is
            // disabled and auto-generation is off. With auto-generation on, the data accessor
            // supplies the next name. Otherwise the copy keeps the source plan's name.
            if (Settings.DisableEqualsMediaPlanNameCheck && !this.component.Settings.MediaplanNameAutoGenerate)
            {
                var editStringForm = new EditStringItemForm(name);
                editStringForm.OnCheckString += EditStringForm_OnCheckString;
                editStringForm.Text = Resources.Str_EditMediaplanName;
                if (DialogResult.OK != editStringForm.ShowDialog())
                    return;
                name = editStringForm.StringName;
            }
            else if (component.Settings.MediaplanNameAutoGenerate)
            {
                name = component.DataAccessor.GetNextMediaplanName();
            }

            // CopyMediaPlan reports success as a bool. Only a successful copy is logged and
            // followed by a grid reload; a false result ends the handler with no message.
            if (component.DataAccessor.CopyMediaPlan(mediaPlan, name, schedules, version))
            {
                var message = new StringBuilder();
                message.AppendFormat("@ Copy mediaplan @ MediaplanSrc={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                // CopyMediaPlan returns no id for the new plan, so -1 is written as the
                // destination id.
                message.AppendFormat("@ MediaplanDst={0}({1}), ", -1, name);
                message.AppendFormat("@ Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                message.AppendFormat("@ Schedules={0}, ", schedules);
                message.AppendFormat("@ Layer={0} ", version);

                this.WriteLog(message.ToString(), Actions.CopyMediaplan);

                this.UpdateMediaPlanGrid();
            }
        }

        /// <summary>
        /// Enabled state of every media plan button and menu item is recomputed from the current
        /// selection. A plan marked IgnoreByMediaPlaner counts as both locked and opened, which
        /// disables every action gated on either condition.
        /// </summary>
        public void RefreshMediaPlanToolbarButtons()
        {
            MediaPlan mediaPlan = this.GetSelectedMediaPlan();
            // The lock key "name_id" must match the key the editing handlers pass to LockEditor.
            // For example, a plan named Spring with id 42 is checked as "Spring_42".
            bool isMediaPlanLocked = mediaPlan != null && (mediaPlan.IgnoreByMediaPlaner || LockEditor.IsObjectLocked(this.component.DataAccessor, String.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id)));
            bool isMediaPlanOpened = mediaPlan != null && (mediaPlan.IgnoreByMediaPlaner || this.openedMediaPlanForms.Contains(mediaPlan));

            // Adding a plan depends on a counterparty being selected, not on a media plan being
            // selected.
            this.addMediaplanToolStripButton.Enabled = this.GetSelectedCovenanteeId() != null;
            this.changeMediaplanToolStripButton.Enabled = mediaPlan != null;
            this.simpleChangeMediaplanToolStripButton.Enabled = mediaPlan != null && !mediaPlan.IgnoreByMediaPlaner;
            this.changeMediaplanCardToolStripButton.Enabled = mediaPlan != null && !mediaPlan.IgnoreByMediaPlaner;
            this.removeMediaplanToolStripButton.Enabled = mediaPlan != null && !isMediaPlanOpened;
            this.newMediaPlanBillToolStripButton.Enabled = mediaPlan != null;
            this.mediaPlanAirCertificateReportBtn.Enabled = mediaPlan != null;
            this.mediaPlanReportToolStripBtn.Enabled = mediaPlan != null;
            this.moveMediaPlanButton.Enabled = mediaPlan != null && !isMediaPlanLocked;
            this.editMpOwnersButton.Enabled = mediaPlan != null && !isMediaPlanLocked;
            this.copyMediaplanButton.Enabled = mediaPlan != null;
            // Schedule-level actions need an unlocked MultiLocal plan with no editor form open.
            // For a Local plan, only the transform item can be enabled among them.
            this.addScheduleMenuItem.Enabled = mediaPlan != null && !isMediaPlanOpened
                                               && mediaPlan.PlanType == MediaPlanType.MultiLocal && !isMediaPlanLocked;
            this.extractScheduleMenuItem.Enabled = mediaPlan != null && !isMediaPlanOpened
                                                   && mediaPlan.PlanType == MediaPlanType.MultiLocal && !isMediaPlanLocked;
            this.mpTransformMenuItem.Enabled = mediaPlan != null && !isMediaPlanOpened && !isMediaPlanLocked;
            this.ChangeSchedulesMenuItem.Enabled = mediaPlan != null && !isMediaPlanOpened
                                                   && mediaPlan.PlanType == MediaPlanType.MultiLocal
                                                   && !isMediaPlanLocked;
            // Trailer grid selection is refreshed last so it follows the newly evaluated media
            // plan selection.
            UpdateTrailersGridSelection();
        }

        private void popupMenuButton_Click(object sender, EventArgs e)
        {
            // The menu is anchored at the button's top-right corner. The point is converted to
            // screen coordinates because the strip's Show(Point) overload expects screen
            // coordinates.
            var menuLocation = new Point(this.popupMenuButton.Right, this.popupMenuButton.Top);
            this.popupMenuStrip.Show(this.PointToScreen(menuLocation));
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The setting is read before the dialog opens so that a full refresh runs only if the
            // OK'd dialog actually changed whether ignored plans are hidden. Reports and spot
            // types are refreshed after any OK.
            var hideIgnoredMediaPlans = this.component.Settings.HideIgnoredMediaPlans;
            using (var optionsForm = new OptionsForm(this.component, OptionType.Common))
            {
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    if (hideIgnoredMediaPlans != this.component.Settings.HideIgnoredMediaPlans)
                        this.FullRefresh();

                    this.UpdateReports();
                    this.UpdateSpotTypesDropDown();
                }
            }
        }

        private void localSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Local options affect only reports, so accepting them refreshes just the report list.
            using (var optionsForm = new OptionsForm(this.component, OptionType.Local))
            {
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    this.UpdateReports();
                }
            }
        }

        private void managersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ManagersForm(this.component).ShowDialog();
        }

        private void frequenciesMenuItem_Click(object sender, EventArgs e)
        {
            new SchedulesForm(this.component).ShowDialog();
        }

        private void rateShedulesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var tariffScaleSelectForm = new TariffScaleSelectForm(this.component))
            {
                tariffScaleSelectForm.ShowDialog();
            }
        }

        private void viewingGridsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Without the ViewingGrid_View right, nothing opens.
            if (!this.component.CheckPermission(RIGHTS.ViewingGrid_View, false))
                return;
            // The picker opens with no network or schedule preselected and defaults to the same
            // time tomorrow. Its choices seed the viewing-grid form.
            var form = new AdvertisingScheduleChangeForm(this, null, null, DateTime.Now + TimeSpan.FromDays(1));
            if (DialogResult.OK != form.ShowDialog())
                return;
            var newForm = new AdvertisingScheduleForm(this, form.Network, form.Schedule, form.DateTime);
            // The extract-finish handler is attached only while the modal form is shown and is
            // detached after it closes, so the form does not keep the handler.
            newForm.OnExtractScheduleFinish += AdvertisingSchedule_OnExtractScheduleFinish;
            newForm.ShowDialog();
            newForm.OnExtractScheduleFinish -= AdvertisingSchedule_OnExtractScheduleFinish;
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.FullRefresh();
        }

        /// <summary>
        /// The whole media plan cache is cleared before the media plan grid is reloaded so the grid
        /// reads fresh data. Dependent grids follow, and toolbar buttons are recomputed last
        /// against the new selection.
        /// </summary>
        private void FullRefresh()
        {
            this.UpdateCovenanteeGrid(-1);
            this.component.DataAccessor.ClearMediaPlanCache();
            this.UpdateMediaPlanGrid();
            this.UpdateTrailersGrid();
            this.UpdateAccountsGrid();
            this.UpdatePaymentsGrid();
            this.RefreshMediaPlanToolbarButtons();
        }

        private void closeDayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the day is refused while any media plan editor form is open.
            if (this.openedMediaPlanForms.Count > 0)
            {
                MessageBox.Show(Resources.Str_OnCloseDayOpenedMediaPlansNotification, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            new CloseDayForm(this.component).ShowDialog();
        }

        private void playHistoryControlMenuItem_Click(object sender, EventArgs e)
        {
            var releasedForm = new ReleasedForm(this.component);
            releasedForm.ShowDialog();
        }

        private void linuxPlayHistoryControlMenuItem_Click(object sender, EventArgs e)
        {
            var releasedForm = new AdvancedPlayHistory(this.component);
            releasedForm.ShowDialog();
        }

        private void relocatingSpotsMenuItem_Click(object sender, EventArgs e)
        {
            var frm = new ArrangeLostPhonogramsForm(this, null);

            if (DialogResult.OK != frm.ShowDialog())
                return;
            // An unknown arrange type, like a cancelled dialog, ends the handler silently. A
            // missing schedule raises an alert instead.
            if (frm.ArrangeType == PhonogramArrangeType.unknown)
                return;
            var schedule = frm.CurrentSchedule;
            if (schedule == null)
            {
                SendAlert(Resources.AlertScheduleNotSelected);
                return;
            }
            // Only the date parts of the chosen range are used. The plans found are then narrowed
            // to those that contain the chosen schedule.
            var mps = DataAccessor.GetMediaPlansBySpotPositionsRange(frm.Begin.Date, frm.End.Date, false);
            mps = mps.Where(x => x.ScheduleExists(schedule.Id)).ToList();
            
            var dlg = new MediaPlanner.Forms.Progress(Resources.Str_RelocatingSpots, string.Format(Resources.Str_ProgressDone, "0", mps.Count.ToString()));

            dlg.ProgressLine.Maximum = mps.Count;
            // The step handler gets its work through UserObject as a pair of the arrange type and
            // the plan list. The progress bar maximum equals the number of plans, one step per
            // plan.
            dlg.UserObject = new KeyValuePair<PhonogramArrangeType, List<MediaPlan>>(frm.ArrangeType, mps);
            dlg.OnUpdateStep += new MediaPlanner.Forms.Progress.UpdateStep(progressDlg_OnUpdateStep);
            dlg.ShowDialog();
            // After the dialog closes, UserObject is read back as a list of alert strings, so the
            // step handler must leave a List<string> there. Each string is sent as a component
            // alert.
            List<string> list = (List<string>)dlg.UserObject;
            foreach (var str in list)
            {
                component.SendAlert(str);
            }
        }

        private void extractScheduleMenuItem_Click(object sender, EventArgs e)
        {
            MediaPlan mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;

            // Locking before any dialog keeps other editors off the plan while the user chooses
            // schedules.
            var editor = new LockEditor(this, String.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
            editor.OnError += lockEditor_OnError;
            editor.Lock();

            try
            {
                // A failed lock sets ContainsError and raises OnError. Returning inside try still
                // runs the finally block, so Unlock and the unsubscribe happen on every exit path,
                // including cancels.
                if (editor.ContainsError)
                    return;

                var frm = new ExtractSchedule(mediaPlan);
                // Several schedules may be checked; their ids are sent as one comma-joined string.
                frm.SetMultiSelectItems(true);
                frm.SetTitleAndButton(Resources.Str_ExtractSchedule, Resources.Str_Extract);
                if (DialogResult.OK != frm.ShowDialog())
                    return;

                var schedules = string.Join(",", frm.CheckedSchedulesId.ToArray());


                // The new plan's name follows the same rules as copying: prompt, auto-generate or
                // keep the source name.
                String name = mediaPlan.Name;
                if (Settings.DisableEqualsMediaPlanNameCheck && !this.component.Settings.MediaplanNameAutoGenerate)
                {
                    var editStringForm = new EditStringItemForm(name);
                    editStringForm.OnCheckString += EditStringForm_OnCheckString;
                    editStringForm.Text = Resources.Str_EditMediaplanName;
                    if (DialogResult.OK != editStringForm.ShowDialog())
                        return;
                    name = editStringForm.StringName;
                }
                else if (component.Settings.MediaplanNameAutoGenerate)
                {
                    name = component.DataAccessor.GetNextMediaplanName();
                }

                // On success, only this plan's cache entry is cleared, which is enough for the
                // following grid reload to see the change. On failure the user gets an error box
                // and the cache is left as is.
                if (component.DataAccessor.GoForExtractSchedule(mediaPlan.Id, name, schedules, true))
                {
                    // Добавляем запись в историю действий
                    var message = new StringBuilder();
                    message.AppendFormat("@ Extract schedule from mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                    message.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                    message.AppendFormat("Network={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
                    message.AppendFormat("Schedules={0}", schedules);
                    this.component.WriteLog(message.ToString(), Actions.ExtractMediaPlanSchedules);

                    this.component.DataAccessor.ClearMediaPlanCache(mediaPlan.Id);
                }
                else
                {
                    MessageBox.Show(Resources.Str_CannotSchedulesExtract, Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                editor.Unlock();
                editor.OnError -= lockEditor_OnError;
            }



            try
            {
                // The grid is reloaded after the lock has been released, whatever the outcome
                // inside the try block.
                UpdateMediaPlanGrid();
            }
            catch (Exception)
            {

            }
        }

        private void AddScheduleMenuItem_Click(object sender, EventArgs e)
        {
            var mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;

            var editor = new LockEditor(this, String.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
            editor.OnError += lockEditor_OnError;
            editor.Lock();

            try
            {
                if (editor.ContainsError)
                    return;
                // Candidate schedules are the network's schedules that the plan does not already
                // contain. If none remain, a warning is shown and the handler stops.
                var allSchedules = this.dataAccessor.GetSchedulesByNetwork(mediaPlan.Network);

                allSchedules = allSchedules.Where(x => !mediaPlan.ScheduleExists(x.Id)).ToList();

                if (allSchedules.Count == 0)
                {
                    MessageBox.Show(Resources.Str_NoAvailableSchedules, Resources.Str_Alert
                        , MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                var frm = new SelectScheduleForm(allSchedules);
                if (DialogResult.OK != frm.ShowDialog())
                    return;

                // The first existing schedule whose id is not -1 is sent along with the new
                // schedule and the plan's tariff scale when adding to the MultiLocal plan.
                Schedule anyAboveTheFoldSchedule = mediaPlan.ScheduleItems.FirstOrDefault(x => x.Id != -1);

                Schedule schedule = frm.GetSelectedSchedule();
                // If adding fails, an error box is shown and the cache is left untouched. The
                // cache entry is cleared only after a successful add.
                if (!this.dataAccessor.AddScheduleToMultilocalMediaplan(mediaPlan.Id, schedule.Id, mediaPlan.TariffScale.Id, anyAboveTheFoldSchedule.Id))
                {
                    MessageBox.Show(Resources.Str_ScheduleWasNotAdded, Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                component.DataAccessor.ClearMediaPlanCache(mediaPlan.Id);
            }
            finally
            {
                editor.Unlock();
                editor.OnError -= lockEditor_OnError;
            }

            try
            {
                UpdateMediaPlanGrid();
            }
            catch (Exception)
            {

            }
        }

        private void mpTransformMenuItem_Click(object sender, EventArgs e)
        {
            var mediaPlan = GetSelectedMediaPlan();
            if (mediaPlan == null)
                return;

            var editor = new LockEditor(this, String.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
            editor.OnError += lockEditor_OnError;
            editor.Lock();

            try
            {
                if (editor.ContainsError)
                    return;

                string schedules = string.Empty;
                // Transformation goes both ways. A MultiLocal plan becomes Local around one
                // schedule picked in a single-select list. Any other plan becomes MultiLocal
                // starting from its current schedule id.
                if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
                {
                    var frm = new ExtractSchedule(mediaPlan);
                    frm.SetMultiSelectItems(false);
                    frm.SetTitleAndButton(Resources.Str_TransformTitle, Resources.Str_Transform);
                    if (DialogResult.OK != frm.ShowDialog())
                        return;

                    schedules = string.Join(",", frm.CheckedSchedulesId.ToArray());
                }
                else
                {
                    schedules = mediaPlan.Schedule.Id.ToString();
                }

                // The user must confirm with OK; Cancel leaves the plan unchanged while still
                // releasing the lock.
                DialogResult dr = MessageBox.Show(
                    Resources.Str_TransformQuestion, Resources.Str_Alert, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                if (DialogResult.OK != dr)
                    return;

                bool transformRes = false;
                if (mediaPlan.PlanType == MediaPlanType.MultiLocal)
                    transformRes = component.DataAccessor.TransformToLocalMediaplan(mediaPlan.Id, schedules, mediaPlan.TariffScale.Id);
                else
                    transformRes = component.DataAccessor.TransformToMultiLocalMediaplan(mediaPlan.Id, schedules, mediaPlan.TariffScale.Id);

                if (!transformRes)
                {
                    MessageBox.Show(Resources.Str_TransformationError, Resources.Str_Alert
                        , MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                var message = new StringBuilder();
                message.AppendFormat("@ Mediaplan transform @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                message.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                message.AppendFormat("Network={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
                message.AppendFormat("Schedules={0}, ", schedules);
                // The in-memory plan is not reloaded, so PlanType still holds the pre-transform
                // type. If it equals the enum's default value, MultiLocal is logged as the target;
                // otherwise Local is logged.
                message.AppendFormat("ToType={0}", mediaPlan.PlanType == default(MediaPlanType)
                    ? MediaPlanType.MultiLocal.ToString() : MediaPlanType.Local.ToString());
                this.WriteLog(message.ToString(), Actions.TransformMediaplan);
                component.DataAccessor.ClearMediaPlanCache(mediaPlan.Id);
            }
            finally
            {
                editor.Unlock();
                editor.OnError -= lockEditor_OnError;
            }
            try
            {
                this.UpdateMediaPlanGrid();
            }
            catch (Exception)
            {

            }
        }

        private void checkMediaplansMenuItem_Click(object sender, EventArgs e)
        {
            // Every media plan is loaded and handed to the progress dialog through UserObject. The
            // bar maximum equals their count, and progressDlg_OnCheckMediaplansStep does the
            // per-plan check.
            var mediaplans = component.DataAccessor.GetMediaPlans();
            var dlg = new MediaPlanner.Forms.Progress(Resources.Str_CheckingSchedulesInMediaPlans, string.Format(Resources.Str_ProgressDone, "0", mediaplans.Count.ToString()));
            dlg.ProgressLine.Maximum = mediaplans.Count;
            dlg.UserObject = mediaplans;
            dlg.OnUpdateStep += new MediaPlanner.Forms.Progress.UpdateStep(progressDlg_OnCheckMediaplansStep);
            dlg.ShowDialog();
        }

        private void ChangeSchedulesMenuItem_Click(object sender, EventArgs e)
        {
            var mediaPlan = GetSelectedMediaPlan();

            if (mediaPlan == null)
                return;

            var editor = new LockEditor(this, String.Format("{0}_{1}", mediaPlan.Name, mediaPlan.Id));
            editor.OnError += lockEditor_OnError;
            editor.Lock();

            try
            {
                if (editor.ContainsError)
                    return;

                // The selection form lists all of the network's schedules, not just the plan's
                // own, so schedules can be swapped as well as removed.
                List<Schedule> allAvailableSchedules = component.DataAccessor.GetSchedulesByNetwork(mediaPlan.Network);
                var schedulesSelectForm = new ExtractSchedule(mediaPlan, allAvailableSchedules);
                // Only MultiLocal plans may end up with several schedules. Other plans get single
                // selection.
                schedulesSelectForm.SetMultiSelectItems(mediaPlan.PlanType == MediaPlanType.MultiLocal);
                schedulesSelectForm.SetTitleAndButton(Resources.Str_ChangeMediaplanSchedules, Resources.Str_Edit);
                if (DialogResult.OK != schedulesSelectForm.ShowDialog())
                    return;

                // The transform confirmation text is reused for this change.
                DialogResult dr = MessageBox.Show(
                    Resources.Str_TransformQuestion, Resources.Str_Alert, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);

                if (DialogResult.OK != dr)
                    return;

                // The plan object and the checked ids go to ChangeMediaplanSchedules. A false
                // result shows an edit error and skips both logging and cache clearing.
                if (!component.DataAccessor.ChangeMediaplanSchedules(mediaPlan, schedulesSelectForm.CheckedSchedulesId))
                {
                    MessageBox.Show(Resources.Str_EditError, Resources.Str_Alert,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                
                // Добавляем запись в историю действий
                var message = new StringBuilder();
                message.AppendFormat("@ Edit schedules in mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                message.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                message.AppendFormat("Network={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
                message.AppendFormat("Schedules={0}", string.Join(",", schedulesSelectForm.CheckedSchedulesId.ToArray()));
                this.component.WriteLog(message.ToString(), Actions.EditMediaPlanSchedules);
                this.component.DataAccessor.ClearMediaPlanCache(mediaPlan.Id);
            }
            finally
            {
                editor.Unlock();
                editor.OnError -= lockEditor_OnError;
            }

            try
            {
                this.UpdateMediaPlanGrid();
            }
            catch (Exception)
            {

            }
        }
        #endregion
    }
}
