/*
 * Provides an hour-by-day grid for editing the base costs of one spot show type inside a tariff
 * scale, plus the tariff type, broadcast, default spot duration and step tariffing items. The
 * constructor fills an in-memory BaseCostsTable from the given costs. The grid runs in virtual
 * mode, so every read and edit goes through CellValueNeeded and CellValuePushed against that
 * table. Adding or removing a day changes the table first, and its ColumnAdded/ColumnRemoved
 * events then add or remove the matching grid column. Nothing reaches the data accessor until the
 * host calls Save for a new scale, Update for an existing one, or Remove.
 */
using D23API.Broadcasts.Models;
using MediaPlanner.ObjectModel;
using MediaPlanner.Collections;
using MediaPlanner.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Day = MediaPlanner.ObjectModel.Day;

namespace MediaPlanner.Forms
{
    public partial class TarificationControl : UserControl, ITariffication
    {
        /// <summary>
        /// Host component, used only to look up the template's default spot duration.
        /// </summary>
        private MediaPlannerControl mediaPlannerControl;

        /// <summary>
        /// Only base costs of this show type are loaded, and new cells are stamped with it.
        /// </summary>
        private SpotShowType spotShowType;
        private TariffScaleType tariffScaleType;
        /// <summary>
        /// Holds the costs by hour (rows 0 to 23) and Day (columns). The grid shows what is stored
        /// here, and a null entry is shown as 0.
        /// </summary>
        private BaseCostsTable baseCostsTable = new BaseCostsTable();
        /// <summary>
        /// Broadcast taken from the loaded costs or the combo box. It is copied onto each edited
        /// cell and onto every cost written by Save and Update.
        /// </summary>
        private IBroadcast spotBroadcast;

        private ContextMenuStrip daySelectionContextMenuStrip;
        /// <summary>
        /// selectedDay and currentAction are set before PerformDayAction runs. ShowPopup sets the
        /// action and a menu click sets the day.
        /// </summary>
        private Day selectedDay;
        private DayAction currentAction;
        private ITariffScale tariffScaleIntreface;

        /// <summary>
        /// Only the costs passed to the constructor, so Remove deletes these and none added later.
        /// </summary>
        private List<BaseCost> _baseCosts = new List<BaseCost>();
        /// <summary>
        /// Costs that were already persisted and were cleared or removed since loading. Update
        /// deletes them before it writes the table.
        /// </summary>
        private List<BaseCost> deletedBaseCosts = new List<BaseCost>();

        /// <summary>
        /// Empty until the step dialog returns OK. While empty, the stored step list is read
        /// instead.
        /// </summary>
        private List<StepTariffingItem> StepTariffingList = new List<StepTariffingItem>();

        private enum DayAction { Add, Remove }

        /// <summary>
        /// Default spot duration in whole seconds, typed into the text box.
        /// </summary>
        private int UserDefinedSpotDuration
        {
            get
            {
                try
                {
                    int duration = System.Convert.ToInt32(defaultSpotDurationEdit.Text.Trim());
                    // Zero takes the fallback too, because a per-second cost is divided by it.
                    if (duration == 0) throw new FormatException();
                    return duration;
                }
                catch {
                    // A non-numeric, empty or zero entry never surfaces as an error. The template
                    // default is given in milliseconds and divided by 1000 to get whole seconds,
                    // so 30000 becomes 30.
                    return MediaPlannerControlHelper.GetDefaultSpotDuration(mediaPlannerControl, spotShowType.Template)/1000;
                }
            }

            set
            {
                defaultSpotDurationEdit.Text = value.ToString();
            }
        }

