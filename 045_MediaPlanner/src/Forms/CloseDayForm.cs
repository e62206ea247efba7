using System;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using Solrovan.Sys;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The closed days of a network (mp_closed_days): spots are not placed on them. Closes a
    /// day and opens a closed one again, with the right to close days, and logs both.
    /// </summary>
    public partial class CloseDayForm : Form
    {
        private readonly MediaPlannerControl component;

        public CloseDayForm(MediaPlannerControl component)
            : this(component, DateTime.Today)
        {
        }

        public CloseDayForm(MediaPlannerControl component, DateTime date)
        {
            InitializeComponent();
            this.component = component;
            dayPicker.Value = date.Date;
            closedDaysListBox.DisplayMember = "Day";
            closedDaysListBox.FormatString = "d";
            closedDaysListBox.FormattingEnabled = true;
            networkComboBox.DataSource = component.DataAccessor.GetNetworks();
        }

        private Network Network
        {
            get { return (Network)networkComboBox.SelectedItem; }
        }

        private void ShowClosedDays()
        {
            closedDaysListBox.Items.Clear();
            if (Network != null)
                closedDaysListBox.Items.AddRange(component.DataAccessor.GetClosedDays(Network.Id).OrderBy(x => x.Day).Cast<object>().ToArray());
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (component != null)
                ShowClosedDays();
        }

        private void closeDayButton_Click(object sender, EventArgs e)
        {
            if (Network == null || !component.CheckPermission(RIGHTS.ACC_MP_CLOSE_DAY, false))
                return;
            var closedDay = new ClosedDay { NetworkId = Network.Id, Day = dayPicker.Value.Date };
            component.DataAccessor.AddClosedDay(closedDay);
            component.WriteLog(string.Format("@ Close day @ Network={0}({1}), Date={2}", Network.Id, Network.Name, closedDay.Day.ToShortDateString()), Actions.CloseDays);
            ShowClosedDays();
        }

        private void openDayButton_Click(object sender, EventArgs e)
        {
            var closedDay = (ClosedDay)closedDaysListBox.SelectedItem;
            if (closedDay == null || !component.CheckPermission(RIGHTS.ACC_MP_CLOSE_DAY, false))
                return;
            component.DataAccessor.DeleteClosedDay(closedDay);
            component.WriteLog(string.Format("@ Open day @ Network={0}({1}), Date={2}", Network.Id, Network.Name, closedDay.Day.ToShortDateString()), Actions.OpenDays);
            ShowClosedDays();
        }
    }
}
