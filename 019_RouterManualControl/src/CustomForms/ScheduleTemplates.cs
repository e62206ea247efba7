using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.CommonForms;
using RouterManualControl.Properties;

namespace RouterManualControl.CustomForms
{
    /// <summary>
    /// The matrix's schedule templates: add and edit (TemplateEdit), remove and execute them; below,
    /// the schedule they make for a day, where an action of that day can be disabled or enabled
    /// again, or moved to another time by editing its time (a schedule modifier). Each change is sent to the matrix, and the lists are shown again once
    /// the matrix has it.
    /// </summary>
    public class ScheduleTemplates : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly IAcyncResult acyncResult = new AcyncResult();
        private readonly DataGridView templatesGrid = new DataGridView();
        private readonly DataGridView scheduleGrid = new DataGridView();
        private readonly DateTimePicker dayPicker = new DateTimePicker();
        private bool reloadWhenEdited;

        public ScheduleTemplates(UserControl parent, IMatrixControl matrix)
        {
            matrixCtrl = matrix;

            Text = "Schedule templates";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(680, 480);

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.Add(new ToolStripButton("Add", Resources.add_mp, AddButton_Click) { Name = "AddTemplateButton" });
            toolStrip.Items.Add(new ToolStripButton("Edit", Resources.edit_mp, EditButton_Click) { Name = "EditTemplateButton" });
            toolStrip.Items.Add(new ToolStripButton("Remove", Resources.delete_mp, RemoveButton_Click) { Name = "RemoveTemplateButton" });
            toolStrip.Items.Add(new ToolStripButton("Execute", Resources.check_img, ExecuteButton_Click) { Name = "ExecuteTemplateButton" });
            toolStrip.Items.Add(new ToolStripSeparator());
            toolStrip.Items.Add(new ToolStripControlHost(dayPicker));
            toolStrip.Items.Add(new ToolStripButton(Resources.Disable, null, DisableButton_Click) { Name = "DisableActionButton" });
            toolStrip.Items.Add(new ToolStripButton(Resources.Enable, null, EnableButton_Click) { Name = "EnableActionButton" });

            dayPicker.Name = "DayPicker";
            dayPicker.Format = DateTimePickerFormat.Short;
            dayPicker.Value = DateTime.Today;
            dayPicker.ValueChanged += (s, e) => LoadSchedule();

            SetupGrid(templatesGrid, new Point(0, 28), 190, "Name", "Start date", "Type", "Active");
            SetupGrid(scheduleGrid, new Point(0, 222), 220, "Time", "Template", "Action", "Result");
            templatesGrid.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            templatesGrid.Name = "TemplatesGrid";
            templatesGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) EditButton_Click(s, e); };
            scheduleGrid.Name = "ScheduleGrid";
            scheduleGrid.ReadOnly = false;
            for (int i = 1; i < scheduleGrid.Columns.Count; i++)
                scheduleGrid.Columns[i].ReadOnly = true;
            scheduleGrid.CellEndEdit += ScheduleGrid_CellEndEdit;

            Button close = new Button { Name = "CloseButton", Text = "OK", DialogResult = DialogResult.Cancel, Location = new Point(593, 450), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { toolStrip, templatesGrid, scheduleGrid, close });
            CancelButton = close;

            acyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            matrixCtrl.ScheduleManager.OnReplyItemsLoaded += OnScheduleLoaded;
            matrixCtrl.ScheduleManager.OnReplyError += OnScheduleError;
            matrixCtrl.ScheduleManager.OnReplyTimeout += OnScheduleTimeout;
        }

        private static void SetupGrid(DataGridView grid, Point location, int height, params string[] columns)
        {
            grid.Location = location;
            grid.Size = new Size(680, height);
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            foreach (string column in columns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = column, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
        }

        /// <summary>
        /// The templates are asked of the matrix when the window opens.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.TemplateManager);
            asyncForm.ShowDialog(this);
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            matrixCtrl.ScheduleManager.OnReplyItemsLoaded -= OnScheduleLoaded;
            matrixCtrl.ScheduleManager.OnReplyError -= OnScheduleError;
            matrixCtrl.ScheduleManager.OnReplyTimeout -= OnScheduleTimeout;
            base.OnFormClosed(e);
        }

        /// <summary>
        /// The kind of an action and what it switches: the routing's pins, the preset's or the
        /// macro's name.
        /// </summary>
        internal static string ActionText(IMatrixControl matrix, ITaskAction action)
        {
            string name;
            if (action is CommutationAction)
            {
                CommutationAction commutation = (CommutationAction)action;
                MatrixPin output = matrix.FindPin(commutation.OutputPin.Id, InputType.Output);
                MatrixPin input = matrix.FindPin(commutation.InputPin.Id, InputType.Input);
                name = string.Format("{0} <- {1}", output != null ? output.UserName : commutation.OutputPin.Id, input != null ? input.UserName : commutation.InputPin.Id);
            }
            else if (action is PresetAction)
            {
                ICustomItem preset = matrix.PresetManager.Find(((PresetAction)action).Preset.Id);
                name = preset != null ? preset.UserName : ((PresetAction)action).Preset.Id;
            }
            else
            {
                ICustomItem macros = matrix.MacrosManager.Find(((MacrosAction)action).Macros.Id);
                name = macros != null ? macros.UserName : ((MacrosAction)action).Macros.Id;
            }
            return string.Format("{0}: {1}", action.ActionName, name);
        }

        private void UpdateTemplatesList()
        {
            List<ICustomItem> items = new List<ICustomItem>(matrixCtrl.TemplateManager.Items.Collections());
            items.Sort((x, y) => ((ScheduleTemplate)x).StartDate.CompareTo(((ScheduleTemplate)y).StartDate));
            templatesGrid.Rows.Clear();
            foreach (ScheduleTemplate template in items)
            {
                int index = templatesGrid.Rows.Add(template.UserName, template.StartDate.ToShortDateString(),
                    template.TemplateType == TemplateType.Base ? Resources.BaseTemplateType : Resources.MergedTemplateType,
                    template.IsActive ? Resources.Yes : Resources.No);
                templatesGrid.Rows[index].Tag = template;
            }
        }

        /// <summary>
        /// Asks the matrix for the schedule of the chosen day.
        /// </summary>
        private void LoadSchedule()
        {
            IScheduleBase schedule = (IScheduleBase)matrixCtrl.ScheduleManager;
            schedule.Begin = dayPicker.Value.Date;
            schedule.End = dayPicker.Value.Date.AddDays(1);
            matrixCtrl.ScheduleManager.LoadItems();
        }

        private void OnScheduleLoaded(ICustomItemEntity entity)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(UpdateSchedule));
        }

        private void OnScheduleError(ICustomItem item, IReplyError error)
        {
            OnScheduleTimeout(item);
        }

        private void OnScheduleTimeout(ICustomItem item)
        {
            if (IsHandleCreated)
                BeginInvoke(new Action(() => MessageBox.Show(this, Resources.ScheduleLoadWarning, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning)));
        }

        /// <summary>
        /// While a time is being typed the schedule is shown again only once its cell is left; the
        /// chosen action stays the current row.
        /// </summary>
        private void UpdateSchedule()
        {
            if (reloadWhenEdited = scheduleGrid.IsCurrentCellInEditMode)
                return;
            ScheduleItem current = SelectedScheduleItem();
            scheduleGrid.Rows.Clear();
            foreach (ScheduleItem item in matrixCtrl.ScheduleManager.Items.Collections().OfType<ScheduleItem>().OrderBy(x => x.StartTime))
            {
                string result = item.Deleted ? "-" : item.ExecResult == ExecResult.Succeeded ? Resources.Succeeded
                    : item.ExecResult == ExecResult.Failed ? Resources.Failed : Resources.Waiting;
                int index = scheduleGrid.Rows.Add(item.StartTime.ToLongTimeString(), item.UserName,
                    item.Action == null ? "" : ActionText(matrixCtrl, item.Action), result);
                scheduleGrid.Rows[index].Tag = item;
                if (current != null && current.Id == item.Id)
                    scheduleGrid.CurrentCell = scheduleGrid.Rows[index].Cells[0];
            }
        }

        private ScheduleTemplate SelectedTemplate()
        {
            if (templatesGrid.SelectedRows.Count == 0)
                return null;
            return templatesGrid.SelectedRows[0].Tag as ScheduleTemplate;
        }

        private ScheduleItem SelectedScheduleItem()
        {
            if (scheduleGrid.SelectedRows.Count == 0)
                return null;
            return scheduleGrid.SelectedRows[0].Tag as ScheduleItem;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            ScheduleTemplate template = new ScheduleTemplate();
            template.Id = Guid.NewGuid().ToString();
            template.State = ItemState.Creating;
            TemplateEdit edit = new TemplateEdit(matrixCtrl, template);
            if (edit.ShowDialog(this) == DialogResult.Cancel)
                return;
            UpdateTemplatesList();
            LoadSchedule();
        }

        /// <summary>
        /// Edits a copy of the chosen template; OK sends it to the matrix as an update, Cancel
        /// leaves the template as it was.
        /// </summary>
        private void EditButton_Click(object sender, EventArgs e)
        {
            ScheduleTemplate selected = SelectedTemplate();
            if (selected == null)
                return;
            ScheduleTemplate template = (ScheduleTemplate)selected.Clone();
            template.State = ItemState.Updating;
            TemplateEdit edit = new TemplateEdit(matrixCtrl, template);
            if (edit.ShowDialog(this) == DialogResult.Cancel)
                return;
            UpdateTemplatesList();
            LoadSchedule();
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            List<ICustomItem> removeItems = new List<ICustomItem>();
            foreach (DataGridViewRow row in templatesGrid.SelectedRows)
            {
                ScheduleTemplate removeItem = (ScheduleTemplate)((ScheduleTemplate)row.Tag).Clone();
                removeItem.State = ItemState.Removing;
                removeItems.Add(removeItem);
            }
            if (removeItems.Count == 0)
                return;

            string question = removeItems.Count == 1 ? string.Format(Resources.RemoveTemplateQuest, removeItems[0].UserName) : Resources.RemoveTemplatesQuest;
            if (MessageBox.Show(question, Resources.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                return;

            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.TemplateManager, AsyncEventType.RemoveData, removeItems);
            asyncForm.ShowDialog(this);
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        /// <summary>
        /// Carries out the template's actions now, in the order of their times: its routings at
        /// once, then its presets and macros. Nothing is done when a preset or macro it names is
        /// not in the matrix, or when the user keeps a protected output as it is.
        /// </summary>
        private void ExecuteButton_Click(object sender, EventArgs e)
        {
            ScheduleTemplate template = SelectedTemplate();
            if (template == null)
                return;

            List<MatrixMixArgs> mixArgsItems = new List<MatrixMixArgs>();
            List<KeyValuePair<ICustomItemManager, ICustomItem>> items = new List<KeyValuePair<ICustomItemManager, ICustomItem>>();
            foreach (ITaskAction action in template.Actions.OrderBy(x => x.StartTime))
            {
                if (action is CommutationAction)
                {
                    CommutationAction commutation = (CommutationAction)action;
                    mixArgsItems.Add(new MatrixMixArgs { Action = commutation.Action, InputPin = commutation.InputPin, OutputPin = commutation.OutputPin });
                    continue;
                }
                ICustomItemManager manager = action is PresetAction ? matrixCtrl.PresetManager : matrixCtrl.MacrosManager;
                ICustomItem item = manager.Find(action is PresetAction ? ((PresetAction)action).Preset.Id : ((MacrosAction)action).Macros.Id);
                if (item == null)
                {
                    MessageBox.Show(Resources.TemplateWasNotExecute, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (item is PresetItem ? !ProtectedPinChecker.CheckProtectedPinInPreset(matrixCtrl, (PresetItem)item) : !ProtectedPinChecker.CheckProtectedPinInMacros(matrixCtrl, (MacrosItem)item))
                    return;
                items.Add(new KeyValuePair<ICustomItemManager, ICustomItem>(manager, item));
            }
            if (mixArgsItems.Count > 0)
            {
                if (!ProtectedPinChecker.CheckProtectedPinInCommutation(matrixCtrl, mixArgsItems))
                    return;
                matrixCtrl.SetConnectRequest(mixArgsItems);
            }
            foreach (KeyValuePair<ICustomItemManager, ICustomItem> item in items)
                item.Key.ExecuteItem(item.Value);
        }

        /// <summary>
        /// Leaves the chosen action out of its day: a modifier of it without an action.
        /// </summary>
        private void DisableButton_Click(object sender, EventArgs e)
        {
            ScheduleItem item = SelectedScheduleItem();
            if (item == null || item.Deleted)
                return;
            if (MessageBox.Show(Resources.DisableActionQuest, Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            ScheduleModifierItem modifier = new ScheduleModifierItem(item);
            modifier.Action = null;
            SaveModifier(modifier);
        }

        /// <summary>
        /// Sends a modifier of an action of the day: a new one, or the action's own if it has one.
        /// </summary>
        private void SaveModifier(ScheduleModifierItem modifier)
        {
            modifier.State = string.IsNullOrEmpty(modifier.Id) ? ItemState.Creating : ItemState.Updating;
            if (modifier.State == ItemState.Creating)
                modifier.Id = Guid.NewGuid().ToString();
            matrixCtrl.ScheduleManager.TrySaveItem(modifier);
        }

        /// <summary>
        /// A time typed into the Time column moves the action to that time of its day: a modifier
        /// of it with the new start time. A time that is not one of that day is refused.
        /// </summary>
        private void ScheduleGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (reloadWhenEdited)
                BeginInvoke(new Action(UpdateSchedule));
            DataGridViewCell cell = scheduleGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            ScheduleItem item = (ScheduleItem)scheduleGrid.Rows[e.RowIndex].Tag;
            if (Convert.ToString(cell.Value) == item.StartTime.ToLongTimeString())
                return;
            DateTime time;
            bool parsed = DateTime.TryParse(Convert.ToString(cell.Value), CultureInfo.CurrentCulture, DateTimeStyles.NoCurrentDateDefault, out time);
            if (parsed && time.Date == DateTime.MinValue.Date)
                time = item.StartTime.Date.Add(time.TimeOfDay);
            if (!parsed || time.Date != item.StartTime.Date)
            {
                cell.Value = item.StartTime.ToLongTimeString();
                MessageBox.Show(this, Resources.BadScheduleElemTime, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ScheduleModifierItem modifier = new ScheduleModifierItem(item);
            modifier.StartTime = time;
            SaveModifier(modifier);
        }

        /// <summary>
        /// Takes a disabled action back into its day: its modifier is removed.
        /// </summary>
        private void EnableButton_Click(object sender, EventArgs e)
        {
            ScheduleItem item = SelectedScheduleItem();
            if (item == null || !item.Deleted)
                return;
            if (MessageBox.Show(Resources.EnableActionQuest, Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;

            ScheduleModifierItem modifier = new ScheduleModifierItem(item);
            modifier.State = ItemState.Removing;
            matrixCtrl.ScheduleManager.TrySaveItem(modifier);
        }

        private void OnAcyncResultEvent(object result)
        {
            if (!(result is SuccessResult))
                return;
            UpdateTemplatesList();
            LoadSchedule();
        }
    }
}