        /// <summary>
        /// Order matters here. The 24 hour rows exist before any cost is placed, and the loaded
        /// columns are in the table before FillControls builds the grid from it and hooks the table
        /// events.
        /// </summary>
        public TarificationControl(MediaPlannerControl component, ITariffScale tariffScale, SpotShowType spotType, List<BaseCost> baseCosts)
        {
            InitializeComponent();

            mediaPlannerControl = component;
            tariffScaleIntreface = tariffScale;
            spotShowType = spotType;

            InitBaseCostsTable();

            // Starting duration when no per-second cost is found, for example 30000 ms from the
            // template gives 30.
            var durationSec = MediaPlannerControlHelper.GetDefaultSpotDuration(mediaPlannerControl, spotShowType.Template) / 1000;

            foreach(BaseCost baseCost in baseCosts)
                if (baseCost.ShowType == spotShowType)
                {
                    // Per-second costs are stored per second but edited per spot. For example,
                    // 1.50 with a SpotDuration of 20 shows as 30.00, and Update divides it back.
                    if (baseCost.TariffType == TariffScaleType.PerSecond)
                    {
                        // A zero SpotDuration is taken as 30 seconds rather than the template
                        // default, so 2.00 per second shows as 60.00.
                        if (baseCost.SpotDuration == 0)
                        {
                            durationSec = 30;
                            baseCost.Cost = System.Math.Round(baseCost.Cost * durationSec, 2);
                        }
                        else
                        {
                            baseCost.Cost = System.Math.Round(baseCost.Cost * baseCost.SpotDuration, 2);
                            durationSec = baseCost.SpotDuration;
                        }
                    }

                    // Each matching cost overwrites these, so the last one loaded decides the
                    // tariff type and broadcast.
                    tariffScaleType = baseCost.TariffType;
                    spotBroadcast = baseCost.Broadcast;
                    
                    baseCostsTable.AddColumn(baseCost.Day);
                    baseCostsTable[baseCost.Hour, baseCost.Day] = baseCost;
                    _baseCosts.Add(baseCost);
                }

            // Still null only when no cost of this show type was passed in.
            if (tariffScaleType == null)
            {
                tariffScaleType = TariffScaleType.PerSecond;
            }
            
            // The text box shows the duration of the last per-second cost, 30 if that cost had
            // none, and otherwise the template default.
            UserDefinedSpotDuration = durationSec;
            
            FillControls();

            // In virtual mode the grid holds no values of its own, so Refresh makes it pull them
            // through CellValueNeeded.
            baseCostsGrid.Refresh();
        }

        private void InitBaseCostsTable()
        {
            // Row index equals hour, and the cell handlers rely on this mapping.
            for (int i = 0; i < 24; ++i)
            {
                baseCostsTable.AddRow(i);
            }

            baseCostsGrid.RowCount = 24;
        }

        private void FillControls()
        {
            TariffTypesList.Items.Clear();
            TariffTypesList.Items.Add(Resources.Str_TafirrTypeBySeconds);
            TariffTypesList.Items.Add(Resources.Str_TafirrTypeBySpot);
            TariffTypesList.Items.Add(Resources.Str_TafirrTypeBySteps);

            // GetSelectedTariffScaleType maps an index back with FromValue, so these three items
            // must stay in the order of the TariffScaleType values. Setting SelectedIndex also
            // raises OnTariffTypeIndexChanged, which sets the initial visibility of the panel and
            // the enabled state of the step button.
            TariffTypesList.SelectedIndex = tariffScaleIntreface.TariffScale.IsNew()? 0 : tariffScaleType.Value;

            TariffTypesList.Enabled = true;

            BroadcastList.Items.Clear();

            BroadcastList.DisplayMember = "Name";
            BroadcastList.ValueMember = "Id";
            var broadcasts = BroadcastUtils.GetBroadcasts();
            BroadcastList.DataSource = broadcasts;

            if (spotBroadcast !=null)
            {
                // Matches by Id. If no broadcast has that Id, FirstOrDefault returns null and
                // nothing is selected.
                BroadcastList.SelectedItem = broadcasts.FirstOrDefault<BroadcastFilter>(x => x.Id == spotBroadcast.Id);
            }
            else
            {
                BroadcastList.SelectedItem = null;
            }

            // Subscribed only after DataSource and the initial selection are set, so filling the
            // list cannot overwrite spotBroadcast.
            BroadcastList.SelectedIndexChanged += OnBroadcastChanged;


            daySelectionContextMenuStrip = new ContextMenuStrip();
            foreach (Day day in Day.PredefinedDays)
            {
                ToolStripItem menuItem = new ToolStripMenuItem(day.ToString());
                menuItem.Tag = day;
                Day catchDayToClosure = day;
                // The loop variable is copied first, so each item's closure keeps its own day.
                menuItem.Click += (a,b) => { selectedDay = catchDayToClosure; PerformDayAction(); };

                daySelectionContextMenuStrip.Items.Add(menuItem);
            }

            // This item has no text yet. ShowPopup gives it one depending on whether days are
            // being added or removed.
            var otherMenuItem = new ToolStripMenuItem();
            otherMenuItem.Tag = Day.FromDate(DateTime.MinValue);

            daySelectionContextMenuStrip.Items.Add(otherMenuItem);

            SetCurrentShowType();
        }


