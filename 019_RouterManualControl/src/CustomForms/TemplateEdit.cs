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
    /// Edits a schedule template: its name, start and end date, type, whether it is active, the week
    /// days it is active on (none: every day), and its actions (a routing, a preset or a macro at a
    /// time of the day). OK checks the name and the dates and asks the matrix to save it; the dialog closes once the matrix has it.
    /// </summary>
    public class TemplateEdit : Form
    {
        private readonly IMatrixControl matrixCtrl;
        private readonly ScheduleTemplate template;
        private readonly List<ITaskAction> actions = new List<ITaskAction>();
        private readonly IAcyncResult acyncResult = new AcyncResult();
        private readonly TextBox nameBox = new TextBox();
        private readonly DateTimePicker startDatePicker = new DateTimePicker();
        private readonly DateTimePicker endDatePicker = new DateTimePicker();
        private readonly List<CheckBox> weekDayBoxes = new List<CheckBox>();
        private readonly ComboBox typeBox = new ComboBox();
        private readonly CheckBox activeBox = new CheckBox();
        private readonly DateTimePicker timePicker = new DateTimePicker();
        private readonly ComboBox outputBox = new ComboBox();
        private readonly ComboBox inputBox = new ComboBox();
        private readonly ListBox actionsList = new ListBox();

        public TemplateEdit(IMatrixControl matrix, ScheduleTemplate item)
        {
            matrixCtrl = matrix;
            template = item;
            actions.AddRange(item.Actions);

            Text = item.UserName;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(540, 464);

            nameBox.Name = "NameBox";
            nameBox.Location = new Point(12, 28);
            nameBox.Size = new Size(516, 20);
            nameBox.Text = item.UserName;

            startDatePicker.Name = "StartDatePicker";
            startDatePicker.Location = new Point(12, 74);
            startDatePicker.Size = new Size(140, 20);
            startDatePicker.Format = DateTimePickerFormat.Short;
            startDatePicker.Value = item.StartDate;
            typeBox.Name = "TypeBox";
            typeBox.Location = new Point(160, 74);
            typeBox.Size = new Size(140, 21);
            typeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            typeBox.Items.AddRange(new object[] { Resources.BaseTemplateType, Resources.MergedTemplateType });
            typeBox.SelectedIndex = (int)item.TemplateType;
            activeBox.Name = "ActiveBox";
            activeBox.Location = new Point(310, 74);
            activeBox.Text = "Active";
            activeBox.Checked = item.IsActive;

            // No end date while its box is unchecked; no week day checked: every day.
            endDatePicker.Name = "EndDatePicker";
            endDatePicker.Location = new Point(12, 120);
            endDatePicker.Size = new Size(140, 20);
            endDatePicker.Format = DateTimePickerFormat.Short;
            endDatePicker.ShowCheckBox = true;
            endDatePicker.Value = item.EndDate ?? item.StartDate;
            endDatePicker.Checked = item.EndDate.HasValue;
            for (int i = 0; i < 7; i++)
            {
                DayType day = (DayType)(1 << i);
                weekDayBoxes.Add(new CheckBox
                {
                    Name = day.ToString(), Tag = day, Location = new Point(160 + i * 52, 120), Size = new Size(52, 20),
                    Text = CultureInfo.CurrentCulture.DateTimeFormat.AbbreviatedDayNames[(i + 1) % 7],
                    Checked = (item.ActiveWeekDays & day) != 0,
                });
            }

            timePicker.Name = "TimePicker";
            timePicker.Location = new Point(12, 166);
            timePicker.Size = new Size(90, 20);
            timePicker.Format = DateTimePickerFormat.Time;
            timePicker.ShowUpDown = true;
            timePicker.Value = DateTime.Today;
            outputBox.Name = "OutputBox";
            outputBox.Location = new Point(108, 166);
            inputBox.Name = "InputBox";
            inputBox.Location = new Point(204, 166);
            foreach (ComboBox box in new[] { outputBox, inputBox })
            {
                box.Size = new Size(90, 21);
                box.DropDownStyle = ComboBoxStyle.DropDownList;
                box.DisplayMember = "UserName";
            }
            outputBox.Items.AddRange(matrix.GetOutputPins().ToArray());
            inputBox.Items.AddRange(matrix.GetInputPins().ToArray());

            Button routing = new Button { Name = "AddRoutingButton", Text = Resources.Commutation, Location = new Point(300, 165), Size = new Size(70, 23) };
            routing.Click += AddRoutingButton_Click;
            Button preset = new Button { Name = "AddPresetButton", Text = Resources.Preset, Location = new Point(300, 194), Size = new Size(70, 23) };
            preset.Click += AddPresetButton_Click;
            Button macro = new Button { Name = "AddMacroButton", Text = Resources.Macro, Location = new Point(376, 194), Size = new Size(72, 23) };
            macro.Click += AddMacroButton_Click;
            Button remove = new Button { Name = "RemoveActionButton", Text = "-", Location = new Point(376, 165), Size = new Size(72, 23) };
            remove.Click += RemoveActionButton_Click;

            actionsList.Name = "ActionsList";
            actionsList.Location = new Point(12, 224);
            actionsList.Size = new Size(516, 196);
            actionsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Button apply = new Button { Name = "OKButton", Text = "OK", Location = new Point(372, 431), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            apply.Click += ApplyButton_Click;
            Button cancel = new Button { Name = "CancelBtn", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(453, 431), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { nameBox, startDatePicker, typeBox, activeBox, endDatePicker });
            Controls.AddRange(weekDayBoxes.ToArray());
            Controls.AddRange(new Control[] { timePicker, outputBox, inputBox, routing, preset, macro, remove, actionsList, apply, cancel });
            foreach (KeyValuePair<string, Control> caption in new Dictionary<string, Control> { { "Name", nameBox }, { "Start date", startDatePicker }, { "Type", typeBox }, { "End date", endDatePicker }, { "Time", timePicker }, { "Output", outputBox }, { "Input", inputBox } })
                Controls.Add(new Label { Text = caption.Key, Location = new Point(caption.Value.Left, caption.Value.Top - 17), AutoSize = true });
            AcceptButton = apply;
            CancelButton = cancel;

            acyncResult.OnAcyncResultEvent += OnAcyncResultEvent;
            UpdateActionsList();
        }

        private void UpdateActionsList()
        {
            actions.Sort((x, y) => x.StartTime.CompareTo(y.StartTime));
            actionsList.Items.Clear();
            foreach (ITaskAction action in actions)
                actionsList.Items.Add(string.Format("{0}  {1}", action.StartTime, ScheduleTemplates.ActionText(matrixCtrl, action)));
        }

        private void AddAction(ITaskAction action)
        {
            action.Id = Guid.NewGuid().ToString();
            action.StartTime = new TimeSpan(timePicker.Value.Hour, timePicker.Value.Minute, timePicker.Value.Second);
            actions.Add(action);
            UpdateActionsList();
        }

        private void AddRoutingButton_Click(object sender, EventArgs e)
        {
            MatrixPin output = outputBox.SelectedItem as MatrixPin;
            if (output == null)
            {
                MessageBox.Show(Resources.RequestToSelectOutput, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MatrixPin input = inputBox.SelectedItem as MatrixPin;
            if (input == null)
            {
                MessageBox.Show(Resources.RequestToSelectInput, Resources.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            AddAction(new CommutationAction { OutputPin = (MatrixPin)output.Clone(), InputPin = (MatrixPin)input.Clone(), Action = MixAction.Connect });
        }

        private ICustomItem SelectItem(ICustomItemManager manager, string valuesName)
        {
            SelectValueForm form = new SelectValueForm(manager.Items.Collections()) { ValuesName = valuesName };
            if (form.ShowDialog(this) == DialogResult.Cancel)
                return null;
            return form.SelectedObject as ICustomItem;
        }

        private void AddPresetButton_Click(object sender, EventArgs e)
        {
            PresetItem preset = SelectItem(matrixCtrl.PresetManager, Resources.RequestToSelectPreset) as PresetItem;
            if (preset != null)
                AddAction(new PresetAction { Preset = (PresetItem)preset.Clone() });
        }

        private void AddMacroButton_Click(object sender, EventArgs e)
        {
            MacrosItem macros = SelectItem(matrixCtrl.MacrosManager, Resources.RequestToSelectMacro) as MacrosItem;
            if (macros != null)
                AddAction(new MacrosAction { Macros = (MacrosItem)macros.Clone() });
        }

        private void RemoveActionButton_Click(object sender, EventArgs e)
        {
            int index = actionsList.SelectedIndex;
            if (index < 0)
                return;
            if (MessageBox.Show(Resources.RemoveActionQuest, Resources.QuestionStr, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                return;
            actions.RemoveAt(index);
            UpdateActionsList();
        }

        /// <summary>
        /// A name is needed and no other template may have it; no other Base template may start on
        /// the same day.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            string name = nameBox.Text.Trim();
            TemplateType type = (TemplateType)typeBox.SelectedIndex;
            DateTime startDate = startDatePicker.Value.Date;
            DateTime? endDate = endDatePicker.Checked ? endDatePicker.Value.Date : (DateTime?)null;
            string warning = null;
            if (string.IsNullOrEmpty(name))
                warning = Resources.RequestToSpecifyTemplateName;
            else if (matrixCtrl.TemplateManager.Exists(item => item.UserName == name && item.Id != template.Id))
                warning = Resources.TemplateWithNameExists;
            else if (type == TemplateType.Base && matrixCtrl.TemplateManager.Exists(item => item.Id != template.Id
                && ((ScheduleTemplate)item).TemplateType == TemplateType.Base && ((ScheduleTemplate)item).StartDate.Date == startDate))
                warning = Resources.TemplateStartDateExists;
            else if (endDate < startDate)
                warning = Resources.EndDateWrong;
            if (warning != null)
            {
                MessageBox.Show(warning, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            template.UserName = name;
            template.StartDate = startDate;
            template.EndDate = endDate;
            template.TemplateType = type;
            template.ActiveWeekDays = weekDayBoxes.Where(box => box.Checked).Aggregate(DayType.None, (days, box) => days | (DayType)box.Tag);
            template.IsActive = activeBox.Checked;
            template.Actions = new List<ITaskAction>(actions);
            AsyncRequestForm asyncForm = new AsyncRequestForm(matrixCtrl.TemplateManager, AsyncEventType.SaveData, template);
            asyncForm.ShowDialog(this);
            acyncResult.ShowResult(asyncForm.ReplyResult);
        }

        private void OnAcyncResultEvent(object result)
        {
            if (result is SuccessResult)
                DialogResult = DialogResult.OK;
        }
    }
}
