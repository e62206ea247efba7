/*
 * Handles the media planner control's setup, layout persistence, report launching, keyboard
 * shortcut registrations and the cleanup when a media plan form closes. InitCtrls builds the
 * designer controls and hides every text column whose header starts with "~" whenever a binding
 * source gets a new data source. It also fills a dictionary of report parameter objects keyed by
 * report type and starts the timers for the date label and the UI. LoadLayout and SaveLayout write
 * each grid's filter and sort state, plus three toolbar filter toggles, to SettingsNode under
 * fixed key paths. Shortcuts are per-object copies of the base shortcuts from settings, kept in
 * one list and looked up by object id and key code or type.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using MediaPlanner.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Reports;
using MediaPlanner.Utilities;
using NetHelpers.Localized;
using storm.controls;

using DataGridEx=storm.controls.DataGridViewEx;
using DataGridExCellStyle = System.Windows.Forms.DataGridViewCellStyle;
using DataGrid=System.Windows.Forms.DataGridView;
using DataGridStyle=System.Windows.Forms.DataGridViewCellStyle;
using DataGridColStyle=System.Windows.Forms.DataGridViewColumnHeaderCell;
using MediaPlanner.DataAccess;
using System.Linq;
using MediaPlanner.Properties;
using System.Runtime.CompilerServices;
using Solrovan.Helpers;
using Solrovan.Plugins;
using DataGridView = System.Windows.Forms.DataGridView;

namespace MediaPlanner
{
    public partial class MediaPlannerControl : UserControl, IMediaPlannerComponent
    {
        /// <summary>
        /// Names of covenanteesGrid columns whose FilterUsed event InitCtrls hooks to
        /// contractorColumn_FilterChanged. Each name must be an existing
        /// DataGridViewTextBoxColumnEx column, because InitCtrls casts and subscribes with no
        /// check.
        /// </summary>
        private string[] ContractorColumns = new string[]{"covenanteeNameColumn",
			"responsibleManagerColumn",
			"covenanteeContactsColumn",
			"InsertionTime","ModificationTime",
			"Organization1",
			"Organization2",
			"Organization3"};

        private ListDictionary covenanteeFormsDictionary = new ListDictionary();

        /// <summary>
        /// Names of mediaplansGrid columns hooked to column_FilterChanged in InitCtrls. The same
        /// rule holds: each one must be an existing DataGridViewTextBoxColumnEx column.
        /// </summary>
        private readonly String[] _mediaplanGridColumns = new string[] {
			"mediaplanNameColumn", 
			"nameDetailedColumn", 
			"MediaplanType", 
			"dateBeginColumn",
            "dateEndColumn", 
			"dateCreationColumn",
            "dateModificationColumn", 
			"mediaPlanFrequencyColumn",
			"mediaPlanStatusColumn",
			"mediaPlanCostColumn", 
			"ReleasedCost", 
			"User",
			"Balance", 
			"PaymentWay" 
		};

        /// <summary>
        /// Names of trailersGrid columns hooked to phonogramColumn_FilterChanged in InitCtrls.
        /// </summary>
        private string[] _phonogramColumns = new string[] { "CovenanteeColumn", "trailerNameColumn" };


        private ExternalEngine callbackTable = new ExternalEngine();
        private ExternalSettings settingsNode = new ExternalSettings();     

        private Timer mpStateTimer = new Timer();
        
        private UpdateUIEvents uiEvents = new UpdateUIEvents();        

        /// <summary>
        /// Per-object shortcut registrations. CreateShortcutEvent keeps at most one entry per
        /// (object id, shortcut type) pair, and key-code lookups return the first entry that
        /// matches.
        /// </summary>
        private readonly List<MpShortcut> ShortCutsEvent = new List<MpShortcut>();
        
        private List<SpotShowType> spotShowTypes = new List<SpotShowType>();


        /// <summary>
        /// InitCtrls replaces this instance with a new 50 ms timer, so the timer created here is
        /// never started.
        /// </summary>
        private Timer _uiTimer = new Timer();

        /// <summary>
        /// Only points component at this control, so anything built from component later (report
        /// forms, the data accessor) talks back to this instance. Designer setup happens in
        /// InitCtrls, not here.
        /// </summary>
        public MediaPlannerControl()
        {
            component = this;
        }

        public void OpenMediaPlan(MediaPlan mediaPlan)
        {
            string lastLockUser;

            // When another session holds the lock, lastLockUser names it. Choosing OK opens the
            // plan anyway and Cancel aborts. With no lock the plan opens without a prompt.
            if (LockEditor.IsLocked(component, mediaPlan.Name, mediaPlan.Id, out lastLockUser))
            {
                DialogResult rslt = MessageBox.Show(string.Format(Resources.Str_MB_AskToOpenTheOpenedMediaplan, lastLockUser),
                    Resources.Str_Information, MessageBoxButtons.OKCancel, MessageBoxIcon.Information);

                if (rslt == DialogResult.Cancel)
                    return;
            }

            // The using block restores the cursor when it is disposed, even if reloading or
            // showing the form throws.
            using (new HourGlassCursor())
            {
                mediaPlan.ReloadPhonograms();
                ShowMediaPlanForm(mediaPlan);
                RefreshMediaPlanToolbarButtons();
            }
        }

        /// <summary>
        /// Lazily walks the live openedMediaPlanForms dictionary. A form that closes during the
        /// walk removes itself in mediaPlanForm_Closed, and the ListDictionary enumerator then
        /// throws InvalidOperationException.
        /// </summary>
        public IEnumerable<IEditForm> OpenedForms
        {
            get
            {
                foreach (object key in openedMediaPlanForms.Keys)
                    yield return (IEditForm)openedMediaPlanForms[key];
            }
        }


        #region Reports

        /// <summary>
        /// A template whose ReportType has no entry in the reports dictionary (see InitCtrls) is
        /// ignored silently.
        /// </summary>
        public void GenerateReport(ReportTemplate template)
        {
            if (!reports.ContainsKey(template.ReportType))
                return;

            var report = reports[template.ReportType];

            // A schedule report is filtered by the schedule of the selected media plan, and an
            // extended report gets the plan itself. With nothing selected, the schedule report
            // keeps its previous SelectedSchedule, while an extended report is given null.
            ScheduleReportForm scheduleReport = report as ScheduleReportForm;
            if (scheduleReport != null)//для обычного отчета по сетке ставим сетку, по кот фильтруется отчет (расписание той сетки, по которой выбран Cleared)
            {
                var mediaPlan = GetSelectedMediaPlan();
                if (mediaPlan != null)
                    scheduleReport.SelectedSchedule = mediaPlan.Schedule;
            }
            else
            {
                var extReport = report as ExtendedReport;
                if (extReport != null)
                    extReport.Mediaplan = GetSelectedMediaPlan();
            }

            // Only custom reports carry their template name. Every other type is identified by
            // ReportType alone.
            var settings = new ReportSettings
            {
                Component = component,
                ReportType = template.ReportType,
                ReportParams = report,
                ReportName = template.ReportType == ReportTypes.CustomReport ? template.Name : string.Empty,
                ShowReportView = true
            };

            using (new HourGlassCursor())
            {
                ReportHelper.GenerateWithProgressReport(settings);
            }
        }

        #endregion

        #region GridUtils

        /// <summary>
        /// Setting Position on the CurrencyManager for the grid's data source and member moves the
        /// current row. It does so for every control bound to that source and member in the same
        /// binding context. One overload exists for each grid type this control uses.
        /// </summary>
        public static void SetCurrentGridRow(System.Windows.Forms.DataGrid grid, int row)
        {
            grid.BindingContext[grid.DataSource, grid.DataMember].Position = row;
        }

        public static void SetCurrentGridRow(DataGridView grid, int row)
        {
            grid.BindingContext[grid.DataSource, grid.DataMember].Position = row;
        }

        public static void SetCurrentGridRow(DataGridViewEx grid, int row)
        {
            grid.BindingContext[grid.DataSource, grid.DataMember].Position = row;
        }

        #endregion

        #region IMediaPlannerComponent Members

        public void WriteLog(string log, Actions action)
        {
            
            // Logging is off entirely unless LogbookEnableCheck is set.
            if (!settings.LogbookEnableCheck)
                return;

            // A missing directory is replaced in settings by the application base directory, so
            // later calls and saved settings use that path too.
            if (!Directory.Exists(settings.LogbookPath))
                settings.LogbookPath = AppDomain.CurrentDomain.BaseDirectory;

            List<LogbookAction> actions = new List<LogbookAction>(settings.LogbookActions.ToArray());

            // A probe LogbookAction for the requested action supplies the match rule. If the
            // configured actions have no match, this action is not logged.
            LogbookAction logbookAction = actions.Find(new LogbookAction(action, true).ActionPredicate);

            if (logbookAction == null)
                return;

            // A new writer is created for each call, bound to the matched action and the current
            // path.
            LogWriter writer = new LogWriter(logbookAction, settings.LogbookPath);
            writer.WriteLog(log);
        }

        /// <summary>
        /// Получение шорткат события по Id объекта и Keycode нажатого клавиши.
        /// </summary>
        /// <param name="objectId">Id объекта.</param>
        /// <param name="keyCode">Keycode нажатого клавиши.</param>
        /// <returns>Шорткат события.</returns>
        public MpShortcut GetShortcutByKeyCode(Guid objectId, int keyCode)
        {
            // Both the owning object id and the key code must match. Returns null when no
            // registration fits, and CallShortcutEvent then does nothing.
            return ShortCutsEvent.Find(delegate(MpShortcut curShortcut) { return curShortcut.ShortCutObjectId == objectId && curShortcut.ShortCutCode == keyCode; });
        }

        /// <summary>
        /// Получение шорткат события по его типу.
        /// </summary>
        /// <param name="type">Тип шорткат события.</param>
        /// <returns>Шорткат события.</returns>
        public MpShortcut GetBaseShortcutByType(ShortCutType type)
        {
            // Base shortcuts come from settings and are not tied to any object. The probe
            // MpShortcut(type) supplies the ShortcutByType predicate, and the first match is
            // returned.
            List<MpShortcut> mpShortcuts = new List<MpShortcut>(settings.ShortCuts.ToArray());
            return mpShortcuts.Find(new MpShortcut(type).ShortcutByType);
        }


        /// <summary>
        /// Создание шорткат события.
        /// </summary>
        /// <param name="type">Тип шорткат события.</param>
        /// <param name="Id"> Id объекта шорткат события.</param>
        /// <param name="shortcutEvent">Callback событие.</param>
        public void CreateShortcutEvent(Guid Id, ShortCutType type, EventHandler shortcutEvent)
        {
            // A type with no base shortcut in settings cannot be registered, so the call returns
            // and the handler is dropped.
            MpShortcut baseClone = this.GetBaseShortcutByType(type);

            if (baseClone == null)
                return;

            // The copy takes the object id and handler, so the base shortcut in settings stays
            // unchanged.
            MpShortcut clone = baseClone.CreateCopy();

            // A second registration for the same id and type is ignored. The new handler is never
            // attached and the first one stays in effect.
            if (ShortCutsEvent.Exists(delegate (MpShortcut curShortcut) { return curShortcut.ShortCutObjectId == Id && curShortcut.ShortCutType == type; }))
                return;

            clone.ShortCutObjectId = Id;
            clone.OnCallEvent += shortcutEvent;
         
            ShortCutsEvent.Add(clone);
        }

        /// <summary>
        /// Удаление шорткат события.
        /// </summary>
        /// <param name="Id">Id объекта шорткат события.</param>
        /// <param name="type">Тип шорткат события.</param>
        /// <param name="shortcutEvent">Callback событие.</param>
        public void RemoveShortcutEvent(Guid Id, ShortCutType type, EventHandler shortcutEvent)
        {
            // The entry is found by id and type alone. It is removed from the list even when
            // shortcutEvent is not the handler attached to it.
            MpShortcut curShortcut = ShortCutsEvent.Find(delegate (MpShortcut existShort) { return existShort.ShortCutObjectId == Id && existShort.ShortCutType == type; });

            if (curShortcut == null)
                return;

            curShortcut.OnCallEvent -= shortcutEvent;            
            ShortCutsEvent.Remove(curShortcut);
        }

        /// <summary>
        /// Вызов шорткат события.
        /// </summary>
        /// <param name="objectId">Id объекта.</param>
        /// <param name="keyCode">Keycode нажатого клавиши.</param>
        public void CallShortcutEvent(Guid objectId, int keyCode)
        {
            MpShortcut curShortcut = GetShortcutByKeyCode(objectId, keyCode);

            if (curShortcut == null)
                return;

            curShortcut.CallEvent();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Grid states load first. LoadFilterState returns early when SettingsNode is null, but
        /// LoadGridSortState does not.
        /// </summary>
        public void LoadLayout()
        {
            DataGridEx[] grids = new DataGridEx[] { mediaplansGrid, covenanteesGrid, paymentGrid, accountsGrid, trailersGrid };
            foreach (DataGridEx grid in grids)
                LoadGridState(grid);

            if (SettingsNode == null)
                return;

            // SaveLayout stores 0 or 1, which Convert.ToBoolean turns back into false or true.
            object storedValue = SettingsNode.GetValue("MediaPlannerControl\\FilterData\\SpotsFilter");
            if (storedValue != null)
            {
                // ChangeSpotsFilterState flips phonogramsFilter and sets Checked from it. This
                // relies on phonogramsFilter starting false: a stored 1 gives Checked true, the
                // flip sets the filter to true, and Checked stays true. Passing false skips
                // reloading the trailers grid during layout load.
                unselectMediaplanBtn.Checked = Convert.ToBoolean(storedValue);
                if (unselectMediaplanBtn.Checked)
                    ChangeSpotsFilterState(false);
            }

            storedValue = SettingsNode.GetValue("MediaPlannerControl\\FilterData\\AccountsFilter");
            if (storedValue != null)
            {
                // Same pattern as the spots filter: the state change runs only when the stored
                // value is true, and without a reload.
                accountsFilterStrBtn.Checked = Convert.ToBoolean(storedValue);
                if (accountsFilterStrBtn.Checked)
                    ChangeAccountsFilterState(false);
            }
            storedValue = SettingsNode.GetValue("MediaPlannerControl\\FilterData\\PaymentFilter");
            if (storedValue != null)
            {
                // Same pattern for the payments filter toggle.
                paymentFilterStrToolStripBtn.Checked = Convert.ToBoolean(storedValue);
                if (paymentFilterStrToolStripBtn.Checked)
                    ChangePaymentsFilterState(false);
            }
        }

        public void SaveLayout()
        {
            // Iterates the same five grids as LoadLayout, so every saved key has a matching
            // reader.
            DataGridEx[] grids = new DataGridEx[] { mediaplansGrid, covenanteesGrid, paymentGrid, accountsGrid, trailersGrid };
            foreach (DataGridEx grid in grids)
                SaveGridState(grid);

            if (SettingsNode == null)
                return;

            // Stored as 0 or 1 rather than as bool, and read back with Convert.ToBoolean in
            // LoadLayout.
            SettingsNode.SetValue("MediaPlannerControl\\FilterData\\SpotsFilter", Convert.ToInt32(unselectMediaplanBtn.Checked));
            SettingsNode.SetValue("MediaPlannerControl\\FilterData\\AccountsFilter", Convert.ToInt32(accountsFilterStrBtn.Checked));
            SettingsNode.SetValue("MediaPlannerControl\\FilterData\\PaymentFilter", Convert.ToInt32(paymentFilterStrToolStripBtn.Checked));
        }

        private void LoadGridState(DataGridEx gridEx)
        {
            LoadFilterState(gridEx);
            LoadGridSortState(gridEx);
        }

        private void SaveGridState(DataGridEx gridEx)
        {
            SaveFilterState(gridEx);
            SaveGridSortState(gridEx);
        }

        public void LoadFilterState(DataGridEx gridEx)
        {
            if (SettingsNode == null)
                return;

            String curGridName = gridEx.Name;
            byte[] binaryData = null;

            // The key is "<grid name>\FilterData" and holds the grid's binary filter as Base64. A
            // text that is not valid Base64 makes FromBase64String throw FormatException.
            object storedValue = SettingsNode.GetValue(String.Format("{0}\\FilterData", curGridName));
            if (storedValue != null)
            {
                String base64Text = Convert.ToString(storedValue);
                if (!String.IsNullOrEmpty(base64Text))
                {
                    binaryData = Convert.FromBase64String(base64Text);
                }
            }
            // A missing or empty value leaves the grid's current filter as it is; it does not
            // clear it.
            if (binaryData == null)
                return;

            gridEx.SetFilterFromBinary(binaryData);
        }

        public void SaveFilterState(DataGridEx gridEx)
        {
            if (SettingsNode == null)
                return;

            String curGridName = gridEx.Name;
            byte[] binaryData = gridEx.GetBinaryFromFilter();

            // When the grid returns no filter bytes, an empty string is stored, and
            // LoadFilterState skips it on load.
            SettingsNode.SetValue(String.Format("{0}\\FilterData", curGridName), (binaryData != null ? Convert.ToBase64String(binaryData) : ""));
        }

        private void LoadGridSortState(DataGridEx grid)
        {
            // Reads the column name and order that SaveGridSortState wrote under "<grid
            // name>\SortState". They become the grid's defaults, not an immediate sort.
            object storedValue = SettingsNode.GetValue(String.Format("{0}\\SortState\\SortedColumnName", grid.Name));
            if (storedValue != null)
                grid.DefaultSortedColumn = (string)storedValue;
            storedValue = SettingsNode.GetValue(String.Format("{0}\\SortState\\SortOrder", grid.Name));
            if (storedValue != null)
                grid.DefaultSortedOrder = (SortOrder)(int)(long)storedValue;
        }

        private void SaveGridSortState(DataGridEx grid)
        {
            // An unsorted grid writes nothing, so the last saved sort stays in settings and is
            // restored on the next load.
            if (grid.SortOrder == SortOrder.None || grid.SortedColumn == null)
                return;
            SettingsNode.SetValue(String.Format("{0}\\SortState\\SortedColumnName", grid.Name), grid.SortedColumn.Name);
            SettingsNode.SetValue(String.Format("{0}\\SortState\\SortOrder", grid.Name), (int)grid.SortOrder);
        }

        #endregion

        #region events processing

        private void RefreshMediaPlanRow(int mediaplan_id)
        {
            // Reloads just this plan's row in the DataTable behind bindingSourceMediaPlans instead
            // of requerying the whole grid.
            component.DataAccessor.RefreshMediaPlanRow((DataTable)bindingSourceMediaPlans.DataSource, mediaplan_id);
			
            // Finds the row by its "id" column and makes it current. ResetCurrentItem then makes
            // the bound grid redraw that row.
            int row_index = bindingSourceMediaPlans.Find("id", mediaplan_id);
            bindingSourceMediaPlans.Position = row_index;
            bindingSourceMediaPlans.ResetCurrentItem();
        }

        private void mediaPlanForm_Closed(object sender, EventArgs e)
        {
            // Unsubscribing and removing the form first keeps OpenedForms and the dictionary free
            // of a form that is about to be disposed.
            MediaPlanForm form = (MediaPlanForm)sender;
            form.Closed -= mediaPlanForm_Closed;
            openedMediaPlanForms.Remove(form.MediaPlan);

            // The grid row is refreshed only when the form closed with OK and the plan belongs to
            // the covenantee selected right now. Otherwise the shown grid would not contain that
            // plan.
            if (form.DialogResult == DialogResult.OK && form.MediaPlan.Covenantee == GetSelectedCovenantee())
            {
                RefreshMediaPlanRow(form.MediaPlan.Id);
                UpdateTrailersGrid();
            }

            StringBuilder log = new StringBuilder();
            // Builds one log line such as "@ Close mediaplan @ Mediaplan=5(Name), Contractor=...,
            // Type=..., From=..., To=..., Status=...". The network and schedule parts appear only
            // when they are set.
            log.AppendFormat("@ Close mediaplan @ Mediaplan={0}({1}), ", form.MediaPlan.Id, form.MediaPlan.Name);
            log.AppendFormat("Contractor={0}({1}), ", form.MediaPlan.Covenantee.Id, form.MediaPlan.Covenantee.Name);
            if (form.MediaPlan.Network != null)
                log.AppendFormat("Network={0}({1}), ", form.MediaPlan.Network.Id, form.MediaPlan.Network.Name);
            if (form.MediaPlan.Schedule != null)
                log.AppendFormat("Schedule={0}({1}), ", form.MediaPlan.Schedule.Id, form.MediaPlan.Schedule.Name);
            log.AppendFormat("Type={0}, ", form.MediaPlan.PlanType);
            log.AppendFormat("From={0}, ", form.MediaPlan.BeginDate.ToString());
            log.AppendFormat("To={0}, ", form.MediaPlan.EndDate.ToString());
            log.AppendFormat("Status={0}", form.MediaPlan.Status);

            WriteLog(log.ToString(), Actions.CloseMediaPlan);

            // The plan's phonograms are reloaded here after closing, just as OpenMediaPlan reloads
            // them before opening.
            form.MediaPlan.ReloadPhonograms();
            form.Dispose();
            form = null;

            // Runs after the form has left openedMediaPlanForms, so the toolbar reflects only the
            // forms still open.
            RefreshMediaPlanToolbarButtons();
        }

        #endregion

        #region auxiliary functions

        private void InitCtrls()
        {
            // Must run first, because every later step uses controls and binding sources created
            // by the designer code.
            InitializeComponent();
            // Each of the four binding sources re-applies column hiding whenever its data source
            // is replaced.
            bindingSourceAccounts.DataSourceChanged += ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourcePayments.DataSourceChanged += ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourceMediaPlans.DataSourceChanged += ChangeVisibleColumnsOnDataSourceChanged;
            bindingSourceCovenantees.DataSourceChanged += ChangeVisibleColumnsOnDataSourceChanged;

            // For my control setting HeaderTexts. I will hide them because missing translates
            this.mediaPlanIdColumn.HeaderText = "~mediaPlanIdColumn";
            this.covenanteeIdColumn.HeaderText = "~covenanteeIdColumn";
            this.ResponsibleManagerIdColumn.HeaderText = "~ResponsibleManagerIdColumn";
            this.trailerIdColumn.HeaderText = "~trailerIdColumn";
            this.CovenanteeID.HeaderText = "~CovenanteeID";
            this.mediaPlanNamePropertyColumn.HeaderText = "~mediaPlanNamePropertyColumn";
            this.phMediaPlanColumn.HeaderText = "~phMediaPlanColumn";
            this.phInnerPhonogramsColumn.HeaderText = "~phInnerPhonogramsColumn";
            this.phDDB_IDColumn.HeaderText = "~phDDB_IDColumn";
            this.phID_NumberColumn.HeaderText = "~phID_NumberColumn";
            //-------------- Схемы оплаты ---------------------------
            accountIdColumn.HeaderText = "~accountIdColumn";
            mediaplan_id.HeaderText = "~mediaplan_id";
            organization_id.HeaderText = "~organization_id";
            paymentIdColumn.HeaderText = "~paymentIdColumn";
            
            dataAccessor = new MediaPlanDBAccessor(this);
            
            trailersGrid.Columns["CovenanteeColumn"].Visible = true;

            ((DataGridViewTextBoxColumnEx)mediaplansGrid.Columns["mediaPlanStatusColumn"]).FilterType = FilterType.Simple;

            // One parameter object per report type. GenerateReport looks templates up here, and
            // Add throws if a type is registered twice. AirCertificate and MediaPlan each get
            // their own MediaPlanReportForm instance.
            reports = new Dictionary<ReportTypes, IReportParams>();
            dateChangeTimer = new Timer();
            // Each tick calls RefreshCurrentDate, which updates the label and re-arms the timer
            // for the next midnight.
            dateChangeTimer.Tick += (a, b) => RefreshCurrentDate();

            _uiTimer = new Timer();
            // CheckUITimer runs every 50 ms for as long as the control exists.
            _uiTimer.Interval = 50;
            _uiTimer.Tick += CheckUITimer;
            _uiTimer.Start();


            reports.Add(ReportTypes.AirCertificate, new MediaPlanReportForm(component));
            reports.Add(ReportTypes.RequestOnAccount, new RequestOnAccountReportForm(component));
            reports.Add(ReportTypes.CovenanteeBalance, new CovenanteeBalansReportForm(component));
            reports.Add(ReportTypes.Technical, new TechnicalReportForm(component));
            reports.Add(ReportTypes.MediaPlan, new MediaPlanReportForm(component));
            reports.Add(ReportTypes.Schedule, new ScheduleReportForm(component));
            //Информационные отчеты
            reports.Add(ReportTypes.OrdersForPeriod, new ExtendedReport(component, ReportTypes.OrdersForPeriod));
            reports.Add(ReportTypes.PlaceForPeriod, new ExtendedReport(component, ReportTypes.PlaceForPeriod));
            reports.Add(ReportTypes.PlaylistForPeriod, new ExtendedReport(component, ReportTypes.PlaylistForPeriod));
            reports.Add(ReportTypes.CustomReport, new ExtendedReport(component, ReportTypes.CustomReport));

            // The first call sets the date label and arms dateChangeTimer.
            RefreshCurrentDate();
            
            component.UserChanged += component_UserChanged;
            

            // Open media plan forms are keyed by their MediaPlan object, which
            // mediaPlanForm_Closed uses to remove them.
            openedMediaPlanForms = new ListDictionary();
            paymentsFilter = false;
            accountsFilter = false;

            //метка, что нужен контракт фильтр
            foreach (string columnname in ContractorColumns)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)covenanteesGrid.Columns[columnname];
                col.FilterUsed += contractorColumn_FilterChanged;
            }

            //метка, что нужен имнимальный фильтр
            foreach (string columnname in _mediaplanGridColumns)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)mediaplansGrid.Columns[columnname];
                col.FilterUsed += column_FilterChanged;
            }

            //метка, что нужен имнимальный фильтр
            foreach (string columnname in _phonogramColumns)
            {
                DataGridViewTextBoxColumnEx col = (DataGridViewTextBoxColumnEx)trailersGrid.Columns[columnname];
                col.FilterUsed += phonogramColumn_FilterChanged;
            }

            // Listens for schema changes of the media plans binding through its CurrencyManager.
            bindingSourceMediaPlans.CurrencyManager.MetaDataChanged += MediaPlans_MetaDataChanged;
        }

        /// <summary>
        /// Runs over all five grids no matter which binding source raised the event. It only ever
        /// hides columns and never shows them again.
        /// </summary>
        private void ChangeVisibleColumnsOnDataSourceChanged(object sender, EventArgs eventArgs)
        {
            foreach(var grid in GetGrids())
            {
                foreach (var column in grid.Columns)
                {
                    // Only text box columns (and types derived from them) are checked, so other
                    // column kinds with a "~" header stay visible.
                    var textColumn = column as DataGridViewTextBoxColumn;
                    if (textColumn != null && textColumn.HeaderText.StartsWith("~"))
                        //we hide columns with header starts with "~"
                        textColumn.Visible = false;
                }
            }
        }

        /// <summary>
        /// The same five grids that LoadLayout and SaveLayout process, yielded lazily on each
        /// enumeration.
        /// </summary>
        private IEnumerable<DataGridView> GetGrids()
        {
            yield return accountsGrid;
            yield return paymentGrid;
            yield return covenanteesGrid;
            yield return mediaplansGrid;
            yield return trailersGrid;
        }

        /// <summary>
        /// Shows today's date and sets dateChangeTimer to fire at the next local midnight. Example:
        /// at 23:30:00 the difference is 30 minutes, so the interval is 1,800,000 ms.
        /// </summary>
        private void RefreshCurrentDate()
        {
            DateTime dateNow = System.DateTime.Now;
            DateTime dateTomorrow = dateNow.AddDays(1).Date;

            // The label text comes from a second DateTime.Now call, not from dateNow.
            String currentDate = MediaPlanner.Properties.Resources.Str_Today + ": " + System.DateTime.Now.ToLongDateString();

            dateTimeLabel.Text = currentDate;
            TimeSpan diff = dateTomorrow - dateNow;
            int milliseconds = (int)diff.TotalMilliseconds;
            // When the difference is not positive, the timer waits a full day instead, 86,400,000
            // ms.
            if (milliseconds <= 0)
                milliseconds = 1000 * 60 * 60 * 24;

            // Stopping before setting Interval restarts the countdown from now.
            dateChangeTimer.Stop();
            dateChangeTimer.Interval = milliseconds;
            dateChangeTimer.Start();
        }

        private static bool DataGridHasSelection(DataGridView grid)
        {
            // True only when at least one row is selected and the first selected row has cells.
            return grid.SelectedRows.Count > 0 && grid.SelectedRows[0].Cells.Count > 0;
        }

        private void UpdateReports()
        {
            // Rebuilds the Reports menu from scratch, so repeated calls do not duplicate items.
            reportsToolStripMenuItem.DropDownItems.Clear();

            // The first item exports the covenantee grid and is labelled with the covenantee
            // toolbar label's text.
            ToolStripItem item = new ToolStripMenuItem
            {
                Name = covenanteeToolStripLabel.Text,
                Text = covenanteeToolStripLabel.Text
            };

            item.Click += (a, b) => ExportCovenanteeGrid();

            reportsToolStripMenuItem.DropDownItems.Add(item);

            List<ReportTemplate> list = component.DataAccessor.GetReportTemplates();

            foreach (ReportTemplate template in list)
            {
                // Request-on-account, unknown and media plan templates never get a menu item here.
                if (
                    template.ReportType == ReportTypes.RequestOnAccount ||
                    template.ReportType == ReportTypes.UnknownReportType ||
                    template.ReportType == ReportTypes.MediaPlan)
                    continue;

                ToolStripItem toolStripItem = new ToolStripMenuItem();
                toolStripItem.Tag = template;

                toolStripItem.Name = template.Name;
                // Custom reports show their template name. Other types show the name registered
                // for their type in AvailableReports.
                toolStripItem.Text = (template.ReportType == ReportTypes.CustomReport) ? template.Name : AvailableReports.GetReportByType(template.ReportType).Name;

                // Each click handler keeps its own template, so every item generates the report it
                // was built for.
                var catchToClosure = template;
                toolStripItem.Click += (a, b) => GenerateReport(catchToClosure);

                reportsToolStripMenuItem.DropDownItems.Add(toolStripItem);
            }
            reportsToolStripMenuItem.Enabled = true;
        }

        private void ChangeSpotsFilterState(bool reloadSpots)
        {
            // Toggles rather than sets the filter, so callers must know the current state.
            // LoadLayout relies on it being false beforehand.
            phonogramsFilter = !phonogramsFilter;
            unselectMediaplanBtn.Checked = phonogramsFilter;
            // The tooltip is Str_ShowWithMediaplan while the button is unchecked and
            // Str_ShowWithoutMediaplan while it is checked.
            unselectMediaplanBtn.ToolTipText = !unselectMediaplanBtn.Checked ?
                MediaPlanner.Properties.Resources.Str_ShowWithMediaplan :
                MediaPlanner.Properties.Resources.Str_ShowWithoutMediaplan;

            if (reloadSpots)
                UpdateTrailersGrid();
        }

        private void OnDataAccessorChange()
        {
            // After the data accessor changes, the covenantee grid is reloaded with -1 and the
            // Reports menu is rebuilt from the new accessor's templates.
            UpdateCovenanteeGrid(-1);
            UpdateReports();
        }

        private void AdvertisingSchedule_OnExtractScheduleFinish()
        {
            UpdateMediaPlanGrid();
        }

        private void UpdateAttributes()
        {
            component.DataAccessor.CreateAttribute("Activity", "ACTIVITY", (int)Solrovan.MediaType.Television);
        }

        /// <summary>
        /// Seeds the report templates in the database. When the database has no templates at all,
        /// every available report is added for every application. Example: 3 reports and 2
        /// applications give 6 AddReportTemplate calls.
        /// </summary>
        private void CreateReportsIfNotExists()
        {
            var availableReports = MediaPlanner.ObjectModel.AvailableReports.GetReports();
            var availableApps = MediaPlanner.ObjectModel.Applications.GetApplications();
            var dbTemplates = DataAccessor.GetReportTemplates();

            if (dbTemplates.Count == 0)
            {
                foreach (var template in availableReports)
                {
                    foreach (var availableApp in availableApps)
                    {
                        DataAccessor.AddReportTemplate(template, availableApp);
                    }
                }
            }
            else
            {
                foreach (var template in availableReports)
                {
                    // Only the first database template of each ReportType is checked, even if
                    // several share that type.
                    var dbTemplate = dbTemplates.Find(curTempl => curTempl.ReportType == template.ReportType);
                    if (dbTemplate == null)
                    {
                        // A report type missing from the database is added for every application,
                        // and the loop moves on to the next report.
                        foreach (var availableApp in availableApps)
                        {
                            DataAccessor.AddReportTemplate(template, availableApp);
                        }
                        continue;
                    }

                    foreach (var availableApp in availableApps)
                    {
                        // For an existing template, only applications not yet in its
                        // ReportApplications are added. The database template is passed instead of
                        // the default one.
                        if (!dbTemplate.ReportApplications.Exists(curApp => curApp.ApplicationType == availableApp.ApplicationType))
                        {
                            DataAccessor.AddReportTemplate(dbTemplate, availableApp);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