        /// <summary>
        /// If the table has no columns, one AnyDay column is added. The table events are already
        /// hooked at that point, so it appears in the grid through currentTable_ColumnAdded.
        /// </summary>
        private void SetCurrentShowType()
        {
            BuildBaseCostsGrid(baseCostsTable);
            
            if (baseCostsTable.ColumnCount == 0)
            {
                AddDay(Day.AnyDay);
            }
        }

        /// <summary>
        /// Existing columns are added directly, and later ones arrive through the events. Calling
        /// this twice on the same table would hook the handlers twice and duplicate every later
        /// column.
        /// </summary>
        private void BuildBaseCostsGrid(BaseCostsTable table)
        {
            foreach (Day day in table.Columns)
            {
                AddBaseCostColumn(day);
            }

            table.ColumnAdded += new ItemEventHandler<Day>(currentTable_ColumnAdded);
            table.ColumnRemoved += new ItemEventHandler<Day>(currentTable_ColumnRemoved);
            table.ValueRemoved += new ItemEventHandler<BaseCost>(currentTable_ValueRemoved);
        }

        private void currentTable_ColumnAdded(object sender, ItemEventArgs<Day> e)
        {
            AddBaseCostColumn(e.Item);
        }

        private void currentTable_ColumnRemoved(object sender, ItemEventArgs<Day> e)
        {
            RemoveBaseCostColumn(e.Item);
        }

        private void currentTable_ValueRemoved(object sender, ItemEventArgs<BaseCost> e)
        {
            if(e.Item == null) return;

            BaseCost baseCost = e.Item;
            
            // New costs were never stored, so they need no delete.
            if(!baseCost.IsNew())
            {
                deletedBaseCosts.Add(baseCost);
            }
        }

        private void AddBaseCostColumn(Day day)
        {
            // The cell template is decimal, so typed text is parsed to decimal before
            // CellValuePushed sees it.
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            cell.ValueType = typeof(decimal);
            DataGridViewColumn column = new DataGridViewColumn(cell);

            column.Name = day.Value.ToString();
            column.HeaderText = day.ToString();
            // The Day in Tag is how every cell handler finds the table column for a grid column.
            column.Tag = day;

            // At most two decimals are shown, so 30 shows as 30, 1.5 as 1.5 and 1.234 as 1.23.
            column.DefaultCellStyle.Format = "0.##";

            baseCostsGrid.Columns.Add(column);
        }

        private void RemoveBaseCostColumn(Day day)
        {
            DataGridViewColumn toRemove = null;
            foreach (DataGridViewColumn column in baseCostsGrid.Columns)
            {
                // Tag is typed object, so this is a reference comparison. It matches only when the
                // same Day instance that was used to add the column is passed in.
                if (column.Tag == day)
                {
                    toRemove = column;
                    break;
                }
            }

            if (toRemove != null)
            {
                baseCostsGrid.Columns.Remove(toRemove);
            }
        }

        private void PerformDayAction()
        {
            switch (currentAction)
            {
                case DayAction.Add: AddDay(selectedDay);
                    break;
                case DayAction.Remove: RemoveDay(selectedDay);
                    break;
                default:break;
            }
        }

        private void AddDay(Day day)
        {
            if(day != null)  baseCostsTable.AddColumn(day);
        }

        private void RemoveDay(Day day)
        {
            if(day != null)  baseCostsTable.RemoveColumn(day);
        }

        /// <summary>
        /// Runs before each popup, so selectDayMenuItem_Click is never attached twice and old
        /// remove submenus do not pile up.
        /// </summary>
        private void ClearMenuItems()
        {
            foreach (ToolStripMenuItem menuItem in daySelectionContextMenuStrip.Items)
            {
                Day day = (Day)menuItem.Tag;
                if (day.Value == Day.SpecificDayValue)
                {
                    menuItem.Click -= selectDayMenuItem_Click;
                    menuItem.DropDownItems.Clear();
                }
            }

        }


