/*
 * Part of the media planner control: bulk passes over media plans, checks on a plan's name,
 * reloading after a user change or a contractor sync, the spot type menu, the state of the
 * clear-filters button, shortcut registration and disposal. The two bulk passes work the same way.
 * A list of plans goes into a Progress dialog as its UserObject. The dialog then calls an
 * OnUpdateStep handler, which rebuilds a MediaGridView for each plan and saves it. The arrange
 * pass writes its result back into UserObject for the caller to read. The load sequence is run
 * again whenever the component reports a user change, and disposal removes that subscription.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Sys;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using storm.controls;

#endregion

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IMediaPlannerComponent
    {
        #region методы

        /// <summary>
        /// Progress callback for the pass that rearranges invalid blocks. userObject must be a
        /// boxed KeyValuePair of arrange type and plan list, or the cast throws; only a null sender
        /// or null list ends it quietly.
        /// </summary>
        private void progressDlg_OnUpdateStep(object sender, object userObject)
        {
            Progress progress = (Progress) sender;
            if (progress == null)
                return;

            ProgressBar progressLine = progress.ProgressLine;

            if (progressLine == null)
                return;

            KeyValuePair<PhonogramArrangeType, List<MediaPlan>> pair =
                (KeyValuePair<PhonogramArrangeType, List<MediaPlan>>) userObject;
            PhonogramArrangeType type = pair.Key;
            List<MediaPlan> mediaplans = pair.Value;

            if (mediaplans == null)
                return;

            // Collects the invalid entries from every plan through the ref argument, so one list
            // gathers findings from the whole pass.
            List<string> invalidSonostav = new List<string>();
            Progress.SafeUpdateMaximum(progress, mediaplans.Count);

            for (int i = 0; i < mediaplans.Count; i++)
            {
                MediaPlan mediaPlan = mediaplans[i];
                // Null plans are skipped without advancing the progress step.
                if (mediaPlan == null)
                    continue;

                MediaGrid mediaGrid = GetMediaGrid(mediaPlan.Network);
                // Blocks are cleared before the view is built, so the view starts from a grid with
                // no blocks on it.
                mediaGrid.ClearBlocks();
                MediaGridView mediaGridView = MediaGridView.Build(mediaGrid, mediaPlan, null, mediaPlan.BeginDate,
                    mediaPlan.EndDate);
                mediaGridView.ArrangeInvalidBlocks(type, ref invalidSonostav);

                // The step is one-based, so for 3 plans the text reads 1 of 3, 2 of 3, 3 of 3, and
                // the final step equals the maximum set above.
                int step = i + 1;
                // обработали mediaplan
                Progress.SafeUpdateText(progress,
                    String.Format(Resources.Str_ProgressDone, step.ToString(), mediaplans.Count.ToString()));
                Progress.SafeUpdateStep(progress, step);

                // The view is saved first and then the plan itself is persisted, after the
                // progress text for that plan has already been updated.
                mediaGridView.SaveChanges(true);
                component.DataAccessor.UpdateMediaPlan(mediaPlan);
            }

            // Replaces the plan list with the collected invalid entries, which is how the result
            // reaches whoever reads UserObject after the dialog closes.
            progress.UserObject = invalidSonostav;
        }

        private void UpdateStep(ProgressBar progress, Int32 step)
        {
            // ProgressBar.Value throws ArgumentOutOfRangeException if step lies outside the bar's
            // Minimum to Maximum range, so callers must keep it in range.
            progress.Value = step;
        }

        /// <summary>
        /// Обработчик события проверки значения строки для формы ввода строкового значения на соотвествие бизнес-правилам.
        /// </summary>
        /// <param name="parent">Экземпляр окна, вызвавший событие.</param>
        /// <param name="sString">Cтрока из формы ввода строкового значения.</param>
        /// <returns>Возвращает true в случае успешной проверки, иначе false.</returns>
        private bool EditStringForm_OnCheckString(object parent, String sString)
        {
            // проверка, выбран ли медиаплан.
            MediaPlan mediaPlan = GetSelectedMediaPlan();

            // With no selected plan the name is rejected without any message.
            if (mediaPlan == null)
                return false;

            // проверка при задании имени рекламного плана
            if (sString == mediaPlan.Name || component.DataAccessor.MediaplanNameExists(mediaPlan.Id, sString))
            {
                // An unchanged name gets the same error as a name that already exists, so the user
                // must enter a different name.
                MessageBox.Show(Resources.Str_EqualsMediaPlanName, Resources.Str_Error, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void FilesControlMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the period dialog modally and ignores its result.
            SetPeriodFilesControl statefilesControl = new SetPeriodFilesControl(component);
            statefilesControl.ShowDialog();
        }

        /// <summary>
        /// Событие получения оповещения о синхронизации справочников из внешних баз
        /// </summary>
        /// <param name="syncEvents">Список событий синхронизации</param>
        private void OnSyncEventsAppear(List<SyncEvent> syncEvents)
        {
            // Each event is handled on its own, so two contractor events in one batch refresh the
            // grid twice.
            foreach (SyncEvent item in syncEvents)
            {
                SyncEventType eventType = item.SyncEventType;
                switch (eventType)
                {
                    // контрагенты
                    case SyncEventType.ContractorSync:
                        // Passes the current selection to the refresh, or -1 when nothing is
                        // selected, so the user keeps the contractor they were on.
                        Int32? selContractorId = GetSelectedCovenanteeId();
                        UpdateCovenanteeGrid(selContractorId.HasValue ? selContractorId.Value : -1);
                        break;
                }
            }
        }

        private void UpdateSpotTypesDropDown()
        {
            MediaPlan mediaplan = GetSelectedMediaPlan();
            // With no selected plan the menu is left as it is, not emptied.
            if (mediaplan == null)
                return;

            addTrailerBtn.DropDownItems.Clear();
            var costs = component.DataAccessor.GetBaseCosts(mediaplan.TariffScale);
            // Offers only the show types that have base costs in the plan's tariff scale, with
            // duplicates removed and sorted by name.
            var types = costs.Select(x => x.ShowType).Distinct().OrderBy(x => x.Name).ToList();
            if (types.Count == 0)
            {
                // If the tariff scale has no costs, every known show type is offered so the menu
                // is never empty because of missing tariffs.
                types = SpotShowTypes.OrderBy(x => x.Name).ToList();
            }

            foreach (var type in types)
            {
                ToolStripItem dropdown = new ToolStripMenuItem();
                dropdown.Text = type.Name;
                // The Tag holds the show type so the shared click handler knows which type was
                // picked.
                dropdown.Tag = type;
                dropdown.Click += SpotTypeToolStripItemClick;
                addTrailerBtn.DropDownItems.Add(dropdown);
            }
        }

        /// <summary>
        /// Order matters: the data accessor state and the grid settings come first. Selecting the
        /// first contractor row then fills its dependent grids. The plan grid is loaded here only
        /// when contractor filtering is not switched off. Last, the filter handlers run with a null
        /// sender so the clear-filters button matches the current filters.
        /// </summary>
        private void MediaPlannerControl_Load(object sender, EventArgs e)
        {
            OnDataAccessorChange();
            gridSettings = new GridSettings(component, this);

            // выделить первую строку в списке организаций
            covenanteesGrid_SelectionChanged(covenanteesGrid, EventArgs.Empty);

            if (!unselectContractorBtn.Checked)
                UpdateMediaPlanGrid();

            contractorColumn_FilterChanged(null, EventArgs.Empty);
            column_FilterChanged(null, EventArgs.Empty);
            UpdateSpotTypesDropDown();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The false argument is passed through to the permission check, and the action stops
            // when it fails.
            if (!component.CheckPermission(RIGHTS.EDITSETTLEMENTS, false))
                return;
            // A bill cannot be made when no covenantees exist at all.
            if (component.DataAccessor.GetCovenantees().Count == 0)
            {
                MessageBox.Show(Resources.Str_CovenanteeNotCreated);
                return;
            }

            Covenantee covenantee = GetSelectedCovenantee();
            MediaPlan mediaPlan = GetSelectedMediaPlan();

            // The selected covenantee and plan are passed as they are; the using block disposes
            // the form on every path.
            using (BillForm form = new BillForm(component, covenantee, mediaPlan, null, this))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;

                // The grids are refreshed only after an OK result.
                UpdateAccountsGrid();
                UpdatePaymentsGrid();
                RefreshCurrentMediaPlanRow();
            }
        }

        private void component_UserChanged(object sender, EventArgs e)
        {
            // Load is rerun only when a data accessor with a connection string exists, so a user
            // change before connection setup does nothing.
            if (dataAccessor == null)
                return;
            if (string.IsNullOrEmpty(dataAccessor.ConnectionString))
                return;

            MediaPlannerControl_Load(sender, e);
        }

        private void clearFiltersBtn_Click(object sender, EventArgs e)
        {
            foreach (string columnName in _mediaplanGridColumns)
            {
                // The cast assumes every tracked column is a DataGridViewTextBoxColumnEx; any
                // other column type throws InvalidCastException.
                var column = (DataGridViewTextBoxColumnEx) mediaplansGrid.Columns[columnName];
                column.ClearFilter();
            }
        }

        private void column_FilterChanged(object sender, EventArgs e)
        {
            // Hidden first and shown only if at least one tracked column is filtered, so clearing
            // the last filter hides the button; the loop stops at the first filtered column.
            clearFiltersBtn.Visible = false;
            foreach (string columnName in _mediaplanGridColumns)
            {
                var column = (DataGridViewTextBoxColumnEx) mediaplansGrid.Columns[columnName];
                if (!column.IsFilter)
                    continue;

                clearFiltersBtn.Visible = true;
                break;
            }
        }

        private void lockEditor_OnError(object sender, EventArgs e)
        {
            LockEditor lockEditor = ((LockEditor) sender);
            // Shows a general failure text with the lock editor's own error text on the next line.
            MessageBox.Show(string.Format("{0}\n{1}", Resources.Str_OperationCantComplete, lockEditor.ErrorText),
                Resources.Str_Alert, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        #region filtration

        /// <summary>
        /// Целостность данных: вычисляются позиции без сетевых блоков и пересохраняются медиапланы за выбранный период
        /// </summary>
        private void DoReferentialIntegrity(Object sender, EventArgs e)
        {
            // When no positions lack a grid block, nothing is shown and nothing is saved.
            if (DataAccessor.GetCountOfPositionsWithoutGridBlock() == 0)
                return;

            DateRangeSelectForm form = new DateRangeSelectForm();
            if (DialogResult.Cancel == form.ShowDialog())
                return;

            // Loads the plans whose spot positions fall in the chosen date range; each one is
            // rewritten in OnReferentialIntegrityStep while the dialog is open.
            List<MediaPlan> mediaPlans =
                DataAccessor.GetMediaPlansBySpotPositionsRange(form.Begin.Date, form.End.Date, true);
            Progress progress = new Progress("   ", "  ...");
            progress.ProgressLine.Maximum = mediaPlans.Count;
            progress.UserObject = mediaPlans;
            progress.OnUpdateStep += OnReferentialIntegrityStep;
            progress.ShowDialog();

            // Runs after the dialog closes, even after a cancel, so later reads do not use plans
            // cached before the rewrite.
            DataAccessor.ClearMediaPlanCache();
        }

        /// <summary>
        /// Rewrites every plan in the list by marking all of its grid content modified and saving
        /// it.
        /// </summary>
        private void OnReferentialIntegrityStep(object sender, object userObject)
        {
            Progress progress = (Progress) sender;
            if (progress == null)
                return;

            Network network = null;
            List<MediaPlan> mediaPlans = (List<MediaPlan>) userObject;
            for (int i = 0; i < mediaPlans.Count; i++)
            {
                // Cancel is checked only between plans, so the plan being saved always finishes.
                if (progress.IsProgressCancel)
                    break;

                MediaPlan mediaPlan = mediaPlans[i];
                // Only the last network is cached, so the saving depends on list order: for plans
                // on networks 5, 5, 7, 5 the network is loaded three times.
                if (network == null || network.Id != mediaPlan.Network.Id)
                    // Этот участок кода нужен, чтобы каждый раз не
                    // подгружать сеть если в медиаплане несколько кампаний
                    network = DataAccessor.GetNetwork(mediaPlan.Network.Id);
                MediaGrid mediaGrid = GetMediaGrid(network);
                // The grid is put into simple spot loading before the view is built from it.
                mediaGrid.SpotSimpleLoad = true;
                MediaGridView mediaGridView = MediaGridView.Build(mediaGrid, mediaPlan, null, mediaPlan.BeginDate,
                    mediaPlan.EndDate);
                // Marking everything modified makes the save below write every entry, not just
                // entries that changed.
                mediaGridView.SetAllModified();
                mediaGridView.SaveChanges(false);

                // mediaPlan обработали
                Progress.SafeUpdateText(progress,
                    String.Format(Resources.Str_ProgressDone, i.ToString(), mediaPlans.Count.ToString()));
                Progress.SafeUpdateStep(progress, i);
            }
        }

        #endregion

        /// <summary>
        /// Registers the callback for each media plan shortcut under the given id. The contract
        /// cost pair is registered only when the user holds that right; the true argument is passed
        /// through to the permission check.
        /// </summary>
        public void RegisterShortcutEvents(Guid shortcut_id, System.EventHandler callback)
        {
            Guid mediaplan_sht_id = shortcut_id;
            //Голосовые анонсы
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotPhono, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotPhono, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.LastPhonogram, callback);
            //Бюджетирование
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotCostBudget, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotCostBudget, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.SetRankInBudget, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearRankInBudget, callback);
            //Договорная стоимость
            if (CheckPermission(RIGHTS.EDITCONTRACTCOSTS, true))
            {
                CreateShortcutEvent(mediaplan_sht_id, ShortCutType.SetContractCosts, callback);
                CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearContractCosts, callback);
            }

            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.SetCostBaseTariff, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearCostBaseTariff, callback);
            //Видеоролики
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotVideoRoll, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotVideoRoll, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.VideorollSpotsList, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.PrintVideorollBoxLabels, callback);
            //Морфинг мобильное
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.MorphingMobile, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.MorphSpotsList, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.PrintMorphBoxLabels, callback);
            //Печать бирок для наклейки
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.PrintBoxLabels, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.TrailerPatterns, callback);
            //Отложенные операции
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.Delivery, callback);
            //Список ТВС
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ChoosePhonosList, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.TvsSpotsList, callback);
            //Отчеты
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.ContractorReport, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.MediaplanReport, callback);
            CreateShortcutEvent(mediaplan_sht_id, ShortCutType.SpotsReport, callback);
        }

        /// <summary>
        /// Removes every shortcut that RegisterShortcutEvents can add, including the contract cost
        /// pair, whatever the user's rights. The same callback that was registered must be passed.
        /// </summary>
        public void UnRegisterShortcutEvents(Guid shortcut_id, System.EventHandler callback)
        {
            Guid mediaplan_sht_id = shortcut_id;
            //Голосовые анонсы
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotPhono, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotPhono, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.LastPhonogram, callback);
            //Бюджетирование
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotCostBudget, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotCostBudget, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.SetRankInBudget, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearRankInBudget, callback);
            //Договорная стоимость
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.SetContractCosts, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearContractCosts, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.SetCostBaseTariff, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearCostBaseTariff, callback);
            //Видеоролики
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.InsertSpotVideoRoll, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ClearSpotVideoRoll, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.VideorollSpotsList, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.PrintVideorollBoxLabels, callback);
            //Морфинг мобильное
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.MorphingMobile, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.MorphSpotsList, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.PrintMorphBoxLabels, callback);
            //Печать бирок для наклейки
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.PrintBoxLabels, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.TrailerPatterns, callback);
            //Отложенные операции
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.Delivery, callback);
            //Список ТВС
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ChoosePhonosList, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.TvsSpotsList, callback);
            //Отчеты
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.ContractorReport, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.MediaplanReport, callback);
            RemoveShortcutEvent(mediaplan_sht_id, ShortCutType.SpotsReport, callback);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // Unsubscribes before disposal so the component stops calling this control when the
            // user changes. Removal works with a new delegate because delegates with the same
            // target and method compare equal. This runs whatever the value of disposing.
            component.UserChanged -= new System.EventHandler(this.component_UserChanged);
            if (disposing && (components != null))
            {
                // Container-owned components are disposed only on an explicit Dispose, not from a
                // finalizer.
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
