/*
 * Runs a WinForms editor for the advertising schedule of one network and schedule around a current
 * date. The constructor wires the date events and helper objects. OnFormLoad restores layout and
 * colour-conflict settings, builds the grids through RebuildFormAndUpdateData, fills menus and
 * logs the opening. Every date move goes through the CurrentDate setter: the DateTimeChanging
 * handler saves pending changes, shifts the date window, stops the conflict checker and rebuilds,
 * then DateTimeChanged updates the label and may start a low-priority thread that scans blocks for
 * conflicts. OnFormClosed removes subscriptions, unlocks media plans, stops that thread, saves
 * settings and logs the close.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Properties;
using MediaPlanner.Utilities;
using Solrovan.Helpers;

using SourceGrid;
using SourceGrid.Cells;

using storm.controls;
using storm.controls.planningGrid;
using System.Linq;
using MediaPlanner.ObjectModel.GridCells;


namespace MediaPlanner.Forms
{
    public partial class AdvertisingScheduleForm : Form, IAdvertisingScheduleEditor
    {
        // индикация перемещений рабочей области формы
        public event ChangeDateTime DateTimeChanged;
        /// <summary>
        /// Acts as a veto: the CurrentDate setter assigns the new date only when a handler is
        /// attached and returns true. The constructor attaches
        /// AdvertisingScheduleForm_DateTimeChanging here, and it returns false when pending changes
        /// are not saved.
        /// </summary>
        public event ChangeDateTime DateTimeChanging;
        public event ExtractScheduleFinish OnExtractScheduleFinish;

        /// <summary>
        /// Returns the component passed to the constructor. The same object supplies settings, data
        /// access, logging and the settings node used elsewhere in this form.
        /// </summary>
        public MediaPlannerControl GetMediaPlannerControl()
        {
            return CurrentComponent;
        }

        public AdvertisingGridView GetAdvertisingGridView()
        {
            return advertisingGridView;
        }

        public Network GetCurrentNetwork()
        {
            return AdvertisingNetwork;
        }

        public Schedule GetCurrentSchedule()
        {
            return AdvertisingSchedule;
        }

        public SourceGrid.Cells.ICell GetHorizontalCell(int row)
        {
            // Reads the horizontal grid at column index StaticHorizGridCols (4), which is the
            // first column after indices 0 to 3, for the given row.
            return HorizontalGrid[row, StaticHorizGridCols];
        }

        //
        // Для поддержки кэширования
        //
        public MediaPlanner.ObjectModel.GridCells.AdvertisingGridContentChecker GetContentChecker()
        {
            // Returns the checker created in the constructor with this form as its argument. Its
            // OnCheckConflictDone event is routed to OnCheckSpotsConflictDone.
            return verticalGridChecker;
        }

        /// <summary>
        /// Win32 imports from User32: ReleaseCapture releases the mouse capture held by the calling
        /// thread, and SendMessage posts a raw window message synchronously to the given handle.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute("User32.dll")]
        public static extern bool ReleaseCapture();

        [System.Runtime.InteropServices.DllImportAttribute("User32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        private storm.controls.ExternalStatusFilter MediaplanGridFilter = new ExternalStatusFilter();

        /// <summary>
        /// Sizes of the fixed areas of the two SourceGrid grids. They are readonly instance fields
        /// rather than constants, but nothing shown changes them after construction.
        /// </summary>
        private readonly int StaticHorizGridRows = 3;
        private readonly int StaticHorizGridCols = 4;
        private readonly int StaticVerticalGridRows = 3;         // пункты из спец-типов (НТВ и т.п.)
        private readonly int StaticVerticalGridAdditionCols = 3; // колонки спец-данных (цвет, время эфира) + фиктивная в конце
        private readonly int BottomEmptyRow = 1;

        /// <summary>
        /// Starts empty and is replaced in OnFormLoad by the list from
        /// DataAccessor.GetPaymentTypes(), before the first rebuild.
        /// </summary>
        private List<PaymentType> PaymentTypes = new List<PaymentType>();
        /// <summary>
        /// IsObjectLocked searches this list by the Id of each LockedMediaplan.
        /// </summary>
        private List<LockedMediaplan> readOnlyMediaplansId = new List<LockedMediaplan>();

        private Guid ShortcutId = System.Guid.NewGuid();

        /// <summary>
        /// The constructor sets begin, current and end to the same date.
        /// AdvertisingScheduleForm_DateTimeChanging then moves begin and end on every date change.
        /// DaysCount comes from the MediaPlanDefaultPeriodView setting.
        /// </summary>
        private DateTime AdvertisingDateBegin;
        private DateTime currentDate;
        private DateTime AdvertisingDateEnd;
        private int DaysCount;

        /// <summary>
        /// The constructor writes the backing field directly, so only later assignments go through
        /// the event protocol below.
        /// </summary>
        private DateTime CurrentDate
        {
            get { return currentDate; }
            set
            {
                // If DateTimeChanging has no subscriber, the assignment is silently dropped and
                // currentDate keeps its old value. This is the case after OnFormClosed detaches
                // the handler. When a handler returns false, the date likewise stays unchanged and
                // DateTimeChanged is not raised.
                if (DateTimeChanging != null)
                    if (DateTimeChanging.Invoke(value))
                    {
                        currentDate = value;
                        if (DateTimeChanged != null)
                            DateTimeChanged.Invoke(currentDate);
                    }
            }
        }
        //
        // есть ли незакоммиченные изменения?
        //
        private bool ContainsChanges;
        private bool OnlySelectedMediaplanSpots;

        private Dictionary<int, BindingSet<Phonogram>> MediaplanSpots;

        private MediaPlannerControl CurrentComponent;
        private Network AdvertisingNetwork;
        private AdvertisingGridView advertisingGridView;
        private Schedule AdvertisingSchedule;

        /// <summary>
        /// Shared stop flag for the checker thread. It starts true, CreateDayCheckerThread clears
        /// it before starting the thread, AbortDayChecker sets it, and CloseDayChecker reads it
        /// before each block.
        /// </summary>
        private bool stopDayCheckerThread = true;

        /// <summary>
        /// The constructor registers UpdateCellsForConflicts here under UiEvents.UpdateConflicts.
        /// </summary>
        private UpdateUIEvents uiEvents = new UpdateUIEvents();
        #region context menu
        GridContextMenu mediaplansContextMenu;
        private GridContextMenu spotsContextMenu;
        #endregion

        #region HorizontalGrid clipboard
        private System.Windows.Forms.ToolStripMenuItem CopyHGSpots;
        private System.Windows.Forms.ToolStripMenuItem PasteWithAppend;
        private System.Windows.Forms.ToolStripMenuItem PasteWithRewrite;
        #endregion
        #region VerticalGrid clipboard
        private System.Windows.Forms.ToolStripMenuItem CopyVGSpots;
        private System.Windows.Forms.ToolStripMenuItem PasteVGSpots;
        #endregion
        // менюшки
        private System.Windows.Forms.ToolStripMenuItem SpotProperty;
        private System.Windows.Forms.ToolStripMenuItem OpenMediaplanItem;
        private System.Windows.Forms.ToolStripMenuItem SelectMediaplanItem;
        /// <summary>
        /// Names of columns in AdvertisingMediaplansGrid. OnFormLoad hooks their FilterUsed event,
        /// and OnMediaplanListColumnFilterUsed checks their IsFilter flag. Each name must refer to
        /// an existing DataGridViewTextBoxColumnEx: a missing name gives a null column and the
        /// event hook throws, and a column of another type fails the cast.
        /// </summary>
        private string[] MediaplanColumns = new string[]
        {
            "mediaplanNameColumn2",
            "Balance",
            "User",
            "mediaPlanStatusColumn"
        };

        // название настроечной секции
        private const string SettingsPath = "AdvertisingScheduleForm";
        /// <summary>
        /// Created in OnFormLoad before RebuildFormAndUpdateData, using the component and this
        /// form.
        /// </summary>
        private GridSettings gridSettings;
        private Dictionary<int, MediaPlan> LoadedMediaplans = new Dictionary<int,MediaPlan>();

        private AdvertisingGridContentChecker verticalGridChecker;

        // нить, анализирующая конфликты спотов
        private System.Threading.Thread DayCheckerThread;

        #region VerticalGrid tooltips
        /// <summary>
        /// Created in the constructor. OnFormLoad attaches OnTooltipTimerTick, and OnFormClosed
        /// stops the timer, detaches the handler and disposes it.
        /// </summary>
        private System.Windows.Forms.Timer TooltipTimer;
        private Point ContextMenuPosition = Point.Empty;
        #endregion
        #region multilocking object
        /// <summary>
        /// Created in the constructor. Its OnError handler is attached in OnFormLoad and removed in
        /// OnFormClosed.
        /// </summary>
        private MultiLockEditor MultiLockEditorObject;
        #endregion

        /// <summary>
        /// Key names under SettingsPath. Combined with a backslash they give settings paths such as
        /// "AdvertisingScheduleForm\colorComboBoxConflicts_SelectedTag".
        /// </summary>
        private const string selectedTagName = "colorComboBoxConflicts_SelectedTag";
        private const string colorConflictsName = "ColorConflicts";

        /// <summary>
        /// Holds the saved combo-box tag, or -1 when none was stored. OnFormLoad assigns it to
        /// colorComboBoxConflicts.SelectedTag.
        /// </summary>
        private int selectedTag;

        /// <summary>
        /// colorConflicts is the list that is saved and loaded as settings. currentColorConflicts
        /// feeds the conflict combo box and is the list updated when a colour value is picked.
        /// </summary>
        private List<ColorConflict> colorConflicts = new List<ColorConflict>();
        private List<ColorConflict> currentColorConflicts = new List<ColorConflict>();

        /// <summary>
        /// Built over VerticalGrid, so it needs InitializeComponent to have run first.
        /// </summary>
        private MultiSelection verticalGridMultiSelection;

        // Доступность состояний меню
        private Dictionary<MenuItemsAvailableState, List<Object>> menuItemsAvailable = new Dictionary<MenuItemsAvailableState, List<Object>>();

        private bool RebuildProcessData;
        private ReferenceSet<Phonogram>.ReferenceItem tmpSpotRef;
        private bool justChecking;

        #region form controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer MainContainer;
        private System.Windows.Forms.SplitContainer LeftSplitContainer;
        private System.Windows.Forms.SplitContainer RightSplitContainer;
        private storm.controls.DataGridViewEx SpotsGrid;
        private System.Windows.Forms.ToolStrip SpotsToolStrip;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton removeTrailerToolStripButton;
        private System.Windows.Forms.ToolStripButton createSpotCopyToolStripButton;
        private System.Windows.Forms.ToolStripButton changeTrailerToolStripButton;
        private System.Windows.Forms.ToolStripDropDownButton addTrailerBtn;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem addTrailerMenuItem3;
        private System.Windows.Forms.ToolStripButton playTrailerToolStripButton;
        private System.Windows.Forms.ToolStrip MediaplanToolStrip;
        private System.Windows.Forms.ToolStripLabel mediaplanToolStripLabel;
        private System.Windows.Forms.ToolStripLabel mediaplanFilterLabel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton mediaPlanAirCertificateReportBtn;
        private System.Windows.Forms.ToolStripButton mediaPlanReportToolStripBtn;
        private System.Windows.Forms.ToolStripButton changeMediaplanToolStripButton;
        private System.Windows.Forms.ToolStripButton clearFiltersBtn;
        private storm.controls.DataGridViewEx AdvertisingMediaplansGrid;
        private storm.controls.planningGrid.PlanningGrid planningGrid1;
        private System.Windows.Forms.BindingSource MediaPlansBindingSource;
        private System.Windows.Forms.BindingSource SpotsGridBindingSource;
        private System.Windows.Forms.ToolStrip GridsToolStrip;
        private System.Windows.Forms.ToolStripButton advertisingBlocksBtn;
        private System.Windows.Forms.ToolStripButton newsBlocksBtn;
        private System.Windows.Forms.ToolStripButton showBlocksBtn;
        private System.Windows.Forms.ToolStripButton musicBlocksBtn;
        private System.Windows.Forms.ToolStripButton untypedBlocksBtn;
        private System.Windows.Forms.ToolStripButton onlyFilledRowsBtn;
        private System.Windows.Forms.ToolStripButton showConflictButton;
        private System.Windows.Forms.TextBox NetworkNameTextbox;
        private System.Windows.Forms.TextBox ScheduleNameTextbox;
        private System.Windows.Forms.Button ChangeScheduleBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button SettingsButton;
        private System.Windows.Forms.Button prevDateBtn;
        private System.Windows.Forms.Button nextDateBtn;
        private System.Windows.Forms.Button SaveAndExitBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button ApplyBtn;
        private SourceGrid.Grid HorizontalGrid;
        private SourceGrid.Grid VerticalGrid;
        private System.Windows.Forms.ContextMenuStrip HorizontalGridContextMenu;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BlockOccupationBtn;
        private System.Windows.Forms.ToolStripButton BlockFreeSecondsOccupationBtn;
        private System.Windows.Forms.ToolStripButton BlockFillSecondsOccupationBtn;
        private System.Windows.Forms.Label CurrentDateLabel;
        private System.Windows.Forms.ContextMenuStrip HorizontalGridSmallContextMenu;
        private System.Windows.Forms.ContextMenuStrip VerticalGridContextMenu;
        private System.Windows.Forms.ToolStripButton armourMpBtnFilter;
        private System.Windows.Forms.ToolStripButton approveMpBtnFilter;
        private System.Windows.Forms.ToolStripButton airMpBtnFilter;
        private System.Windows.Forms.ToolStripButton blockedMpBtnFilter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton addSpotToVerticalGrid;
        private System.Windows.Forms.ToolStripButton removeSpotFromVerticalGrid;
        private System.Windows.Forms.ToolStripButton playSpotInVerticalGrid;
        private System.Windows.Forms.ToolStripButton openSpotPropertiesOnVerticalGrid;
        private System.Windows.Forms.ToolStripButton openMediaplanForSpotOnVerticalGrid;
        private System.Windows.Forms.ContextMenuStrip MainFormMenu;
        private System.Windows.Forms.ToolStripMenuItem SettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ConflictsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CloseDayToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ControlPanelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem StatusFiltersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BlockFiltersToolStripMenuItem;
        private System.Windows.Forms.ListView ConflictsList;
        private System.Windows.Forms.ToolStripButton filterSpotsButton;
        private System.Windows.Forms.ToolStripButton changeFederalSpot;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton mediaPlanExtractScheduleBtn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanIdColumn;
        private storm.controls.DataGridViewTextBoxColumnEx mediaplanNameColumn2;
        private storm.controls.DataGridViewTextBoxColumnEx mediaPlanStatusColumn;
        private storm.controls.DataGridViewColoredColumn PaymentWay;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotExists;
        private storm.controls.DataGridViewTextBoxColumnEx Covenantee;
        private storm.controls.DataGridViewTextBoxColumnEx Balance;
        private storm.controls.DataGridViewTextBoxColumnEx User;
        private storm.controls.DataGridViewTextBoxColumnEx description;
        private storm.controls.DataGridViewImagedColumn MediaplanType;
        private System.Windows.Forms.DataGridViewTextBoxColumn Schedules;
        private System.Windows.Forms.DataGridViewTextBoxColumn Editor;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaplanTypeId;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaplanStatusId;
        private System.Windows.Forms.DataGridViewTextBoxColumn paymentWayId;
        private System.Windows.Forms.DataGridViewTextBoxColumn PaymentColor;
        private System.Windows.Forms.Timer updateUITimer;
        private storm.controls.ColorComboBoxEx colorComboBoxConflicts;
        private storm.controls.DataGridViewTextBoxColumnEx trailerNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn trailersDbId;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlanIdentifier;
        private storm.controls.DataGridViewTextBoxColumnEx trailerTextColumn;
        private storm.controls.DataGridViewTextBoxColumnEx trailerLengthColumn;
        private storm.controls.DataGridViewTextBoxColumnEx trailerTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceWay;
        private System.Windows.Forms.DataGridViewComboBoxColumn SpotLinkType;
        private System.Windows.Forms.DataGridViewTextBoxColumn userAttrActivity;
        private System.Windows.Forms.DataGridViewTextBoxColumn userAttrVoice;
        private System.Windows.Forms.DataGridViewTextBoxColumn spotsCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanColum;
        private System.Windows.Forms.DataGridViewTextBoxColumn externalPhsColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn mediaPlanNameColumn;
        #endregion

        /// <summary>
        /// InitializeComponent must run first, because later steps use VerticalGrid and the
        /// designer controls. The two date handlers are attached before anything can set
        /// CurrentDate; without them the setter would drop every date change.
        /// </summary>
        public AdvertisingScheduleForm(MediaPlannerControl component, Network net, Schedule sched, DateTime dateTime)
        {
            InitializeComponent();

            this.DateTimeChanged += new ChangeDateTime(AdvertisingScheduleForm_DateTimeChanged);
            this.DateTimeChanging += new ChangeDateTime(AdvertisingScheduleForm_DateTimeChanging);

            CurrentComponent = component;
            AdvertisingNetwork = net;
            AdvertisingSchedule = sched;
            // Assigns the field directly, so no DateTimeChanging runs. That avoids a save prompt
            // and a rebuild before the form has loaded. Begin and end start equal to this date.
            this.currentDate = this.AdvertisingDateBegin = this.AdvertisingDateEnd = dateTime;
            this.DaysCount = CurrentComponent.Settings.MediaPlanDefaultPeriodView;
            // Starts the form in the no-pending-changes state.
            IndicateChanges(false);
            OnlySelectedMediaplanSpots = true;
            this.MediaplanSpots = new Dictionary<int, BindingSet<Phonogram>>();

            // The checker receives this form and reports finished conflict checks through
            // OnCheckSpotsConflictDone.
            verticalGridChecker = new AdvertisingGridContentChecker(this);
            verticalGridChecker.OnCheckConflictDone += new CheckConflictDone(OnCheckSpotsConflictDone);

            TooltipTimer = new System.Windows.Forms.Timer();
            MultiLockEditorObject = new MultiLockEditor(CurrentComponent);
            verticalGridMultiSelection = new MultiSelection(VerticalGrid);

            // Registers UpdateCellsForConflicts for the UpdateConflicts UI event.
            uiEvents.RegisterFunction(UiEvents.UpdateConflicts, this.UpdateCellsForConflicts);
        }

        /// <summary>
        /// Order matters here. Saved colour conflicts and selectedTag are read before the combo box
        /// is set. gridSettings and PaymentTypes exist before the first RebuildFormAndUpdateData,
        /// and the grid context menus are filled after it.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            MultiLockEditorObject.OnError += new EventHandler(MultiLockEditorObjectError);

            LoadLayout();
            LoadColorConflicts();

            SetImageCollectionForListView();
            PaymentColor.DataPropertyName = "PaymentColor";
            MediaplanType.ImageIdDataSource = "mediaplanTypeId";
            MediaplanType.ImagePairs = new List<ImageViewPair> {
                new ImageViewPair(1, Resources.A)
            };

            gridSettings = new GridSettings(CurrentComponent, this);
            PaymentTypes = CurrentComponent.DataAccessor.GetPaymentTypes();
            // Builds the grids for the initial date without the DateTimeChanging path, so no save
            // prompt or date-window shift happens.
            RebuildFormAndUpdateData(CurrentDate);

            FillHorizontaGridContextMenu();
            FillVerticalGridContextMenu();

            // Hooks the filter event of each listed column so that clearFiltersBtn follows the
            // filter state.
            foreach (string columnName in MediaplanColumns)
            {
                var col = (DataGridViewTextBoxColumnEx)AdvertisingMediaplansGrid.Columns[columnName];
                col.FilterUsed += OnMediaplanListColumnFilterUsed;
            }

            RegisterShortcutEvents(CurrentComponent);

            // Raised by hand because the constructor bypassed the setter. This sets the date label
            // and may start the conflict checker for the initial date.
            if (DateTimeChanged != null)
                DateTimeChanged.Invoke(CurrentDate);

            VerticalGrid.ToolTip.ToolTipTitle = Resources.Str_SpotTooltipTitle;
            VerticalGrid.ToolTip.ToolTipIcon = ToolTipIcon.Info;
            VerticalGrid.ToolTip.IsBalloon = false;

            TooltipTimer.Tick += new EventHandler(OnTooltipTimerTick);

            ConflictsList.View = System.Windows.Forms.View.Details;

            //MediaplanIdColumn
            mediaPlanIdColumn.Name = "~mediaPlanIdColumn";
            mediaPlanIdColumn.Visible = false;

            FillAvailableMenuItemsState();

            UpdateSpotTypesDropDown();

            colorComboBoxConflicts.OnValueChanged += new EventHandler(colorComboBoxConflicts_OnValueChanged);
            // Restores the saved selection. The value is -1 when no tag was stored.
            colorComboBoxConflicts.SelectedTag = selectedTag;

            // Produces a line such as "@ Open advertising schedule @ Network=5(North),
            // Schedule=7(Main), Date=<short date>". The text is written to the log under
            // Actions.OpenAdvertising.
            var actionStrBldr = new System.Text.StringBuilder();

            actionStrBldr.Append("@ Open advertising schedule ");
            actionStrBldr.AppendFormat("@ Network={0}({1}), ", AdvertisingNetwork.Id, AdvertisingNetwork.Name);
            actionStrBldr.AppendFormat("Schedule={0}({1}), ", AdvertisingSchedule.Id, AdvertisingSchedule.Name);
            actionStrBldr.AppendFormat("Date={0}", currentDate.ToShortDateString());

            CurrentComponent.WriteLog(actionStrBldr.ToString(), Actions.OpenAdvertising);
        }

        /// <summary>
        /// Does nothing when no item is selected. Otherwise the tag is unboxed as int, which
        /// matches the attribute value Id stored with each item in UpdateColorComboBoxConflicts.
        /// </summary>
        private void colorComboBoxConflicts_OnValueChanged(object sender, EventArgs e)
        {
            if (colorComboBoxConflicts.SelectedTag == null) return;

            UpdateColorConflicts((int)colorComboBoxConflicts.SelectedTag);
        }

        /// <summary>
        /// Sets SelectedAttributeValue only on conflicts whose AttributeValues contain the id and
        /// leaves the others unchanged, then redraws the vertical grid rows. For example, with
        /// conflicts {3,5} and {7}, choosing 5 changes only the first one.
        /// </summary>
        private void UpdateColorConflicts(int valueId)
        {
            foreach (var conflict in currentColorConflicts)
            {
                if (!conflict.AttributeValues.Contains(valueId)) continue;

                conflict.SelectedAttributeValue = valueId;
            }

            RedrawVerticalGridRows(false);
        }

        /// <summary>
        /// Writes two values under SettingsPath: the selected tag as an int, and colorConflicts
        /// serialized as a data-contract string. Nothing is written, not even the conflict list,
        /// when the combo box has no selection or there is no settings node.
        /// </summary>
        private void SaveColorConflicts()
        {
            if (colorComboBoxConflicts.SelectedIndex == -1)
                return;  // выбранного значения нет

            var settingsNode = CurrentComponent.SettingsNode;

            if (settingsNode == null) return;

            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, selectedTagName), (int)colorComboBoxConflicts.SelectedTag);

            var data = NetHelpers.Serialization.SerializationHelper.SerializeDataContractToString(this.colorConflicts);

            settingsNode.SetValue(string.Format("{0}\\{1}", SettingsPath, colorConflictsName), data);
        }

        /// <summary>
        /// Reverses SaveColorConflicts. A missing tag becomes -1. The conflict list is replaced
        /// only when the stored value is a string that deserializes to a List&lt;ColorConflict&gt;;
        /// otherwise the initial empty list stays.
        /// </summary>
        private void LoadColorConflicts()
        {
            var settingsNode = CurrentComponent.SettingsNode;
            
            if (settingsNode == null) return;

            var value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, selectedTagName));

            selectedTag = value != null ? Convert.ToInt32(value) : -1;

            value = settingsNode.GetValue(string.Format("{0}\\{1}", SettingsPath, colorConflictsName));

            if (value is string)
            {
                var colorConflict = NetHelpers.Serialization.SerializationHelper.DeserializeDataContractFromString(typeof(List<ColorConflict>), (value as string))
                    as List<ColorConflict>;
                if (colorConflict != null)
                    colorConflicts = colorConflict;
            }
        }

        /// <summary>
        /// Rebuilds the combo box from scratch. It gives one entry per distinct attribute value id
        /// across currentColorConflicts, skips ids not found in GetMediaPlanAttributeValues, and
        /// leaves the box empty when that call returns null. The drop-down width is set to 500 in
        /// every case.
        /// </summary>
        private void UpdateColorComboBoxConflicts()
        {
            colorComboBoxConflicts.Clear();
            var attributeValues = GetMediaPlanAttributeValues();

            if (attributeValues != null)
            {
                var conflictAttributeValues = currentColorConflicts.SelectMany(a => a.AttributeValues).Distinct();

                foreach (var conflictValue in conflictAttributeValues)
                {
                    var attributeValue = attributeValues.FirstOrDefault(a => a.Id == conflictValue);

                    if (attributeValue == null) continue;

                    // The caption has the form "<media type description>: <attribute name>: <value
                    // text>".
                    StringBuilder st = new StringBuilder();

                    // The media type caption comes from the LocalizedDescriptionAttribute on the
                    // Solrovan.MediaType field with the same name as the attribute type. The cast
                    // and the .Description access throw if that field or attribute is not found.
                    var dispMediaType = ((LocalizedDescriptionAttribute)Attribute.GetCustomAttribute(typeof(Solrovan.MediaType).GetField(attributeValue.Attribute.AttributeType.ToString()),
                                typeof(LocalizedDescriptionAttribute))).Description;

                    st.Append(dispMediaType);

                    st.Append(": ");

                    st.Append(attributeValue.Attribute.Name);

                    st.Append(": ");

                    st.Append(attributeValue.Text);

                    System.Drawing.Color cc = VerticalGridCell.CreateDrawingColorFromDbColor(attributeValue.Color);

                    // The attribute value Id is stored as the item tag.
                    // colorComboBoxConflicts_OnValueChanged later unboxes it as int and passes it
                    // to UpdateColorConflicts.
                    colorComboBoxConflicts.AddColor(st.ToString(), cc, (object)attributeValue.Id);
                }
            }
            colorComboBoxConflicts.UpdateDropDownWidth(500);
        }

        /// <summary>
        /// Clears the drop-down first so that repeated calls do not duplicate entries. It then adds
        /// one item per SpotShowType of the component and keeps the type in the item Tag for
        /// SpotTypeToolStripItemClick.
        /// </summary>
        private void UpdateSpotTypesDropDown()
        {
            addTrailerBtn.DropDownItems.Clear();

            foreach (var spotShowType in CurrentComponent.SpotShowTypes)
            {
                var firstShowTypeMenu = new ToolStripMenuItem();
                firstShowTypeMenu.Text = spotShowType.Name;
                firstShowTypeMenu.Tag = spotShowType;
                firstShowTypeMenu.Click += new EventHandler(SpotTypeToolStripItemClick);

                addTrailerBtn.DropDownItems.Add(firstShowTypeMenu);
            }
        }

        private void SpotTypeToolStripItemClick(object sender, EventArgs e)
        {
            // The casts rely on this handler being attached only to items built in
            // UpdateSpotTypesDropDown, whose Tag is a SpotShowType.
            var tstripItem = (ToolStripMenuItem)sender;
            var spotShowType = (SpotShowType)tstripItem.Tag;

            AddTrailer(spotShowType);
        }

        /// <summary>
        /// The parameter is the proposed date and hides the field of the same name. CurrentDate
        /// still returns the old date here, because the setter assigns only after this returns
        /// true. Returning false when DoSaveChanges fails keeps the old date.
        /// </summary>
        private bool AdvertisingScheduleForm_DateTimeChanging(DateTime currentDate)
        {
            if (!DoSaveChanges(CommitedOperations.ThirdOperation))
                return false;

            // определяем, куда движется ползунок - вправо или влево
            if (currentDate < CurrentDate) {
                // Going backward moves begin to the new date and end one day earlier. Going
                // forward moves begin one day later and end to the new date. For example, from
                // begin = end = 10th, moving to the 15th gives begin 11th and end 15th. The same
                // date changes neither bound, but the steps below still run.
                this.AdvertisingDateBegin = currentDate;
                this.AdvertisingDateEnd -= TimeSpan.FromDays(1);
            } else if (currentDate > CurrentDate) {
                this.AdvertisingDateBegin += TimeSpan.FromDays(1);
                this.AdvertisingDateEnd = currentDate;
            }
            
            // дату сменили успешно - делаем DateChecker не активным
            AbortDayChecker();
            SetVisibleStateForAllCells(true);
            RebuildFormAndUpdateData(currentDate);
            return true;
        }

        /// <summary>
        /// Runs after the setter has stored the date. It updates the label and, via
        /// UpdateClosedDayButtonTitle, may start a new conflict scan.
        /// </summary>
        private bool AdvertisingScheduleForm_DateTimeChanged(DateTime currentDate)
        {
            CurrentDateLabel.Text = currentDate.ToShortDateString();
            UpdateClosedDayButtonTitle();
            return true;
        }

        /// <summary>
        /// Clears the stop flag before starting, so the new thread does not exit at once. Each call
        /// creates a new thread and replaces the DayCheckerThread field. CloseDayChecker compares
        /// the running thread with that field, so an older thread exits at its next check.
        /// </summary>
        private void CreateDayCheckerThread()
        {
            stopDayCheckerThread = false;
            DayCheckerThread = new System.Threading.Thread(CloseDayChecker);
            DayCheckerThread.Name = "ConflictDayCheckerThread";
            DayCheckerThread.Priority = System.Threading.ThreadPriority.Lowest;
            DayCheckerThread.Start();
        }

        /// <summary>
        /// Aborting first means an older scan either finishes within the join or stops at its next
        /// block check, because it is no longer the current thread.
        /// </summary>
        private void StartDayChecker()
        {
            // сначала отключаем проверку
            AbortDayChecker();
            // теперь включаем новую
            CreateDayCheckerThread();
        }

        /// <summary>
        /// Called before a new checker starts, on every date change and on close. When no thread is
        /// alive, the flag is left as it is; CreateDayCheckerThread resets it anyway.
        /// </summary>
        private void AbortDayChecker()
        {
            // The stop is requested whenever the thread is still alive, whatever its current state.
            if ((DayCheckerThread != null) && DayCheckerThread.IsAlive)
            {
                // останавливаемся
                stopDayCheckerThread = true;
                // Waits at most one second for the thread to reach its next block check. If it has
                // not finished by then, the method returns anyway; the thread exits at its next
                // block check because it is no longer the current checker thread.
                DayCheckerThread.Join(1000);
            }
        }

        /// <summary>
        /// Looks only at the block at column 0, row 0. If that block is missing or its day is
        /// already closed, nothing happens. Otherwise a background conflict scan starts. No button
        /// or title is changed in this method.
        /// </summary>
        private void UpdateClosedDayButtonTitle()
        {
            GridBlock currentBlock = advertisingGridView.GetBlock(0, 0);
            if (currentBlock != null)
            {
                bool isDayClosed = advertisingGridView.IsDayClosed(currentBlock);
                if (isDayClosed)
                {
                    return;
                }
                else
                {
                    // запускаем поток на проверку
                    StartDayChecker();
                }
            }
            return;
        }

        /// <summary>
        /// Runs on the checker thread. It scans column 0 row by row, skips missing blocks, and runs
        /// CheckConflicts(this, true) on each remaining block. It stops at the first block where a
        /// conflict exists, so with conflicts in row 3 of 10, rows 4 to 9 are never checked. It
        /// also stops when asked to or when replaced.
        /// </summary>
        private void CloseDayChecker()
        {
            for (int blockIdx = 0; blockIdx < advertisingGridView.RowsCount; blockIdx++)
            {
                if (stopDayCheckerThread || System.Threading.Thread.CurrentThread != DayCheckerThread)
                    break;
                GridBlock currentBlock = advertisingGridView.GetBlock(0, blockIdx);
                if (currentBlock == null)
                    continue;
                GridBlockConflicts checker = new GridBlockConflicts(currentBlock);
                checker.CheckConflicts(this, true);
                if (checker.ConflictExists())
                    break;  // нет необходимости проверять остальные рекламные блоки!!!
            }
        }

        /// <summary>
        /// Paints the given button OrangeRed.
        /// </summary>
        private void SetButtonBgrConflictColor(Button btn)
        {
            btn.BackColor = Color.OrangeRed;
        }

        /// <summary>
        /// Everything runs inside one try block. If a step throws, the later steps are skipped (for
        /// example, settings and layout are not saved), and only the exception message is sent as
        /// an error event. Removing a new EventHandler for the same method on this instance
        /// detaches the handler attached earlier, because delegates compare by target and method.
        /// </summary>
        private void OnFormClosed(object sender, FormClosedEventArgs e)
        {
            try 
            {
                // Unlocking comes first, so it happens even if a later cleanup step throws.
                UnlockMediaplans();
                MultiLockEditorObject.OnError -= new EventHandler(MultiLockEditorObjectError);

                TooltipTimer.Stop();
                TooltipTimer.Tick -= new EventHandler(OnTooltipTimerTick);
                TooltipTimer.Dispose();

                // Stops the conflict scan before the grids and events it relies on are torn down.
                AbortDayChecker();

                UnRegisterVerticalGridEvents();
                UnRegisterHorizontalGridEvents();
                UnRegisterShortcutEvents(CurrentComponent);
                
                // Only ToolStripMenuItem entries get CallEvent removed. Separators and other item
                // types are skipped by the type check.
                for (int tool_idx = 0; tool_idx < HorizontalGridContextMenu.Items.Count; tool_idx++)
                    if (HorizontalGridContextMenu.Items[tool_idx] is ToolStripMenuItem)
                    {
                        ToolStripMenuItem tool = (ToolStripMenuItem)HorizontalGridContextMenu.Items[tool_idx];
                        tool.Click -= new EventHandler(CallEvent);
                    }

                CopyHGSpots.Click -= new EventHandler(CopySpots_Click);
                PasteWithAppend.Click -= new EventHandler(PasteWithAppend_Click);
                PasteWithRewrite.Click -= new EventHandler(PasteWithRewrite_Click);

                CopyVGSpots.Click -= new EventHandler(CopyVGSpots_Click);
                PasteVGSpots.Click -= new EventHandler(PasteVGSpots_Click);

                SpotProperty.Click -= new EventHandler(SpotProperty_Click);
                OpenMediaplanItem.Click -= new EventHandler(OpenMediaplanItem_Click);
                SelectMediaplanItem.Click -= new EventHandler(SelectMediaplan_Click);

                // After these lines, any assignment to CurrentDate is ignored, because the setter
                // requires a DateTimeChanging subscriber.
                this.DateTimeChanged -= new ChangeDateTime(AdvertisingScheduleForm_DateTimeChanged);
                this.DateTimeChanging -= new ChangeDateTime(AdvertisingScheduleForm_DateTimeChanging);

                SaveColorConflicts();
                SaveLayout();
                var actionStrBldr = new System.Text.StringBuilder();

                actionStrBldr.Append("@ Close advertising schedule ");
                actionStrBldr.AppendFormat("@ Network={0}({1}), ", AdvertisingNetwork.Id, AdvertisingNetwork.Name);
                actionStrBldr.AppendFormat("Schedule={0}({1}), ", AdvertisingSchedule.Id, AdvertisingSchedule.Name);
                actionStrBldr.AppendFormat("Date={0}", currentDate.ToShortDateString());
                
                CurrentComponent.WriteLog(actionStrBldr.ToString(), Actions.CloseAdvertising);
            }
            catch (Exception exception)
            {
                CurrentComponent.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, exception.Message);
            }
        }

        /// <summary>
        /// Hides the clear-filters button first, then shows it and returns at the first listed
        /// column that still has an active filter. With no filtered column, the button stays
        /// hidden.
        /// </summary>
        private void OnMediaplanListColumnFilterUsed(object sender, EventArgs e)
        {
            clearFiltersBtn.Visible = false;
            foreach (string columnName in MediaplanColumns)
            {
                var col = (DataGridViewTextBoxColumnEx)AdvertisingMediaplansGrid.Columns[columnName];
                if (col.IsFilter)
                {
                    clearFiltersBtn.Visible = true;
                    return;
                }
            }
        }

        // ПРОВЕРЯЕМ КАКИЕ ЗАМКИ ПРОСТАВЛЕНЫ
        public bool IsObjectLocked(int mediaplanId)
        {
            // Returns true when any entry in readOnlyMediaplansId has this Id. An empty list gives
            // false.
            return readOnlyMediaplansId.Exists((lockObj) => { return lockObj.Id == mediaplanId; });
        }
    }
}