        /// <summary>
        /// The popup is reused for both actions. For Add it shows the predefined days not yet in
        /// the table, plus an item that opens a date dialog. For Remove it shows the days already
        /// present, plus a submenu of the specific-date columns.
        /// </summary>
        private void ShowPopup(Control control, DayAction context)
        {
            ClearMenuItems();

            // True for Remove, so days already in the table stay visible only when removing.
            bool clickable = context != DayAction.Add;

            foreach (ToolStripMenuItem menuItem in daySelectionContextMenuStrip.Items)
            {
                Day day = (Day)menuItem.Tag;
                if (baseCostsTable.ContainsColumn(day))
                {
                    menuItem.Visible = clickable;
                    continue;
                }

                if (day.Value == Day.SpecificDayValue)
                {
                    if (context == DayAction.Add)
                    {
                        menuItem.Click += selectDayMenuItem_Click;
                        menuItem.Text = Resources.Str_TariffScaleForm_SelectOtherDayMenuItem;
                        menuItem.Visible = true;
                    }
                    else if (context == DayAction.Remove)
                    {
                        menuItem.Text = Resources.Str_TariffScaleForm_RemoveOtherDayMenuItem;
                        bool visibleOtherItems = false;
                        foreach (Day availableDay in baseCostsTable.Columns)
                        {
                            if (availableDay.Value == Day.SpecificDayValue)
                            {
                                visibleOtherItems = true;
                                ToolStripMenuItem otherItem = new ToolStripMenuItem();
                                otherItem.Text = availableDay.ToString();

                                Day catchDayToClosure = availableDay;
                                // Each submenu item calls RemoveDay directly, without going
                                // through currentAction.
                                otherItem.Click += (a,e) => { RemoveDay(catchDayToClosure); };

                                menuItem.DropDownItems.Add(otherItem);
                            }
                        }

                        // Hidden when no specific-date column exists, so an empty submenu never
                        // appears.
                        menuItem.Visible = visibleOtherItems;
                    }
                }
                else
                {
                    menuItem.Visible = !clickable;
                };
            }

            // Set before Show, because the item click handlers read currentAction through
            // PerformDayAction.
            currentAction = context;

            // The button is a direct child of this control, so its Right/Top are in this control's
            // coordinates. The menu opens at the button's top-right corner.
            Point popupPos = new Point(control.Right, control.Top);
            daySelectionContextMenuStrip.Show(this.PointToScreen(popupPos));
        }

        /// <summary>
        /// One value from the dialog goes into every given cell. A missing BaseCost is created
        /// first, and the hour comes from the row index.
        /// </summary>
        private void EnterValueToCells(IEnumerable cells)
        {
            using (BaseCostEnterForm valueForm = new BaseCostEnterForm())
            {
                if (valueForm.ShowDialog() == DialogResult.OK)
                {
                    foreach (DataGridViewCell cell in cells)
                    {
                        decimal newBaseCostValue = valueForm.Value;

                        DataGridViewColumn column = baseCostsGrid.Columns[cell.ColumnIndex];
                        Day day = (Day)column.Tag;

                        int hour = cell.RowIndex;

                        if (baseCostsTable[hour, day] == null)
                        {
                            baseCostsTable[hour, day] = new BaseCost();
                        }
                        
                        baseCostsTable[hour, day].Cost = newBaseCostValue ;
                        baseCostsTable[hour, day].ShowType = spotShowType;
                        baseCostsTable[hour, day].Broadcast = spotBroadcast;
                        // The grid caches nothing, so invalidating makes it read the new value
                        // through CellValueNeeded.
                        baseCostsGrid.InvalidateCell(cell);
                    }
                }
            }
        }

        private void ClearCells(IEnumerable cells)
        {
            foreach (DataGridViewCell cell in cells)
            {
                DataGridViewColumn column = baseCostsGrid.Columns[cell.ColumnIndex];
                Day day = (Day)column.Tag;

                int hour = cell.RowIndex;

                // Cells with no cost are only redrawn. Cleared cells then show 0 from
                // CellValueNeeded.
                if (baseCostsTable[hour, day] != null)
                {
                    BaseCost baseCost = baseCostsTable[hour, day];
                    if (!baseCost.IsNew())
                    {
                        deletedBaseCosts.Add(baseCost);
                    }

                    baseCostsTable[hour, day] = null;
                }

                baseCostsGrid.InvalidateCell(cell);
            }
        }

        private void selectDayMenuItem_Click(object sender, EventArgs e)
        {
            using (DaySelectForm selectForm = new DaySelectForm())
            {
                if (selectForm.ShowDialog() == DialogResult.OK)
                {
                    // The chosen date becomes a specific Day, which goes through the same
                    // Add/Remove switch as the predefined items.
                    selectedDay = Day.FromDate(selectForm.Day);
                    PerformDayAction();
                }
            }
        }

