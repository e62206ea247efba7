/*
 * Handles the media plan list and its payments: toolbar buttons, grid events, report buttons, and
 * the helpers that open, edit, delete and price plans. The selected plan is tracked in two fields.
 * _currentMediaPlanId is set from the binding source's current row, and selectedMediaplanId is set
 * from the grid selection. UpdateMediaPlanGrid reloads the table and uses _currentMediaPlanId to
 * select the same plan again. Opening a plan runs ShowMediaPlanForm, then EditMediaPlanCard for
 * the preparation dialog, then MakeMediaPlanForm for the access level; the resulting form is
 * registered in openedMediaPlanForms. The reservation timer reads openedMediaPlanForms to leave
 * plans that are open here untouched.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Text;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.ComponentModel;
using System.Resources;

using D3API;

using MediaPlanner.DataAccess;
using MediaPlanner.ObjectModel;
using MediaPlanner.Forms;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;
using storm.controls;
using NetHelpers.Localized;
using Solrovan.Plugins;
using Solrovan.Events;
using Solrovan.Helpers;
using Solrovan.Sys;

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl,
    IMediaPlannerComponent
    {
        #region Event handlers

        /// <summary>
        /// Asks for a date range and clamps it to the plan's period. It then locks the plan and
        /// opens the simple editor modally, releasing the lock when the editor closes.
        /// </summary>
        private void simpleChangeMediaplanToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mplan = GetSelectedMediaPlan();
            if (mplan == null)
                return;

            DateRangeSelectForm form = new DateRangeSelectForm();
            if (DialogResult.Cancel == form.ShowDialog())
                return;

            DateTime dtBegin = form.Begin.Date;
            DateTime dtEnd = form.End.Date;
            
            // Each bound is clamped on its own. Example: plan 1–31 March, chosen 25 Feb–10 April,
            // gives 1 March–31 March. Chosen 5–10 March stays as is.
            if (dtBegin < mplan.BeginDate || dtBegin > mplan.EndDate)
                dtBegin = mplan.BeginDate;
            if (dtEnd < mplan.BeginDate || mplan.EndDate < dtEnd)
                dtEnd = mplan.EndDate;

			// The lock key joins the name and the Id, so plans that share a name still get
			// different keys as long as their Ids differ.
			string mplanName = string.Format("{0}_{1}", mplan.Name, mplan.Id);
            LockEditor le = new LockEditor(component, mplanName);
            le.OnError += lockEditor_OnError;
            // If the lock is refused, the editor is not opened; lock errors go to
            // lockEditor_OnError.
            if (!le.Lock())
                return;
						
            try
            {
                SimpleMediaplanEditor sforms = new SimpleMediaplanEditor(this, mplan, dtBegin, dtEnd);
                sforms.ShowDialog();
            }
            finally
            {				
                // Runs in finally, so the lock is released even if the editor throws.
                le.Unlock();
            }
        }

        /// <summary>
        /// Edits only the card of an existing plan; EditMediaPlanCard saves the changes itself when
        /// edit_only_card is true. It also returns false when the plan's form is already open, and
        /// no log entry is written then.
        /// </summary>
        private void changeMediaplanCardToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mplan = GetSelectedMediaPlan();
            if (mplan == null)
                return;
            if (!EditMediaPlanCard(mplan, true))
                return;

            // Запись в журнал регистрации операций.
            StringBuilder logSb = new StringBuilder();
            // The dates logged here are the new ones, because EditMediaPlanCard has already copied
            // them onto mplan.
            logSb.AppendFormat("@ Edit mediaplan card @ Mediaplan={0}({1}), ", mplan.Id, mplan.Name);
            logSb.AppendFormat("From={0}, ", mplan.BeginDate.ToString());
            logSb.AppendFormat("To={0}, ", mplan.EndDate.ToString());
            WriteLog(logSb.ToString(), Actions.MediaplanChange);
        }

        private void removeMediaplanToolStripButton_Click(object sender, EventArgs e)
        {
            MediaPlan mplan = GetSelectedMediaPlan();
            if (mplan == null)
                return;

            // The right checked depends on ownership: owners need the own-plans right, and
            // everyone else needs the foreign-plans right.
            if (!component.CheckPermission(mplan.ContainsOwner(component.GetCurrentUser().Id) ? RIGHTS.MEDIAPLANNER_EDIT_OWN_MEDIAPLANS : RIGHTS.MEDIAPLANNER_EDIT_FOREIGN_MEDIAPLANS
                , false))
                return;

            // A plan that any account still refers to cannot be deleted.
            if (component.DataAccessor.GetAccounts(mplan).Count > 0)
            {
                MessageBox.Show(string.Format(Properties.Resources.Str_MediaPlanDontRemoveUsedAccounts, mplan.Name));
                return;
            }

            if (MessageBox.Show(string.Format(Properties.Resources.Str_MediaPlanRemoveConfirmation, mplan.Name), Properties.Resources.Str_Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Запись в журнал регистрации операций.
                StringBuilder logSb = new StringBuilder();
                // The log text is built from the in-memory object before deletion, but it is
                // written only after DeleteMediaPlan returns, so a failed delete leaves no entry.
                logSb.AppendFormat("@ Delete mediaplan @ Mediaplan={0}({1}), ", mplan.Id, mplan.Name);
                logSb.AppendFormat("Contractor={0}({1}), ", mplan.Covenantee.Id, mplan.Covenantee.Name);
                logSb.AppendFormat("Network={0}({1}), ", mplan.Network.Id, mplan.Network.Name);
                logSb.AppendFormat("Schedule={0}({1}), ", mplan.Schedule.Id, mplan.Schedule.Name);
                logSb.AppendFormat("Type={0}, ", mplan.PlanType);
                logSb.AppendFormat("From={0}, ", mplan.BeginDate.ToString());
                logSb.AppendFormat("To={0}, ", mplan.EndDate.ToString());
                logSb.AppendFormat("Status={0}", mplan.Status);

                component.DataAccessor.DeleteMediaPlan(mplan);
                WriteLog(logSb.ToString(), Actions.MediaplanDelete);
                // Also removes the plan's phonograms from the media grid of the plan's network.
                component.GetMediaGrid(mplan.Network).EliminateMediaPlanPhonograms(mplan);
                
                // Removes the selected row at once, then reloads the table and runs the
                // selection-change logic for whichever row ends up selected.
                mediaplansGrid.Rows.Remove(mediaplansGrid.SelectedRows[0]);
                this.UpdateMediaPlanGrid();
                ChangeSelectedMediaPlan();
            }
        }

        /// <summary>
        /// Remembers the Id of the current row. Changes while binding is suspended are ignored, so
        /// a table reload in UpdateMediaPlanGrid does not overwrite the remembered plan. -1 means
        /// no row.
        /// </summary>
        private void mediaPlansBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (bindingSourceMediaPlans.IsBindingSuspended) return;

            object current = bindingSourceMediaPlans.Current;
            if (current != null)
            { 
                _currentMediaPlanId = (int)((DataRowView)current)["Id"];
            }
            else
            {
                _currentMediaPlanId = -1;
            }
        }

        /// <summary>
        /// Re-reads just the selected plan's row in the bound table by Id, so values that payments
        /// affect are shown up to date without a full reload.
        /// </summary>
        private void RefreshCurrentMediaPlanRow()
        {
            MediaPlan mplan = this.GetSelectedMediaPlan();
            if (mplan == null) return;
            component.DataAccessor.RefreshMediaPlanRow((DataTable)bindingSourceMediaPlans.DataSource, mplan.Id);
        }

        /// <summary>
        /// Needs the add-payment right. The payments, accounts and plan row are refreshed only when
        /// the dialog ends with OK.
        /// </summary>
        private void addPaymentBtn_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(RIGHTS.MEDIAPLANNER_ADD_PAYMENT, false)) return;
			using (PaymentForm form = new PaymentForm(component, GetSelectedCovenantee()))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					UpdatePaymentsGrid();
					UpdateAccountsGrid();
					RefreshCurrentMediaPlanRow();
				}
			}
        }

        /// <summary>
        /// Opens the same payment dialog, given the selected payment's Id, in edit mode. It uses
        /// the same right as adding.
        /// </summary>
        private void changePaymentBtn_Click(object sender, EventArgs e)
        {
            if (GetSelectedPayment() == null) return;
            int paymentId = GetSelectedPayment().Id;
            if (!component.CheckPermission(RIGHTS.MEDIAPLANNER_ADD_PAYMENT, false))
                return;
			using (PaymentForm form = new PaymentForm(component, GetSelectedCovenantee(), paymentId))
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					this.UpdatePaymentsGrid();
					this.UpdateAccountsGrid();
					RefreshCurrentMediaPlanRow();
				}
			}
        }

        /// <summary>
        /// After confirmation, deletes the selected payment. It then logs the payment and each
        /// media plan linked to its account, and refreshes the dependent grids.
        /// </summary>
        private void removePaymentBtn_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(RIGHTS.MEDIAPLANNER_ADD_PAYMENT, false))
                return;

            if (MessageBox.Show(Properties.Resources.Str_PaymentRemoveConfirmation, Properties.Resources.Str_Confirmation,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MediaPlan mplan = GetSelectedMediaPlan();
                Payment payment = GetSelectedPayment();
                component.DataAccessor.DeletePayment(payment);

                StringBuilder logSb = new StringBuilder();
                logSb.Append("@ Delete payment ");
                // The log is built after DeletePayment, from the payment object already held in
                // memory.
                logSb.AppendFormat("Contractor={0}({1}), ", payment.Account.Covenantee.Id, payment.Account.Covenantee.Name);
                logSb.AppendFormat("Account={0}({1}), ", payment.Account.Id, payment.Account.Number);
                logSb.AppendFormat("Order={0}({1}), ", payment.Id, payment.OrderNumber);
                logSb.AppendFormat("Date={0}, ", payment.PaymentDate);
                // One segment is added per linked plan, and entries without a plan are skipped.
                // Example: an account linked to plans 5 and 7 adds two "@ Mediaplan=" segments.
                foreach (AccountMediaPlan amp in payment.Account.AccountMediaplans)
                {
                    if (amp.MediaPlan == null) continue;
                    logSb.AppendFormat("@ Mediaplan={0}({1}), ", amp.MediaPlan.Id, amp.MediaPlan.Name);
                }
                component.WriteLog(logSb.ToString(), Actions.PaymentDelete);

                this.paymentGrid.Rows.Remove(this.paymentGrid.SelectedRows[0]);
                this.UpdatePaymentsGrid();
                this.UpdateAccountsGrid();
                RefreshCurrentMediaPlanRow();
            }
        }

        private void unselectMediaplanBtn_Click(object sender, EventArgs e)
        {
            ChangeSpotsFilterState(true);
        }

        private void filterBtn_Click(object sender, EventArgs e)
        {
            ChangePaymentsFilterState(true);
        }

        /// <summary>
        /// Clears the filter of every column named in ContractorColumns. Each of those columns must
        /// be a DataGridViewTextBoxColumnEx, or the cast throws InvalidCastException.
        /// </summary>
        private void clearContractorFiltersBtn_Click(object sender, EventArgs e)
        {
            foreach (string colName in ContractorColumns)
            {
                DataGridViewTextBoxColumnEx column = (DataGridViewTextBoxColumnEx)covenanteesGrid.Columns[colName];
                column.ClearFilter();
            }
        }

        /// <summary>
        /// Builds the air certificate report for the selected plan, with the report form set to
        /// version 1 as the parameter source. The report is generated under an hourglass cursor.
        /// </summary>
        private void mediaPlanAirCertificateReportBtn_Click(object sender, EventArgs e)
        {
            MediaPlan mplan = GetSelectedMediaPlan();
            if (mplan == null) return;

            MediaPlanReportForm frm = new MediaPlanReportForm(component, mplan, ReportTypes.AirCertificate);
            frm.SetVersion(1);

            var settings = new MediaPlanner.Reports.ReportSettings()
            {
                Component = component,
                ReportType = ReportTypes.AirCertificate,
                ReportParams = frm,
                ReportName = String.Empty,
                ShowReportView = true,
            };

            using (new HourGlassCursor())
            {
                Reports.ReportHelper.GenerateWithProgressReport(settings);
            }

            // Runs after generation and drops the cached data held for this plan.
            DataAccessor.ClearMediaPlanCache(mplan.Id);
        }

        /// <summary>
        /// Same flow as the air certificate report, but with the MediaPlan report type and no
        /// version set.
        /// </summary>
        private void mediaPlanReportBtn_Click_1(object sender, EventArgs e)
        {
            MediaPlan mplan = GetSelectedMediaPlan();
            if (mplan == null) return;

            MediaPlanReportForm frm = new MediaPlanReportForm(component, mplan, ReportTypes.MediaPlan);

            var settings = new MediaPlanner.Reports.ReportSettings()
            {
                Component = component,
                ReportType = ReportTypes.MediaPlan,
                ReportParams = frm,
                ReportName = String.Empty,
                ShowReportView = true,
            };

            using (new HourGlassCursor())
            {
                Reports.ReportHelper.GenerateWithProgressReport(settings);
            }

            DataAccessor.ClearMediaPlanCache(mplan.Id);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reloads the plan table and keeps the previously current plan selected, or the first row
        /// if that plan is gone.
        /// </summary>
        internal void UpdateMediaPlanGrid()
        {
            // The covenantee filter is applied only while unselectContractorBtn is checked; null
            // loads plans of all covenantees.
            int? selectCovenanteeId = !this.unselectContractorBtn.Checked ? null : GetSelectedCovenanteeId(); // Id активного договорника
            // Saved because the DataSource swap and ResumeBinding can move the current row and
            // overwrite _currentMediaPlanId; the value is written back after the swap.
            int selectMediaplanId = _currentMediaPlanId;

            this.bindingSourceMediaPlans.SuspendBinding();

            // Without the view-all right, the current user is passed to restrict the table; null
            // requests all plans.
            bool getAllMediaPlans = this.component.CheckPermission(RIGHTS.MEDIAPLANNER_VIEW_ALL_MEDIAPLANS, true);
            var currentUser = getAllMediaPlans ? null : component.GetCurrentUser();
            DataTable tbl = component.DataAccessor.CreateMediaPlanTableView(selectCovenanteeId, currentUser);
            this.bindingSourceMediaPlans.DataSource = tbl;
            this.bindingSourceMediaPlans.ResumeBinding();

            _currentMediaPlanId = selectMediaplanId;

            // Выделение строки с медиапланом
            int currRowIdx = 0;
            if (_currentMediaPlanId != -1) // Есть выбранный медиаплан?
                for (int i = 0; i < this.bindingSourceMediaPlans.Count; i++)
                {
                    int id = (int)((DataRowView)this.bindingSourceMediaPlans.List[i])["Id"];
                    if (id == _currentMediaPlanId) // Нужная строка найдена?
                    {
                        currRowIdx = i;
                        break;
                    }
                }

            if (this.bindingSourceMediaPlans.Count > 0)
            {
                this.bindingSourceMediaPlans.Position = currRowIdx;
                mediaplansGrid.SelectRow(-1);
                mediaplansGrid.SelectRow(currRowIdx);
            }
            else // Нет ни одного медиаплана
            {
                // With no rows there is no selection to drive the dependent grids, so the accounts
                // and payments grids are reloaded directly.
                this.UpdateAccountsGrid();
                this.UpdatePaymentsGrid();
            }
            // Only the first call starts the status timer; later calls return at once.
            UpdateMediaplanStates(); 
            RefreshMediaPlanToolbarButtons();
            // Restoring the sort order can make grid row indices differ from binding-source
            // positions. That is why the loop below matches the Id in the first cell instead of
            // reusing currRowIdx.
            mediaplansGrid.RestoreSortOrder();
            addAccountStrBtn.Enabled = (mediaplansGrid.SelectedRows.Count > 0);

            // Обновление выделения строки со всех ссылок на текущие данные
            for (int i = 0; i < this.mediaplansGrid.Rows.Count; i++)
            {
                DataGridViewRow row = this.mediaplansGrid.Rows[i];
                // Assumes the first cell of every row holds the plan Id as an int.
                int rowId = (int)row.Cells[0].Value;
                if (rowId == _currentMediaPlanId)
                {
                    this.mediaplansGrid.SelectRow(i);
                    break;
                }
            }

            this.RefreshMediaPlanToolbarButtons();
        }

        /// <summary>
        /// Chooses the access level and returns null when the plan may not be opened. New plan:
        /// editable, but an error is shown and null returned if it has no covenantee. Owner:
        /// editable with the own-plans right, otherwise null; the view-all right is not consulted
        /// in that branch. Non-owner: editable with the foreign-plans right, read-only with the
        /// view-all right, otherwise null.
        /// </summary>
        private MediaPlanForm MakeMediaPlanForm(MediaPlan mediaPlan)
        {
            bool? readOnly = null;
            
            if (mediaPlan.IsNew())
            {
                if (mediaPlan.Covenantee == null)
                {
                    MessageBox.Show(Properties.Resources.Str_ContractorIsNull, Properties.Resources.Str_Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }

                readOnly = false;
            }
            else if(mediaPlan.ContainsOwner(component.GetCurrentUser().Id))
            {
                if (component.CheckPermission(RIGHTS.MEDIAPLANNER_EDIT_OWN_MEDIAPLANS, false))
                    readOnly = false;
            }
            else if (component.CheckPermission(RIGHTS.MEDIAPLANNER_EDIT_FOREIGN_MEDIAPLANS, false, Properties.Resources.Str_MpOnlyForReading))
            { 
                readOnly = false;
            }
            else if (component.CheckPermission(RIGHTS.MEDIAPLANNER_VIEW_ALL_MEDIAPLANS, false))
            {
                readOnly = true;
            }

            if(readOnly != null)
            { 
                MediaPlanForm newForm = new MediaPlanForm(component, mediaPlan, readOnly.Value);
                return newForm;
            }
            else
            { 
                return null;           
            }
        }

        /// <summary>
        /// Редактирование карточки медиаплана.
        /// </summary>
        /// <param name="mediaPlan">Медиаплан, который редактируется.</param>
        /// <param name="edit_only_card">Выполняется ли редактирование только карточки.</param>
        /// <returns>Отмена редактирования.</returns>
        private bool EditMediaPlanCard(MediaPlan mediaPlan, bool edit_only_card = false)
        {
            // Вторичное открытие карточки медиаплана.
            if (openedMediaPlanForms.Contains(mediaPlan))
            { 
                // A second open of an already open plan brings its form to the front and restores
                // it. Returning false stops the caller from opening another form.
                MediaPlanForm tempForm = ((MediaPlanForm)openedMediaPlanForms[mediaPlan]);
                tempForm.Activate();
                tempForm.WindowState = FormWindowState.Normal;
                return false;
            }

            MediaPlanPrepareForm prepFrm = null;

            // Режим добавления медиаплана в выбранную сеть
            if (mediaPlan.IsNew())
            {
                // For a new plan, the preparation dialog is prefilled with the selected
                // covenantee's name, or null when none is selected.
                string contractorName = null;
                Covenantee selCovenantee = GetSelectedCovenantee();
                if (selCovenantee != null)
                    contractorName = selCovenantee.Name;

                prepFrm = new MediaPlanner.Forms.MediaPlanPrepareForm(component, contractorName);
                if (DialogResult.OK != prepFrm.ShowDialog())
                    return false;
                mediaPlan.Name = prepFrm.MediaPlanName;
                mediaPlan.NameDetailed = prepFrm.MediaPlanNameDetailed;
                mediaPlan.BeginDate = prepFrm.PeriodFrom;
                mediaPlan.EndDate = prepFrm.PeriodTo;
                mediaPlan.PlanType = prepFrm.MediaPlanType;
                mediaPlan.Network = prepFrm.MediaNetwork;
                mediaPlan.Description = prepFrm.Comment;
                // The plan mode comes from the simplified-mode setting: Sb alone, or LbAndSb.
                mediaPlan.Mode = component.Settings.SimplifiedMediaPlanModeCheck ? MediaPlanMode.Sb : MediaPlanMode.LbAndSb;
                if (prepFrm.MediaPlanType == ObjectModel.MediaPlanType.MultiLocal)
                {
                    // A MultiLocal plan gets a root schedule created from the default tariff
                    // scale's Id, with the chosen schedules as its items. Other types take the
                    // first chosen schedule (null if none) and the default tariff scale directly.
                    mediaPlan.Schedule = MediaPlannerEntityHelper.CreateRootSchedule(prepFrm.DefaultTariffScale.Id);
                    mediaPlan.ScheduleItems = prepFrm.Schedules;
                    MediaPlannerControlHelper.PrepareRootScheduleForMultilocal(mediaPlan.ScheduleItems, mediaPlan.Schedule);
                }
                else
                {
                    mediaPlan.Schedule = prepFrm.Schedules.FirstOrDefault();
                    mediaPlan.TariffScale = prepFrm.DefaultTariffScale;
                }
                if (prepFrm.Owners != null && prepFrm.Owners.Any())
                {
                    mediaPlan.SetOwners(prepFrm.Owners);
                }
                if (mediaPlan.TariffScale != null)
                {
                    // Runs only when a tariff scale is set, which the MultiLocal branch above does
                    // not do. The default payment type Id is cast to short without overflow
                    // checking. Example: 70000 becomes 4464.
                    mediaPlan.Payment = component.DataAccessor.GetPaymentType(unchecked((short)mediaPlan.TariffScale.DefaultPaymentTypeId));
                }
                // For a new plan nothing is saved here; players and profiles are only stored on
                // the object.
                mediaPlan.Players = prepFrm.Players;
                mediaPlan.Profiles = prepFrm.Profiles;
            }
            // Режим изменения карточки выбранного медиаплана
            else if (!mediaPlan.IsNew() && edit_only_card)
            {
                // Existing plan, card-only edit: the dialog's values are copied onto the plan and
                // saved immediately, in this order: dates refreshed, plan row, owners, players,
                // profiles, and finally the grid row. When edit_only_card is false, an existing
                // plan passes through unchanged.
                prepFrm = new MediaPlanner.Forms.MediaPlanPrepareForm(component, mediaPlan);
                if (DialogResult.OK != prepFrm.ShowDialog())
                    return false;

                mediaPlan.Name = prepFrm.MediaPlanName;
                mediaPlan.NameDetailed = prepFrm.MediaPlanNameDetailed;
                mediaPlan.BeginDate = prepFrm.PeriodFrom;
                mediaPlan.EndDate = prepFrm.PeriodTo;
                mediaPlan.Description = prepFrm.Comment;
                if (prepFrm.Owners != null && prepFrm.Owners.Any())
                {
                    mediaPlan.SetOwners(prepFrm.Owners);
                }
                
                //refresh mediaplan dates
                component.DataAccessor.RefreshMediaPlanDates(mediaPlan);
                // Обновление дат в таблице strat_media_plan
                component.DataAccessor.UpdateMediaPlan(mediaPlan);
                // Сохранение ответственных
                component.DataAccessor.OwnersSave(mediaPlan.Id, mediaPlan.GetOwners());
                // Сохраняем список плееров, кот. показывают данный план
                component.DataAccessor.UpdatePlayersByMediaplan(mediaPlan.Id, prepFrm.Players);
                // Сохраняем список профилей плеров, из расписания кот. формируется план
                component.DataAccessor.UpdatePlayerProfilesByMediaplan(mediaPlan.Id, prepFrm.Profiles);

                // обновляем строку в списке медиапланов
                RefreshMediaPlanRow(mediaPlan.Id);
            }

            // True means go on. It is returned for a new plan whose fields are filled, after a
            // saved card edit, and for an existing plan when only the form is being opened.
            return true;
        }

        /// <summary>
        /// Opens a plan's grid form: card or preparation step first, then the access check, then a
        /// refresh of phonogram durations in the cache, then the non-modal form.
        /// </summary>
        private void ShowMediaPlanForm(MediaPlan mediaPlan)
        {
            if (!EditMediaPlanCard(mediaPlan))
            {
                return;
            }

            MediaPlanForm newForm = this.MakeMediaPlanForm(mediaPlan);

            if (newForm == null)
            {
                return;
            }
            
            // обновляем длительности фонов в кэше перед выводом сетки медиаплана
            component.DataAccessor.UpdatePhonogramsDuration();

			// The Closed handler is attached before Show, so even a form that closes during Show
			// is handled.
			newForm.Closed += this.mediaPlanForm_Closed;
			newForm.Show();

            // A form that is already closed when Show returns is not registered, so it cannot
            // block later opens or the reservation rollback.
            if (newForm.IsFormClosed)
                return;

            // Registered under the plan; EditMediaPlanCard and the reservation timer both look the
            // plan up here.
            openedMediaPlanForms.Add(mediaPlan, newForm);

            RefreshMediaPlanToolbarButtons();
        }


        /// <summary>
        /// Runs the move only when the dialog ends with OK, passing the covenantee, network,
        /// schedule and date chosen in the dialog.
        /// </summary>
        public void MoveMediaPlanDialog(MediaPlan mediaPlan)
        {
            MoveMediaPlanForm mpForm = new MoveMediaPlanForm(component, mediaPlan);
            if(mpForm.ShowDialog() == DialogResult.OK)
            { 
                MoveMediaPlan(mediaPlan, mpForm.Covenantee, mpForm.Network, mpForm.Schedule, mpForm.Date);
            }
        }

        /// <summary>
        /// Обновление цены медиаплана при открытии
        /// </summary>
        /// <param name="mplan"></param>
        private void UpdateMediaplanCost(MediaPlan mplan)
        {
            // Recomputes the plan's cost by pricing each schedule item in turn. mplan.Schedule is
            // swapped to each item during the loop and put back afterwards. Exceptions are
            // reported through SendException and are not rethrown.
            try
            {
                decimal mplanSecs = 0.0m;
                var tariffsBase = DataAccessor.GetTariffScales(false); // базовые тарифы

                // A clone of the main schedule is kept because the loop below overwrites
                // mplan.Schedule.
                var saveSchedule = (Schedule)mplan.Schedule.Clone();
                MediaGrid mgrid = GetMediaGrid(mplan.Network);
                mgrid.ClearBlocks();
                MediaGridView mgridView = MediaGridView.Build(mgrid, mplan, null, mplan.BeginDate, mplan.EndDate);
                mgridView.MediaGridViewType = MediaGridView.MediaGridType.MediaplanGrid;

                // тарификация
                Tariffication tarifier = new Tariffication(this);
                tarifier.MediaPlan = mplan;
                if (mplan.TariffScale == null)
                {
                    // With no tariff scale on the plan, the network's current scale from the base
                    // list is used. If there is none, the tarifier's scale for the network is
                    // used.
                    TariffScale autoSelectedTariff = mplan.Network.GetCurrentTariffScale(tariffsBase);

                    if (autoSelectedTariff == null)
                        autoSelectedTariff = tarifier.GetTariffScale(mplan.Network); // прайс на первый день

                    mplan.TariffScale = autoSelectedTariff;
                }
                tarifier.MediaGridView = mgridView;
                foreach (Schedule sch in mplan.ScheduleItems)
                {
                    mplan.Schedule = sch;
                    tarifier.Schedule = sch;
                    mgridView.SetVersionRange(0, 0);
                    // Costs are summed over all items. Example: items costing 1200 and 800 give
                    // Cost 2000.
                    mplanSecs += tarifier.GetCost(true, true);
                    tarifier.DiscardGrid(); // без этого накапливаются изменения в сетке plan_item
                }

                mplan.Cost = mplanSecs;
                mplan.Schedule = saveSchedule;
            }
            catch (Exception ex)
            {
                this.SendException("Update mediaplan cost error", ex);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Запуск периодической проверки статусов медиапланов
        /// </summary>
        void UpdateMediaplanStates()
        {
            // Guards against attaching the Tick handler twice, since UpdateMediaPlanGrid calls
            // this on every reload.
            if (mpStateTimer.Enabled == true)
                return; // Обрабо0тчик уже включен ранее

            // Обработчик будет вызваться каждые 15 минут
            mpStateTimer.Interval = 15 * 60000; // 15 мин.
            mpStateTimer.Tick += UpdateMediaplanStates_TimerTick;
            mpStateTimer.Start();

            UpdateMediaplanStates_TimerTick(null, EventArgs.Empty); // первый раз вызов сразу же
        }

        /// <summary>
        /// Проверка состояния (статуса) медиаплана
        /// Обновление производится раз в 15 минут
        /// где есть резервирование
        /// </summary>
        void UpdateMediaplanStates_TimerTick(object sender, EventArgs e)
        {
            // A separate accessor is created on each tick with the main accessor's connection
            // string.
            MediaPlanDBAccessor dbAccessor = new MediaPlanDBAccessor(component, DataAccessor.ConnectionString);

            // Получение списка
            List<MediaPlan> mplanList = dbAccessor.GetMediaPlans("reserv_term is not null and reserv_from is not null");

            // Rolls back each plan whose reservation has expired and that is not open here: it
            // restores the previous status, clears the reservation fields and saves.
            foreach (var mplan in mplanList)
            {
                if (mplan == null)
                    continue;

                // срок резервирования не задан
                if (mplan.ReservTerm == null && 
                    mplan.ReservDateFrom == null)
                    continue;

                // резервирование на бессрочный период
                if (mplan.ReservTerm == Int32.MaxValue)
                    continue;

                // ReservTerm is counted in hours. Example: reserved from 10:00 with term 48
                // expires two days later at 10:00.
                DateTime reservDateTo = mplan.ReservDateFrom.Value.AddHours(Convert.ToDouble(mplan.ReservTerm));
                if (DateTime.Now < reservDateTo) continue; // еще не прошло
                if (openedMediaPlanForms.Contains(mplan)) continue; // план в работе у кого-то

                // Фиксация: фактическое удаление из pre_schedule_item
                if(mplan.PrevStatus != null && mplan.PrevStatus <= MediaPlanStatus.Approved)
                {
                    // When the previous status is at or below Approved in enum order, version 1 of
                    // the plan's grid is deleted and saved before the status is rolled back.
                    var mgrid = component.GetMediaGrid(mplan.Network);
                    mgrid.ClearBlocks();
                    MediaGridView mgridView = MediaGridView.Build(mgrid, mplan, null, mplan.BeginDate, mplan.EndDate);
                    mgridView.DeleteVersion(1);
                    mgridView.SaveChanges(true);
                }

                if (mplan.PrevStatus == null) continue; // нет статуса для отката

                // Запись в журнал регистрации операций.
                component.WriteLog(string.Format("@ Change mediaplan status @ Mediaplan={0}({1}), Status={2}", 
                    mplan.Id, mplan.Name, mplan.PrevStatus.Value.ToString()), Actions.MediaplanChangeStatus);

                // Clearing the reservation fields stops the plan from matching the "reserv_term is
                // not null" query on later ticks.
                mplan.Status = mplan.PrevStatus.Value; // заносим старый статус
                mplan.ReservTerm = null;
                mplan.ReservDateFrom = null;
                mplan.PrevStatus = null;
                dbAccessor.UpdateMediaPlan((MediaPlan)mplan);
            }
        }

        /// <summary>
        /// Progress step callback. userObject must be a List&lt;MediaPlan&gt;. For each plan it
        /// shows how many are done, gathers its schedules and registers them through
        /// AddMediaPlanSchedule.
        /// </summary>
        void progressDlg_OnCheckMediaplansStep(object sender, object userObject)
        {
            // A sender that is not a Progress makes this cast throw InvalidCastException rather
            // than yield null.
            Progress progressForm = (Progress)sender;
            if (progressForm == null) return;
            ProgressBar progressBar = progressForm.ProgressLine;
            if (progressBar == null) return;

            List<MediaPlan> mediaplans = (List<MediaPlan>)userObject;

            int i = 0;
            foreach (MediaPlan mp in mediaplans)
            {
                // The counter is shown before it is incremented, so for 3 plans the text reads 0,
                // 1 and 2 of 3.
                Progress.SafeUpdateText(progressForm, string.Format(MediaPlanner.Properties.Resources.Str_ProgressDone, i.ToString(), mediaplans.Count.ToString()));
                Progress.SafeUpdateStep(progressForm, i);
                ++i;

                List<Schedule> allSchedules = new List<Schedule>();
                // Non-federal schedule items are collected. Federal plans also add their main
                // schedule, and plans left with nothing are skipped.
                foreach (Schedule sch in mp.ScheduleItems)
                {
                    if (!sch.IsFederalSchedule)
                        allSchedules.Add(sch);
                }
                if (mp.PlanType == MediaPlanType.Federal)
                    allSchedules.Add(mp.Schedule);

                if (allSchedules.Count == 0)
                    continue;

                component.DataAccessor.AddMediaPlanSchedule(mp, allSchedules);
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Runs ChangeSelectedMediaPlan only when a different plan gets selected. It is skipped
        /// while binding is suspended. Setting -1 when nothing is selected makes reselecting the
        /// same plan count as a change.
        /// </summary>
        private void mediaplansGrid_SelectionChanged(object sender, System.EventArgs e)
        {
            if (this.bindingSourceMediaPlans.IsBindingSuspended)
                return;

            MediaPlan mplan = this.GetSelectedMediaPlan();
            if (mplan == null)
            {
                selectedMediaplanId = -1;
                return;
            }

            if (mplan.Id == selectedMediaplanId)
                return; // selected mediaplan is the same

            selectedMediaplanId = mplan.Id;
            ChangeSelectedMediaPlan();
        }

        private void mediaplansGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            char c = e.KeyChar;
        }

        private void mediaplansGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Only unmodified keys are handled, so Ctrl, Alt or Shift combinations are left to the
            // grid.
            if (e.Control || e.Alt || e.Shift)
                return;

            switch (e.KeyValue)
            {
                case 13: // ENTER
                    // The handlers are called with null sender and args; anything wired here must
                    // not rely on them.
                    changeMediaPlanToolStripButton_Click(null, null);
                    break;

                case 45: // INSERT
                    addMediaPlanToolStripButton_Click(null, null);
                    break;

                case 46: // DELETE
                    removeMediaplanToolStripButton_Click(null, null);
                    break;

                case 36: // HOME
                    // HOME passes index 0 and END passes Rows.Count to SetCurrentGridRow.
                    SetCurrentGridRow( mediaplansGrid, 0);
                    break;

                case 35: // END
                    SetCurrentGridRow( mediaplansGrid, mediaplansGrid.Rows.Count);
                    break;
            }
        }

        private void mediaplansGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            this.changeMediaPlanToolStripButton_Click(null, null);
        }

        private void SpotTypeToolStripItemClick(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem) sender;
            // The menu item's Tag must hold a SpotShowType; any other value makes the unboxing
            // cast throw.
            SpotShowType showType = (SpotShowType)item.Tag;

            addTrailer(showType);
        }

        #endregion
    }
}
