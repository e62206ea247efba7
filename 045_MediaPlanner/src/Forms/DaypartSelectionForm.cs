using System;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The dayparts of a tariff scale: picks the one the media plan's grid is filtered by, and
    /// adds, edits and deletes them (mp_dayparts).
    /// </summary>
    public partial class DaypartSelectionForm : Form
    {
        private static readonly DayOfWeek[] WeekDays =
        {
            DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday,
            DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday
        };

        private static readonly GridBlockType[] BlockTypes =
        {
            GridBlockType.Advertisement, GridBlockType.News, GridBlockType.Show, GridBlockType.Music, GridBlockType.Undefined
        };

        private readonly MediaPlannerControl component;
        private readonly int tariffScaleId;

        public DaypartSelectionForm(MediaPlan mediaPlan, MediaPlannerControl component, int tariffScaleId, Daypart daypart)
        {
            InitializeComponent();
            this.component = component;
            this.tariffScaleId = tariffScaleId;
            Text = string.Format("{0}: {1}", Text, mediaPlan.Name);
            foreach (var day in WeekDays)
                weekDaysListBox.Items.Add(System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(day));
            foreach (var type in BlockTypes)
                blockTypesListBox.Items.Add(type);

            daypartsListBox.DisplayMember = "Name";
            foreach (var item in component.DataAccessor.GetDayparts(tariffScaleId))
            {
                daypartsListBox.Items.Add(item);
                if (daypart != null && item.Id == daypart.Id)
                    daypartsListBox.SelectedItem = item;
            }
            ShowDaypart(SelectedDaypart);
        }

        public Daypart SelectedDaypart
        {
            get { return (Daypart)daypartsListBox.SelectedItem; }
        }

        private void ShowDaypart(Daypart daypart)
        {
            bool has = daypart != null;
            foreach (Control control in new Control[] { nameTextBox, timeStartCheckBox, timeStartPicker, timeEndCheckBox, timeEndPicker, weekDaysListBox, blockTypesListBox, hideEmptyRowsCheckBox, hideEmptyColumnsCheckBox, saveButton, deleteButton })
                control.Enabled = has;
            if (!has)
                return;

            nameTextBox.Text = daypart.Name;
            timeStartCheckBox.Checked = daypart.TimeStart.HasValue;
            timeStartPicker.Value = DateTime.Today + (daypart.TimeStart ?? TimeSpan.Zero);
            timeEndCheckBox.Checked = daypart.TimeEnd.HasValue;
            timeEndPicker.Value = DateTime.Today + (daypart.TimeEnd ?? TimeSpan.Zero);
            for (int i = 0; i < WeekDays.Length; i++)
                weekDaysListBox.SetItemChecked(i, daypart.CheckWeekDay(WeekDays[i]));
            for (int i = 0; i < BlockTypes.Length; i++)
                blockTypesListBox.SetItemChecked(i, daypart.CheckBlockType(BlockTypes[i]));
            hideEmptyRowsCheckBox.Checked = daypart.HideEmptyRows;
            hideEmptyColumnsCheckBox.Checked = daypart.HideEmptyColumns;
        }

        /// <summary>
        /// Writes the fields into the selected daypart and stores it.
        /// </summary>
        private void SaveDaypart(Daypart daypart)
        {
            daypart.Name = nameTextBox.Text.Trim();
            daypart.TimeStart = timeStartCheckBox.Checked ? timeStartPicker.Value.TimeOfDay : (TimeSpan?)null;
            daypart.TimeEnd = timeEndCheckBox.Checked ? timeEndPicker.Value.TimeOfDay : (TimeSpan?)null;
            for (int i = 0; i < WeekDays.Length; i++)
                daypart.SetWeekDay(WeekDays[i], weekDaysListBox.GetItemChecked(i));
            for (int i = 0; i < BlockTypes.Length; i++)
                daypart.SetBlockType(BlockTypes[i], blockTypesListBox.GetItemChecked(i));
            daypart.HideEmptyRows = hideEmptyRowsCheckBox.Checked;
            daypart.HideEmptyColumns = hideEmptyColumnsCheckBox.Checked;
            daypart.TariffScaleId = tariffScaleId;

            if (daypart.IsNew())
                daypart.Id = component.DataAccessor.AddDaypart(daypart);
            else
                component.DataAccessor.UpdateDaypart(daypart);
            daypartsListBox.Items[daypartsListBox.Items.IndexOf(daypart)] = daypart;
        }

        private void daypartsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowDaypart(SelectedDaypart);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            var daypart = new Daypart { Name = "New daypart", TariffScaleId = tariffScaleId };
            daypartsListBox.Items.Add(daypart);
            daypartsListBox.SelectedItem = daypart;
            nameTextBox.Focus();
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            var daypart = SelectedDaypart;
            if (daypart == null)
                return;
            if (!daypart.IsNew())
                component.DataAccessor.DeleteDaypart(daypart);
            daypartsListBox.Items.Remove(daypart);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (SelectedDaypart != null)
                SaveDaypart(SelectedDaypart);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            var daypart = SelectedDaypart;
            if (daypart == null)
                return;
            SaveDaypart(daypart);
            DialogResult = DialogResult.OK;
        }
    }
}