        private void addDayButton_Click(object sender, EventArgs e)
        {
            ShowPopup(addDayButton, DayAction.Add);
        }

        private void removeDayButton_Click(object sender, EventArgs e)
        {
            ShowPopup(removeDayButton, DayAction.Remove);
        }

        private void baseCostsGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
                return;

            DataGridViewRow row = baseCostsGrid.Rows[e.RowIndex];
            // Clears the row error that baseCostsGrid_DataError set once a value is accepted.
            if (row.ErrorText != string.Empty)
            {
                row.ErrorText = string.Empty;
            }
        }

        private void baseCostsGrid_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            DataGridViewCell currentCell = null;
            // The indexer throws for header positions (index -1), and those get no menu.
            try { currentCell = baseCostsGrid[e.ColumnIndex, e.RowIndex]; }
            catch { return; }

            // The bulk menu is offered only when more than one cell is selected and the clicked
            // cell is one of them. Otherwise the default behaviour applies.
            if (!baseCostsGrid.ReadOnly && baseCostsGrid.SelectedCells.Count > 1 && baseCostsGrid.SelectedCells.Contains(currentCell))
            {
                foreach (DataGridViewCell cell in baseCostsGrid.SelectedCells)
                {
                    // A selection that includes the read-only hour column gets no menu.
                    if (cell.ColumnIndex == baseCostTimeColumn.Index) return;
                }

                gridSelectionMenuStrip.Items.Clear();
                ToolStripMenuItem enterValueItem = new ToolStripMenuItem();
                enterValueItem.Text = Resources.Str_EnterValue;
                // The menus are rebuilt on every request. Both lambdas read SelectedCells when
                // clicked, not when built.
                enterValueItem.Click += (a, d) => { EnterValueToCells(baseCostsGrid.SelectedCells); };

                ToolStripMenuItem clearValueItem = new ToolStripMenuItem();
                clearValueItem.Text = Resources.Str_Clear;
                clearValueItem.Click += (a, d) => { ClearCells(baseCostsGrid.SelectedCells); };

                gridSelectionMenuStrip.Items.Add(enterValueItem);
                gridSelectionMenuStrip.Items.Add(clearValueItem);

                e.ContextMenuStrip = gridSelectionMenuStrip;
            }
        }

        private void baseCostsGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The exception is suppressed so a bad entry marks the row instead of raising an
            // error.
            e.Cancel = true;
            e.ThrowException = false;

            // An already marked row is not marked again when there is no exception.
            if(baseCostsGrid.Rows[e.RowIndex].ErrorText != string.Empty && e.Exception == null) return;

            baseCostsGrid.Rows[e.RowIndex].ErrorText = Resources.Str_InvalidInputValue;
        }

        private void baseCostsGrid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            DataGridViewColumn column = baseCostsGrid.Columns[e.ColumnIndex];
            if (column.Name == baseCostTimeColumn.Name)
            {
                // The hour column shows the row index, so row 7 shows 7.
                e.Value = e.RowIndex;
                return;
            }

            Day day = (Day)column.Tag;
            int hour = e.RowIndex;
            e.Value = (baseCostsTable[hour, day] != null)? baseCostsTable[hour, day].Cost : 0;
        }

        private void baseCostsGrid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            DataGridViewColumn column = baseCostsGrid.Columns[e.ColumnIndex];

            decimal newValue = new decimal();
            // If the value is not a boxed decimal, the cast throws and 0 is stored.
            try { newValue = (decimal) e.Value; }
            catch { }
            
            Day day = (Day)column.Tag;
            int hour = e.RowIndex;

            // Even a pushed 0 creates a BaseCost. After this the cell counts as set and keeps the
            // current show type and broadcast.
            if (baseCostsTable[hour, day] == null)
            {
                baseCostsTable[hour, day] = new BaseCost();
            }
            baseCostsTable[hour, day].Cost = newValue;
            baseCostsTable[hour, day].ShowType = spotShowType;
            baseCostsTable[hour, day].Broadcast = spotBroadcast;
        }

        private void baseCostsGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == -1 || e.RowIndex == -1)
                return;

            DataGridViewCell cell = baseCostsGrid[e.ColumnIndex, e.RowIndex];
            string errorMessage = string.Empty;

            if (cell.OwningColumn.Name != baseCostTimeColumn.Name)
            {
                string newBaseCost = e.FormattedValue as string; 
                decimal d;
                // Parses with the current culture. Cancel keeps the editor open until the text is
                // a valid decimal.
                e.Cancel = !decimal.TryParse(newBaseCost, out d);
                eP.SetError(baseCostsGrid, e.Cancel?Resources.Str_InvalidInputValue:"");
            }
        }

        /// <summary>
        /// With no selection, the type falls back to PerSecond.
        /// </summary>
        private TariffScaleType GetSelectedTariffScaleType()
        {
            return (TariffTypesList.SelectedIndex == -1)
                ? TariffScaleType.PerSecond
                : TariffScaleType.FromValue(TariffTypesList.SelectedIndex);
        }
        private void OnTariffTypeIndexChanged(object sender, EventArgs e)
        {
            var scale = GetSelectedTariffScaleType();
            // The step dialog button works only for stepped tariffs, and the duration panel is
            // shown only for per-second ones.
            setTariffPropertyButton.Enabled = scale == TariffScaleType.ForStepping;
            tarifPerSecondsPanel.Visible = scale == TariffScaleType.PerSecond;
        }

        /// <summary>
        /// Writes the table back for an existing scale. Each hour of each day column is saved, with
        /// unset cells created as BaseCost(-1), and is then added or updated according to IsNew.
        /// </summary>
        public void Update(TariffScale tariffScale)
        {
            // Deletes run first, so costs cleared in the grid are removed before the rest is
            // written.
            foreach(BaseCost baseCost in deletedBaseCosts)
            {
                tariffScaleIntreface.Component.DataAccessor.DeleteBaseCost(baseCost);
            }

            // The duration is read once, so every cell in this save uses the same divisor. If the
            // text is not a whole number or is zero, the getter falls back to the template default
            // in seconds.
            int spotDuration = UserDefinedSpotDuration;
            foreach (Day day in baseCostsTable.Columns)
            {
                foreach (int hour in baseCostsTable.Rows)
                {
                    BaseCost baseCost = baseCostsTable[hour, day];
                    if (baseCost == null)
                    {
                        baseCost = new BaseCost(-1);
                        baseCost.ShowType = spotShowType;                        
                    }

                    baseCost.Day = day;
                    baseCost.Hour = (short)hour;
                    baseCost.TariffScale = tariffScale;
                    baseCost.TariffType = GetSelectedTariffScaleType();
                    baseCost.Broadcast = spotBroadcast;

                    if (baseCost.TariffType == TariffScaleType.PerSecond)
                    {
                        baseCost.SpotDuration = spotDuration;
                        // This turns the per-spot figure in the grid back into a per-second cost,
                        // for example 30.00 over 20 seconds gives 1.50. The getter never gives zero,
                        // because decimal division by zero throws.
                        baseCost.Cost = baseCost.Cost/ spotDuration;
                    }
                    
                    // A cell filled in the grid since loading is still new, so it is added. Loaded
                    // costs are updated.
                    if (baseCost.IsNew())
                    {
                        tariffScaleIntreface.Component.DataAccessor.AddBaseCost(baseCost);
                    }
                    else
                    {
                        tariffScaleIntreface.Component.DataAccessor.UpdateBaseCost(baseCost);
                    }
                }
            }

            UpdateStepTariffingItems(tariffScale.Id, false);
        }

        /// <summary>
        /// Writes the table for a newly created scale. Every cost goes through AddBaseCost, no
        /// deletes are run, and deletedBaseCosts is ignored.
        /// </summary>
        public void Save(TariffScale tariffScale)
        {
            int spotDuration = UserDefinedSpotDuration;

            foreach (Day day in baseCostsTable.Columns)
            {
                foreach (int hour in baseCostsTable.Rows)
                {
                    BaseCost baseCost = baseCostsTable[hour, day];
                    if (baseCost == null)
                    {
                        baseCost = new BaseCost(-1);
                        baseCost.ShowType = spotShowType;
                    }

                    baseCost.Day = day;
                    baseCost.Hour = (short)hour;
                    baseCost.TariffScale = tariffScale;
                    baseCost.TariffType = GetSelectedTariffScaleType();

                    baseCost.Broadcast = spotBroadcast;

                    if (baseCost.TariffType == TariffScaleType.PerSecond)
                    {
                        baseCost.SpotDuration = spotDuration;
                        // Same per-spot to per-second conversion as in Update. For example, 45.00
                        // over 30 seconds gives 1.50.
                        baseCost.Cost = baseCost.Cost / spotDuration;
                    }

                    tariffScaleIntreface.Component.DataAccessor.AddBaseCost(baseCost);

                }
            }

            UpdateStepTariffingItems(tariffScale.Id, true);
        }

        /// <summary>
        /// Deletes the costs loaded at construction, not the ones added in the grid since.
        /// </summary>
        public void Remove()
        {
            foreach (BaseCost baseCost in _baseCosts)
            {
                tariffScaleIntreface.Component.DataAccessor.DeleteBaseCost(baseCost);
            }
        }

        private void setTariffPropertyButton_Click(object sender, EventArgs e)
        {
            // The dialog edits the local list once it has been filled. Before that, it edits a
            // copy read from storage for the current scale.
            var stepItems = StepTariffingList.Count == 0
                ? tariffScaleIntreface.Component.DataAccessor.GetStepTariffingList(tariffScaleIntreface.TariffScale.Id)
                : StepTariffingList;
            var form = new StepTariffScaleForm(tariffScaleIntreface.TariffScale.Id, stepItems);
            if (DialogResult.OK != form.ShowDialog()) return;
            // Cancelling leaves StepTariffingList unchanged.
            StepTariffingList = form.GetStepTariffingItems();
        }

        /// <summary>
        /// For an existing scale, the stored step items are deleted and then written back, either
        /// from the local list or from what was read before the delete. For a new scale nothing is
        /// deleted.
        /// </summary>
        private void UpdateStepTariffingItems(int tariffScaleId, bool isNewScale)
        {
            var stepItems = StepTariffingList.Count == 0
                ? tariffScaleIntreface.Component.DataAccessor.GetStepTariffingList(tariffScaleId)
                : StepTariffingList;
            if(!isNewScale) tariffScaleIntreface.Component.DataAccessor.DeleteStepTariffingScale(tariffScaleId);
            foreach (var stepTariffingItem in stepItems) 
            {
                // Every item is stamped with the target scale's Id, which matters when Save writes
                // under a new Id.
                stepTariffingItem.TariffScaleId = tariffScaleId;
                tariffScaleIntreface.Component.DataAccessor.AddStepTariffingScale(stepTariffingItem);
            }
        }

        private void OnBroadcastChanged(object sender, EventArgs e)
        {
            // Only affects cells edited after this and the next Save or Update. Costs already in
            // the table keep their broadcast until then.
            spotBroadcast = (IBroadcast)BroadcastList.SelectedItem;
        }

        private void OnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if(e.Button != MouseButtons.Right) return;
            // Index 0 is the hour column and -1 is the row header, and neither has a Day.
            if(e.ColumnIndex <= 0) return;

            Day day = (Day) baseCostsGrid.Columns[e.ColumnIndex].Tag;
            // The clicked Day is stored in both item Tags, because the click handlers read it from
            // there.
            WeekDayMenuItem.Tag = day;
            WeekDayMenuItem.Checked = !day.IsHoliday;

            HolidayMenuItem.Tag = day;
            HolidayMenuItem.Checked = day.IsHoliday;
            
            Cursor = new Cursor(Cursor.Current.Handle);
            int x = Cursor.Position.X;
            int y = Cursor.Position.Y;
            Point point = new Point();
            // Cursor.Position is in screen coordinates. It is converted to grid client coordinates
            // because Show is given the grid as its origin.
            point = baseCostsGrid.PointToClient(new Point(x, y));

            dayPropertiesMenuStrip.Show(baseCostsGrid, point);
        }

        private void OnDayPropertiesMenuOpening(object sender, CancelEventArgs e)
        {
           
        }

        /// <summary>
        /// Changes the column's Day object itself. That object is the one Save and Update assign to
        /// each BaseCost, so the flag is written with the costs.
        /// </summary>
        private void WeekDayMenuItem_Click(object sender, EventArgs e)
        {
            Day day = (Day)WeekDayMenuItem.Tag;
            day.IsHoliday = false;
        }

        private void HolidayMenuItem_Click(object sender, EventArgs e)
        {
            Day day = (Day)HolidayMenuItem.Tag;
            day.IsHoliday = true;
        }
    }
}
