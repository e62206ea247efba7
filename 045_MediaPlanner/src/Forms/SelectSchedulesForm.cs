using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks some of a media plan's schedules; all are checked at first, and at least one must
    /// stay checked.
    /// </summary>
    public partial class SelectSchedulesForm : Form
    {
        public SelectSchedulesForm(List<Schedule> schedules)
        {
            InitializeComponent();
            foreach (var schedule in schedules)
                schedulesListBox.Items.Add(schedule, true);
        }

        public List<Schedule> ChekedSchedules
        {
            get { return schedulesListBox.CheckedItems.Cast<Schedule>().ToList(); }
        }

        public List<string> CheckedSchedulesId
        {
            get { return ChekedSchedules.Select(x => x.Id.ToString()).ToList(); }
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
