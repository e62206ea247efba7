using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks schedules of a media plan (to extract or keep), or, given a list, the schedules a
    /// plan is to have, its own checked at first. In single selection a check clears the others.
    /// </summary>
    public partial class ExtractSchedule : Form
    {
        private bool multiSelect = true;

        public ExtractSchedule(MediaPlan mediaPlan)
        {
            InitializeComponent();
            foreach (var schedule in mediaPlan.ScheduleItems.Where(x => !x.IsFederalSchedule))
                schedulesListBox.Items.Add(schedule, false);
        }

        public ExtractSchedule(MediaPlan mediaPlan, List<Schedule> schedules)
        {
            InitializeComponent();
            foreach (var schedule in schedules)
                schedulesListBox.Items.Add(schedule, mediaPlan.ScheduleItems.Any(x => x.Id == schedule.Id));
        }

        public List<string> CheckedSchedulesId
        {
            get { return schedulesListBox.CheckedItems.Cast<Schedule>().Select(x => x.Id.ToString()).ToList(); }
        }

        public void SetMultiSelectItems(bool multiSelect)
        {
            this.multiSelect = multiSelect;
        }

        public void SetTitleAndButton(string title, string buttonText)
        {
            Text = title;
            okButton.Text = buttonText;
        }

        private void schedulesListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (multiSelect || e.NewValue != CheckState.Checked)
                return;
            for (int i = 0; i < schedulesListBox.Items.Count; i++)
                if (i != e.Index && schedulesListBox.GetItemChecked(i))
                    schedulesListBox.SetItemChecked(i, false);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (schedulesListBox.CheckedItems.Count == 0)
            {
                MessageBox.Show(Properties.Resources.AlertScheduleNotSelected, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
