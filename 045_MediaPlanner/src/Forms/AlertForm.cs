using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The alerts of the media planner, newest last. Closing it only hides it: the planner shows
    /// the same window again when new alerts come.
    /// </summary>
    public partial class AlertForm : Form
    {
        public AlertForm(MediaPlannerControl component)
        {
            InitializeComponent();
        }

        public void SetAlerts(List<AlertInfo> alerts)
        {
            alertsGrid.DataSource = new List<AlertInfo>(alerts);
            if (alertsGrid.RowCount > 0)
                alertsGrid.FirstDisplayedScrollingRowIndex = alertsGrid.RowCount - 1;
        }

        private void AlertForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
        }
    }
}
