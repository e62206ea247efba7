using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks one schedule.
    /// </summary>
    public partial class SelectScheduleForm : Form
    {
        public SelectScheduleForm(List<Schedule> schedules)
        {
            InitializeComponent();
            schedulesListBox.Items.AddRange(schedules.ToArray());
            if (schedulesListBox.Items.Count > 0)
                schedulesListBox.SelectedIndex = 0;
        }

        public Schedule GetSelectedSchedule()
        {
            return (Schedule)schedulesListBox.SelectedItem;
        }

        private void schedulesListBox_DoubleClick(object sender, EventArgs e)
        {
            if (schedulesListBox.SelectedItem != null)
                DialogResult = DialogResult.OK;
        }
    }
}
