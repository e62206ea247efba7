/*
 * Drives the contractor (covenantee) list of the planner control and the media-plan actions tied
 * to it: loading the list, optionally narrowed to an activity date interval, editing and deleting
 * contractors, moving and opening media plans, summing balances and building cell tooltips. The
 * contractor grid is fed through bindingSourceCovenantees from a DataTable produced by
 * LoadCovenantee or LoadCovenanteeByInterval. The filter's on/off state and its interval persist
 * in component.SettingsNode, and UpdateCovenanteeGrid reads them again on every reload. Edit forms
 * are tracked in covenanteeFormsDictionary until they close. Successful edits, moves and deletions
 * reload the affected grids, and contractor changes also post a ContractorSync event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Solrovan.Sys;

using MediaPlanner.ObjectModel;
using MediaPlanner.Forms;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;

using Covenantee = MediaPlanner.ObjectModel.Covenantee;

using storm;
using storm.controls;

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IMediaPlannerComponent
    {
        #region Contractors
        /// <summary>
        /// Rebuilds the contractor table, binds it and reselects a row. covId is the contractor to
        /// select after the reload; a value of 0 or below selects the first row instead, which is
        /// what deletion relies on when it passes -1.
        /// </summary>
        private void UpdateCovenanteeGrid(int covId)
        {
            List<Organization> organizations = component.DataAccessor.GetSimpleOrganizations();

            // The toolbar icon is refreshed from the saved state on every reload, so it stays in
            // step with the data even when the state changed elsewhere.
            bool useContractorActivityFilter = LoadCovenanteeActivityFilterStateSettings();
            UpdateIconActivityFilterButton(useContractorActivityFilter);
            DataTable dt;
            if (useContractorActivityFilter)
            {
                Tuple<DateTime, DateTime> interval = LoadCovenanteeActivityFilterIntervalSettings();
                // When the filter is on but no readable interval is stored, the unfiltered list is
                // loaded instead of failing.
                dt = (interval == null ? LoadCovenantee() : LoadCovenanteeByInterval(interval));
            }
            else
            {
                dt = LoadCovenantee();
            }
            foreach (DataRow row in dt.Rows)
            {
                // Only the first three organizations linked to a contractor are shown. With one
                // organization, columns 2 and 3 get empty strings; with four, the fourth is not
                // shown.
                List<Organization> orgs = organizations.FindAll(x => x.Covenantee.Id == (int)row["id"]);
                row["Organization1"] = (orgs.Count > 0 ? orgs[0].Name : "");
                row["Organization2"] = (orgs.Count > 1 ? orgs[1].Name : "");
                row["Organization3"] = (orgs.Count > 2 ? orgs[2].Name : "");
            };
            // Suspending binding while the DataSource is swapped makes
            // covenanteesGrid_SelectionChanged return early for the intermediate selection changes
            // that rebinding raises.
            bindingSourceCovenantees.SuspendBinding();
            bindingSourceCovenantees.DataSource = dt;
            bindingSourceCovenantees.ResumeBinding();

            // Sorting is restored before the row index is looked up, so the index matches the
            // order the user actually sees.
            covenanteesGrid.RestoreSortOrder();

            int newIndex = GetCovenanteeGridItemById(covId);
            if (covId <= 0) newIndex = 0;
            // A negative index from the lookup means the contractor is not in the new table, and
            // the current selection is left untouched.
            if (newIndex >= 0)
            {
                //force update of grid SelectionChanged events to avoid bugs with missing tab
                if (covenanteesGrid.GetFirstSelectedRowIndex() == newIndex)
                    covenanteesGrid.SelectRow(-1);

                // When the target row is already selected, it is deselected first so that
                // selecting it again still raises SelectionChanged.
                covenanteesGrid.SelectRow(newIndex);
            }
        }

        /// <summary>
        /// Exports the contractor grid to an xlsx file, using the toolbar label text both as the
        /// report name and as the parameter of the grid report.
        /// </summary>
        private void ExportCovenanteeGrid()
        {
            using (new HourGlassCursor())
            {
                ReportSettings settings = new ReportSettings() { 
                    Component = this.component, 
                    ReportName = covenanteeToolStripLabel.Text,
                    ReportParams = new CovenanteeGridReport(covenanteeToolStripLabel.Text)
                 };

                 ReportHelper.ExportXlsxDataGridView(settings, covenanteesGrid);    
            }
        }

        /// <summary>
        /// Opens an edit form for a contractor, or brings its existing form to the front, so there
        /// is at most one form per dictionary key. readonlyMode stays null when the user may not
        /// open the contractor, and in that case no form is shown.
        /// </summary>
        private void ShowCovenanteeForm(Covenantee covenantee)
        {
            CovenanteeForm covenanteeForm;
            if (covenanteeFormsDictionary.Contains(covenantee))
            {
                covenanteeForm = (CovenanteeForm)covenanteeFormsDictionary[covenantee];
                covenanteeForm.Activate();
                return;
            }


             
            bool? readonlyMode = null;
            if (covenantee.IsNew())
            {
                // A new contractor requires RULE_II1C3 and always opens editable.
                bool allowCreate = component.CheckPermission(RIGHTS.RULE_II1C3, false);
                if (!allowCreate) return;

                readonlyMode = false;
            }
            else
            {
                 
                //We must check, does current user is responsible manager and set True to readonlyMode if user don't have a permission to change. Also user should have a permission to read the contractor. Otherwise he won't see the contractor.
                bool responsibleManager = covenantee.ResponsibleManager != null && covenantee.ResponsibleManager.Id == component.GetCurrentUser().Id;
                // r1 decides whether a contractor managed by someone else may be opened at all. w1
                // checks RULE_II1C3 for the responsible manager and RULE_II1C4 for anyone else.
                bool r1 = component.CheckPermission(RIGHTS.RULE_II1C7, true);
                bool w1 = component.CheckPermission(responsibleManager ? RIGHTS.RULE_II1C3 : RIGHTS.RULE_II1C4, false);
            
                if (covenantee.IsNew())
                    readonlyMode = false;
                else
                    if (!responsibleManager && r1) // Можно читать но не можно писать
                    {
                        // A user who can read but not write is told so, and the form opens
                        // read-only. If such a user also has w1, the form opens editable without
                        // the message.
                        if (!w1) MessageBox.Show(MediaPlanner.Properties.Resources.Str_OnlyForReading, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        readonlyMode = !w1;
                    }
                    else
                        if (responsibleManager && w1)
                        {
                            // A responsible manager lacking w1 falls through every branch, leaves
                            // readonlyMode null and gets no form. A non-manager lacking r1 gets
                            // the same result.
                            readonlyMode = false;
                        }
                
            }

            if (readonlyMode != null)
            {
                covenanteeForm = new CovenanteeForm(component, covenantee, readonlyMode.Value);
                covenanteeForm.Closed += covenanteeForm_Closed;
                covenanteeForm.Show();

                // The form is registered only after Show succeeds. covenanteeForm_Closed removes
                // it, so the same contractor can be opened again later.
                covenanteeFormsDictionary.Add(covenantee, covenanteeForm);
            }
        }

        /// <summary>
        /// Re-reads the selected contractor from the data accessor by the id in the first selected
        /// row; returns null when nothing is selected.
        /// </summary>
        private Covenantee Getcovenantee()
        {
            if (covenanteesGrid.SelectedRows.Count < 1)
                return null;

            int covenanteeId = (int)covenanteesGrid.SelectedRows[0].Cells[covenanteeIdColumn.Name].Value;

            Covenantee covenantee = component.DataAccessor.GetCovenantee(covenanteeId);
            return covenantee;
        }
        #endregion

        #region MediaPlans

        /// <summary>
        /// Reassigns a media plan to another contractor, network and schedule at date_time, keeping
        /// any open form for the plan in step.
        /// </summary>
        public void MoveMediaPlan(MediaPlan mediaPlan, Covenantee covenantee, Network network, Schedule schedule, DateTime date_time)
        {
            using (new HourGlassCursor())
            {
                //check if mediaplan form for moving mediaplan is opened
                bool refreshMediaPlanForm = false;
                bool mediaPlanNew = mediaPlan.IsNew();
                MediaPlanForm oldForm = null;
                if (openedMediaPlanForms.Contains(mediaPlan))
                {
                    oldForm = (MediaPlanForm)openedMediaPlanForms[mediaPlan];
                   
                    // A network change with the plan's form open needs the user's consent and a
                    // successful save of that form first; declining or a failed save abandons the
                    // whole move.
                    if (mediaPlan.Network != network)
                    {
                        refreshMediaPlanForm = true;

                        DialogResult res = MessageBox.Show(this, MediaPlanner.Properties.Resources.Str_MoveMediaPlanWarning, MediaPlanner.Properties.Resources.Str_Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                        if (res != System.Windows.Forms.DialogResult.Yes) return;
                        if (!oldForm.TrySaveData()) return;

                        // After the form saved it, the plan exists in storage, so the move below
                        // runs even if the plan started out new.
                        mediaPlanNew = false;
                    }
                }

                // A plan that is still new and unsaved is not moved in storage; only its open form
                // is refreshed further down.
                if (!mediaPlanNew)
                {
                    #region Logging operation to table logs
                    // The log entry records source and destination values, so it is written before
                    // the move changes the plan's properties.
                    StringBuilder log_s = new StringBuilder();
                    log_s.AppendFormat("@ Move mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
                    log_s.AppendFormat("ContractorSrc={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
                    log_s.AppendFormat("ContractorDst={0}({1}), ", covenantee.Id, covenantee.Name);
                    log_s.AppendFormat("ManagerSrc={0}({1}), ", mediaPlan.UserCreator.Id, mediaPlan.UserCreator.Login);
                    log_s.AppendFormat("NetworkSrc={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
                    log_s.AppendFormat("NetworkDst={0}({1}), ", network.Id, network.Name);
                    log_s.AppendFormat("ScheduleSrc={0}({1}), ", mediaPlan.Schedule.Id, mediaPlan.Schedule.Name);
                    log_s.AppendFormat("ScheduleDst={0}({1})", schedule.Id, schedule.Name);
                    WriteLog(log_s.ToString(), Actions.MoveMediaPlan);
                    #endregion

                    component.DataAccessor.MoveMediaPlan(mediaPlan, covenantee, network, schedule, date_time);

                    // The move can change which rows belong to the current contractor, so all four
                    // dependent grids are reloaded.
                    UpdateMediaPlanGrid();
                    UpdateTrailersGrid();
                    UpdatePaymentsGrid();
                    UpdateAccountsGrid();
                }

                if (oldForm != null)
                {
                    if (refreshMediaPlanForm) //probably schedule is changed too
                        oldForm.SetSchedule(schedule);
                    oldForm.RefreshCovenantee();
                }
            }
        }

        /// <summary>
        /// Sums the "balance" column over the rows currently in bindingSourceMediaPlans whose
        /// status is flagged in Settings.MediaPlanCalculateBalanceStatuses. The result therefore
        /// depends on what the media plan grid currently holds. For example, two flagged rows with
        /// balances 100 and -40 give 60.
        /// </summary>
        public decimal GetContractorBalance(ObjectModel.Covenantee contractor)
        {
            decimal result = 0.0M;
            for (int i = 0; i < this.bindingSourceMediaPlans.Count; i++)
            {
                object cellValue = ((DataRowView)this.bindingSourceMediaPlans.List[i])["statusId"];
                MediaPlanStatus status = (MediaPlanStatus)Convert.ToInt16(cellValue);
                if (this.Settings.MediaPlanCalculateBalanceStatuses[status])
                {
                    cellValue = ((DataRowView)this.bindingSourceMediaPlans.List[i])["balance"];
                    // A value that cannot be unboxed as decimal, such as DBNull, throws here, and
                    // that row adds nothing to the sum.
                    try
                    {
                        decimal balance = (decimal)cellValue;
                        result += balance;
                    }
                    catch { }
                }
            }
            return result;
        }
        #endregion

        #region Covenantees
        private void covenanteesGrid_SelectionChanged(object sender, EventArgs e)
        {
            // Selection changes raised while UpdateCovenanteeGrid or the filter toggle is
            // rebinding are ignored.
            if (this.bindingSourceCovenantees.IsBindingSuspended) return;

            int id = 0;
            bool hasSelect = DataGridHasSelection(covenanteesGrid);

            changeCovenanteesToolStripButton.Enabled = hasSelect;
            removeCovenanteeToolStripButton.Enabled = hasSelect;

            if(hasSelect)
            {
                DataGridViewRow selectedRow = covenanteesGrid.SelectedRows[0];
                id = (int)selectedRow.Cells[covenanteeIdColumn.Index].Value;
                contactsTextBox.Text = selectedRow.Cells[covenanteeContactsColumn.Name].Value.ToString();                
            }
            else
            {    
                // With no contractor selected, the media plan grid selection is cleared and
                // _currentCovenanteeId keeps its previous value.
                this.mediaplansGrid.SelectRow(-1);
                return;
            }
            // The media plan and trailer grids are reloaded here only while unselectContractorBtn
            // is checked.
            if (unselectContractorBtn.Checked)
            {
                UpdateMediaPlanGrid();
                UpdateTrailersGrid();
            }
            _currentCovenanteeId = id;
        }

        /// <summary>
        /// Handles Home, End, Insert, Delete and Enter only when no modifier key is held, routing
        /// them to the matching toolbar actions.
        /// </summary>
        private void covenanteesGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Alt && !e.Shift && !e.Control)
            {
                switch (e.KeyValue)
                {
                    case 36://Home
                        SetCurrentGridRow(covenanteesGrid, 0);
                        break;
                    case 35://End
                        SetCurrentGridRow(covenanteesGrid, covenanteesGrid.Rows.Count);
                        break;
                    case 45://Insert
                        addCovenanteeToolStripButton_Click(null, null);
                        break;
                    case 46://Delete
                        removeCovenanteeToolStripButton_Click(null, null);
                        break;
                    case 13://Enter
                        changeCovenanteeToolStripButton_Click(null, null);
                        break;
                }
            }
        }
        
        private void covenanteesGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            changeCovenanteeToolStripButton_Click(null, null);
        }

        private void addCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = new Covenantee();
            ShowCovenanteeForm(covenantee);
        }

        private void changeCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = GetSelectedCovenantee();
            if (covenantee == null) return;

            ShowCovenanteeForm(covenantee);
        }

        /// <summary>
        /// Unhooks the handler and removes the form from the dictionary before any reload, so a
        /// later open creates a fresh form. The grid is reloaded, and a sync event posted, only
        /// when the form closed with OK.
        /// </summary>
        private void covenanteeForm_Closed(object sender, EventArgs e)
        {
            CovenanteeForm covenanteeForm = (CovenanteeForm)sender;
            covenanteeForm.Closed -= covenanteeForm_Closed;

            covenanteeFormsDictionary.Remove(covenanteeForm.Covenantee);

            if (covenanteeForm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Passing the edited contractor's id reselects it after the reload; for a new
                // contractor this is the id it received when saved.
                UpdateCovenanteeGrid(covenanteeForm.Covenantee.Id);
                syncContext.AddSyncEvent(new SyncEvent(SyncEventType.ContractorSync));
            }

            covenanteeForm.Dispose();
        }

        /// <summary>
        /// Deletion is refused, in this order, when the contractor still has media plans, API users
        /// or accounts, or when the user lacks the permission rule; only then does the user
        /// confirm.
        /// </summary>
        private void removeCovenanteeToolStripButton_Click(object sender, EventArgs e)
        {
            Covenantee covenantee = GetSelectedCovenantee();
            if (covenantee == null)
                return;
            
            if (component.DataAccessor.GetMediaPlansCount(covenantee) > 0)
            {
                MessageBox.Show(MediaPlanner.Properties.Resources.Str_CannotDeleteCovenanteeWithMediaPlans, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            if (component.DataAccessor.GetApiUsersCount(covenantee) > 0)
            {
                MessageBox.Show(MediaPlanner.Properties.Resources.Str_CannotDeleteCovenanteeWithApiUsers, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            if (component.DataAccessor.GetAccounts(covenantee).Count > 0)
            {
                MessageBox.Show(MediaPlanner.Properties.Resources.Str_CovenanteeDontRemove, "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            //We must check, does current user is responsible manager and check appropriate rule
            RIGHTS rule = covenantee.ResponsibleManager == component.GetCurrentUser() ? RIGHTS.RULE_II1C3 : RIGHTS.RULE_II1C4;
            if (!component.CheckPermission(rule, false))
                return;

            if (MessageBox.Show(String.Format(MediaPlanner.Properties.Resources.Str_CovenanteeRemoveConfirmation, covenantee.Name),
                                MediaPlanner.Properties.Resources.Str_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The log is written only after the delete call returns.
                component.DataAccessor.DeleteCovenantee(covenantee);

                #region Logging operation to table logs
                string log_s = String.Format("@ Delete contractor @ Contractor={0}({1})", covenantee.Id, covenantee.Name);
                WriteLog(log_s, MediaPlanner.Utilities.Actions.DeleteCovenantee);
                #endregion

                // The row is removed from the grid at once, then the table is reloaded with -1 so
                // the first row becomes selected.
                covenanteesGrid.Rows.Remove(covenanteesGrid.SelectedRows[0]);
                syncContext.AddSyncEvent(new SyncEvent(SyncEventType.ContractorSync));
                UpdateCovenanteeGrid(-1);
            }
        }

        /// <summary>
        /// Shows the clear-filters button when at least one column in ContractorColumns has an
        /// active filter, and stops at the first one found.
        /// </summary>
        private void contractorColumn_FilterChanged(object sender, EventArgs e)
        {
            clearContractorFiltersBtn.Visible = false;
            foreach (string columnName in ContractorColumns)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)covenanteesGrid.Columns[columnName];
               
                if (col.IsFilter)
                {
                    clearContractorFiltersBtn.Visible = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Toggling the button changes what the media plan and trailer grids load, so both are
        /// reloaded.
        /// </summary>
        private void unselectContractorBtn_Click(object sender, EventArgs e)
        {
            unselectContractorBtn.Checked = !unselectContractorBtn.Checked;
            UpdateMediaPlanGrid();
            UpdateTrailersGrid();
        }

        /// <summary>
        /// Toggles the activity filter. Turning it on asks for an interval first, and cancelling
        /// that dialog leaves the state, icon and data unchanged.
        /// </summary>
        private void lastActivityFilterButton_Click(object sender, EventArgs e)
        {
            bool state = !LoadCovenanteeActivityFilterStateSettings();
            DataTable newInterval;
            if (state)
            {
                Tuple<DateTime, DateTime> interval = ShowCovenanteeActivityFilterFormDialog();
                
                if (interval == null) return;
                
                newInterval = LoadCovenanteeByInterval(interval);
            }
            else
            {
                newInterval = LoadCovenantee();
            }
            UpdateIconActivityFilterButton(state);
            bindingSourceCovenantees.SuspendBinding();
            bindingSourceCovenantees.DataSource = newInterval;
            bindingSourceCovenantees.ResumeBinding();

            // SelectionChanged was skipped during the suspended rebind, so it is called directly
            // to refresh the buttons and contacts for the new selection.
            covenanteesGrid_SelectionChanged(this, null);
            // The state is saved last, so it is stored only after the new data has been bound.
            SaveCovenanteeActivityFilterStateSettings(state);
        }

        private DataTable LoadCovenantee()
        {
            // Users who pass the RULE_II1C7 check get null as the manager argument; everyone else
            // gets the list loaded for themselves as manager.
            User manager = (component.CheckPermission(RIGHTS.RULE_II1C7, true) ? null : component.GetCurrentUser());
            DataTable dt = component.DataAccessor.CreateCovenanteeTableView(manager);
            return dt;
        }

        private DataTable LoadCovenanteeByInterval(Tuple<DateTime, DateTime> interval)
        {
            User manager = (component.CheckPermission(RIGHTS.RULE_II1C7, true) ? null : component.GetCurrentUser());
            DataTable dt = component.DataAccessor.CreateCovenanteeTableViewByActivity(interval.Item1, interval.Item2, manager);
            return dt;
        }
        
        private void UpdateIconActivityFilterButton(bool state)
        {
            // Both images are new Bitmap copies of the resources, created on each call.
            lastActivityFilterButton.Image = state ? new Bitmap(MediaPlanner.Properties.Resources.filter_enabled) : new Bitmap(MediaPlanner.Properties.Resources.filter_disabled); ;
        }

        /// <summary>
        /// Shows the interval picker in a borderless popup at the cursor and returns the chosen
        /// interval, or null when the popup closes without OK. The pickers start from the saved
        /// interval, or from today when none is stored.
        /// </summary>
        private Tuple<DateTime, DateTime> ShowCovenanteeActivityFilterFormDialog()
        {
            Tuple<DateTime, DateTime> result = null;
            Tuple<DateTime, DateTime> loadedInterval = LoadCovenanteeActivityFilterIntervalSettings();
            CovenanteeActivityFilterControl control = new CovenanteeActivityFilterControl() 
            {                 
                StartDatePicker = {Value = (loadedInterval == null ? DateTime.Today : loadedInterval.Item1)},
                EndDatePicker = {Value = (loadedInterval == null ? DateTime.Today : loadedInterval.Item2)}
            };
            int menuX = Cursor.Position.X;
            int menuY = Cursor.Position.Y;
            Size size = new Size(control.Width, control.Height);

            // Keeps the popup on the primary screen by flipping it to the other side of the
            // cursor. For example, cursor X 1800, popup width 300 and screen width 1920 give 2100
            // > 1920, so X becomes 1500.
            if (menuX + size.Width > Screen.PrimaryScreen.Bounds.Width)
                menuX = Cursor.Position.X - size.Width;
            if (menuY + size.Height > Screen.PrimaryScreen.Bounds.Height)
                menuY = Cursor.Position.Y - size.Height;

            PopupForm frm = new PopupForm()
            {
                FormBorderStyle = FormBorderStyle.None,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual,
                TopMost = true,
                AcceptButton = control.AcceptButton,
                CancelButton = control.CancelButton,
                Location = new Point(menuX, menuY),
                Size = size
            };
            frm.Controls.Add(control);
            frm.Activate();
            DialogResult res = frm.ShowDialog();
                    
            if (res == DialogResult.OK)
            {     
                DateTime startDate = control.StartDatePicker.Value;
                DateTime endDate = control.EndDatePicker.Value;
                
                result = new Tuple<DateTime, DateTime>(startDate, endDate);
                // An accepted interval is persisted right away, so the next dialog and the next
                // reload start from it.
                SaveCovenanteeActivityFilterIntervalSettings(startDate, endDate);
            }
            frm.Close();

            return result;
        }

        /// <summary>
        /// Reads the stored on/off flag, accepting 1 as Int32 or Int64 or a Boolean. A missing
        /// value or any other type means off.
        /// </summary>
        private bool LoadCovenanteeActivityFilterStateSettings()
        {
            object val = component.SettingsNode.GetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\Enabled");
            if (val == null) return false;
            if (val is Int32) return ((int)val) == 1;
            if (val is Int64) return ((Int64)val) == 1;
            if (val is Boolean) return (bool)val;
            return false;
        }

        private void SaveCovenanteeActivityFilterStateSettings(bool state)
        {
            // Stored as 1 or 0, which the loader reads back as an integer.
            component.SettingsNode.SetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\Enabled", state ? 1 : 0);
        }

        /// <summary>
        /// Returns null if either date is missing, is not a string, or fails DateTime.TryParse.
        /// </summary>
        private Tuple<DateTime, DateTime> LoadCovenanteeActivityFilterIntervalSettings()
        {
            string pStartDate = component.SettingsNode.GetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\StartDate") as string;
            string pEndDate = component.SettingsNode.GetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\EndDate") as string;
            

            if (pStartDate != null && pEndDate != null)
            {
                DateTime startDate;
                DateTime endDate;

                if (!DateTime.TryParse(pStartDate, out startDate) || !DateTime.TryParse(pEndDate, out endDate))
                {
                    return null;
                }
                return new Tuple<DateTime, DateTime>(startDate, endDate);
            }
            return null;
        }

        private void SaveCovenanteeActivityFilterIntervalSettings(DateTime start, DateTime end)
        {
            // The "d" format gives the short date pattern of the current culture, and TryParse in
            // the loader reads it with the current culture too, so both must run under the same
            // culture to round-trip.
            component.SettingsNode.SetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\StartDate", start.ToString("d"));
            component.SettingsNode.SetValue("MediaPlannerControl\\FilterData\\CovenanteeActivityFilterInterval\\EndDate", end.ToString("d"));
        }
        #endregion

        #region Event handlers
        private void MediaPlans_MetaDataChanged(object sender, EventArgs e)
        {
            Debug.WriteLine("MediaPlans_MetaDataChanged");
            RefreshMediaPlanToolbarButtons();
        }

        /// <summary>
        /// Refreshes everything that depends on the selected media plan. Trailers are reloaded only
        /// while unselectContractorBtn is checked or phonogramsFilter is set.
        /// </summary>
        private void ChangeSelectedMediaPlan()
        {
            RefreshMediaPlanToolbarButtons();

            if (unselectContractorBtn.Checked || phonogramsFilter)
            {
                UpdateTrailersGrid();
            }

            UpdateAccountsGrid();
            UpdatePaymentsGrid();
            UpdateSpotTypesDropDown();
        }
        #endregion

        /// <summary>
        /// Builds the tooltip for the "From" cell, column index 18, listing spots and their counts
        /// per schedule. It runs on every mouse move over that column, loading the plan and
        /// querying the database each time.
        /// </summary>
        private void mideaplansGrid_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            // just work in next columns
            if (e.ColumnIndex != 18/*From*/)
                return;

            //not header or empty row
            if (e.RowIndex < 0)
                return;

            DataGridViewCell cell = mediaplansGrid[e.ColumnIndex, e.RowIndex];
            if (cell == null) return;

            // The plan id is taken from column 0 of the hovered row.
            int id = (int)mediaplansGrid[0, e.RowIndex].Value;

            MediaPlan mediaen = component.DataAccessor.GetMediaPlan(id, true);
            if (mediaen == null) return;

            string sql = @"DECLARE @Spots TABLE(plan_num int, spots_cnt int, spot_name varchar(256)); ";
            sql += "insert @Spots(plan_num, spots_cnt) ";
            // The version filter is 1 for plans whose status is at or beyond Frozen_Released and 0
            // otherwise, so counts come from the matching set of positions.
            sql += string.Format(@"SELECT plan_number as plan_num, count(plan_number) as spots_cnt from mp_positions where mediaplans_id={0} and version={1} group by plan_number ", mediaen.Id, mediaen.Status >= MediaPlanStatus.Frozen_Released ? 1 : 0);
            // Each counted plan number gets the name of the phonogram linked to it in
            // mp_phonograms.
            sql += string.Format(@"update @Spots set spot_name = (select Name from ph where id in (select ph_id from mp_phonograms where mediaplan_id={0} and plan_num = plan_number)) ", mediaen.Id);
            sql += "select *from @Spots";

            string ttip = string.Empty;

            // A single-schedule plan gets one schedule header followed by every spot row from the
            // query.
            if (mediaen.PlanType == MediaPlanType.OneSchedule)
            {
                ttip += String.Format("{0}: {1}\n", MediaPlanner.Properties.Resources.Str_Schedule, mediaen.Schedule.Name);
                DataTable data = component.DataAccessor.ExecuteQuery(sql);
                foreach (DataRow row in data.Rows)
                {
                    string spotName = !row.IsNull("spot_name") ? (string)row["spot_name"] : "";
                    int spotsCnt = !row.IsNull("spots_cnt") ? (int)row["spots_cnt"] : 0;

                    ttip += String.Format("{0}: {1}, {2}: {3}\n", MediaPlanner.Properties.Resources.Str_Spot, spotName, MediaPlanner.Properties.Resources.Str_ReleasedCount, spotsCnt);
                }
            }
            else
            {
                DataTable data = component.DataAccessor.ExecuteQuery(sql);
                List<Phonogram> phonograms = component.DataAccessor.GetPhonograms(mediaen);

                // For other plan types, the same query rows are repeated under each schedule of
                // the plan. A schedule with a negative id is labeled with the federal schedule
                // text.
                foreach (Schedule sched in mediaen.ScheduleItems)
                {
                    ttip += String.Format("{0}: {1}\n", MediaPlanner.Properties.Resources.Str_Schedule, sched.Id < 0 ? MediaPlanner.Properties.Resources.Str_FederalSchedule : sched.Name);
                    
                    foreach (DataRow row in data.Rows)
                    {
                        int planNumber = !row.IsNull("plan_num") ? (int)row["plan_num"] : 0;
                        Phonogram phonogram = phonograms.Find(ph => ph.PlanNumber == planNumber);
                        
                        string spotName = !row.IsNull("spot_name") ? (string)row["spot_name"] : "";
                        if (phonogram != null)
                        {
                            ReplacementSpot replacement = phonogram.SubstSpots.Find(replSpot =>
                                 replSpot.SpotId == phonogram.Id &&
                                 replSpot.ScheduleId == sched.Id
                            );
                            if (replacement != null)
                            {
                                // To get the replacement spot's text for this schedule, the plan's
                                // Schedule is pointed at sched while Text is read, then set back
                                // to the copy taken beforehand.
                                Schedule lastSchedule = (Schedule)phonogram.MediaPlan.Schedule.Clone();
                                phonogram.MediaPlan.Schedule = sched;
                                spotName = phonogram.Text;
                                phonogram.MediaPlan.Schedule = lastSchedule;
                            }
                        }
                        // When the query gave no name, the phonogram's own text is used if a
                        // phonogram with that plan number exists.
                        if (String.IsNullOrEmpty(spotName) && phonogram != null)
                        {
                            spotName = phonogram.Text;
                        }
                        int spotsCnt = !row.IsNull("spots_cnt") ? (int)row["spots_cnt"] : 0;
                        
                        ttip += String.Format("{0}: {1}, {2}: {3}\n", MediaPlanner.Properties.Resources.Str_Spot, spotName, MediaPlanner.Properties.Resources.Str_ReleasedCount, spotsCnt);
                    }
                    ttip += "\n";
                }
            }

            cell.ToolTipText = ttip;
        }

        /// <summary>
        /// Returns null when nothing is selected, while binding is suspended, or when the plan
        /// cannot be loaded; only the last case shows an error message.
        /// </summary>
        private MediaPlanner.ObjectModel.MediaPlan GetSelectedMediaPlan()
    {
	    if (mediaplansGrid.SelectedRows.Count < 1  || bindingSourceMediaPlans.IsBindingSuspended)
		return null;
 
	    int id = (int)mediaplansGrid.SelectedRows[0].Cells[mediaPlanIdColumn.Name].Value;
 
	    ObjectModel.MediaPlan mediaPlan = component.DataAccessor.GetMediaPlan(id, true);
 
	    if (mediaPlan == null)
	    {
		    MessageBox.Show(MediaPlanner.Properties.Resources.Str_CantOpenSelectedMediaplan, MediaPlanner.Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
		    return null;
	    }
 
	    return mediaPlan;
	}

    private void addMediaPlanToolStripButton_Click(object sender, EventArgs e)
    {
        // A media plan cannot be created until at least one tariff scale exists.
        if (component.DataAccessor.TatiffScaleCount() == 0)
        {
            MessageBox.Show(MediaPlanner.Properties.Resources.Str_NoTariffScales, MediaPlanner.Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        using (new HourGlassCursor())
        {
            MediaPlan mediaPlan = new MediaPlan(component.DataAccessor, true);
            // The new plan is owned by the current user and tied to the selected contractor and
            // that contractor's default organization before its form opens.
            mediaPlan.SetOwners(new User[] { GetCurrentUser() });

            mediaPlan.Covenantee = GetSelectedCovenantee();
            mediaPlan.Organization = dataAccessor.GetDefaultOrganization(mediaPlan.Covenantee);

            ShowMediaPlanForm(mediaPlan);
        }
    }

    private void changeMediaPlanToolStripButton_Click(object sender, EventArgs e)
    {
        MediaPlan mediaPlan = GetSelectedMediaPlan();

        if (mediaPlan == null)
            return;

        // The open is logged after OpenMediaPlan returns, using the plan's contractor, network,
        // schedule, type, date range and status.
        OpenMediaPlan(mediaPlan);

        #region Logging operation to table logs
        StringBuilder log_s = new StringBuilder();
        log_s.AppendFormat("@ Open mediaplan @ Mediaplan={0}({1}), ", mediaPlan.Id, mediaPlan.Name);
        log_s.AppendFormat("Contractor={0}({1}), ", mediaPlan.Covenantee.Id, mediaPlan.Covenantee.Name);
        log_s.AppendFormat("Network={0}({1}), ", mediaPlan.Network.Id, mediaPlan.Network.Name);
        log_s.AppendFormat("Schedule={0}({1}), ", mediaPlan.Schedule.Id, mediaPlan.Schedule.Name);
        log_s.AppendFormat("Type={0}, ", mediaPlan.PlanType);
        log_s.AppendFormat("From={0}, ", mediaPlan.BeginDate.ToString());
        log_s.AppendFormat("To={0}, ", mediaPlan.EndDate.ToString());
        log_s.AppendFormat("Status={0}", mediaPlan.Status);
        WriteLog(log_s.ToString(), Actions.OpenMediaPlan);
        #endregion
    }
    }
}
