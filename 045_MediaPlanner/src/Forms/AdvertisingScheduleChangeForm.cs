using System;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks which viewing grid to show: network, schedule and day.
    /// </summary>
    public partial class AdvertisingScheduleChangeForm : Form
    {
        private readonly MediaPlannerControl component;
        private readonly Schedule schedule;

        public AdvertisingScheduleChangeForm(MediaPlannerControl component, Network network, Schedule schedule, DateTime date)
        {
            InitializeComponent();
            this.component = component;
            this.schedule = schedule;

            var networks = component.DataAccessor.GetNetworks();
            networkComboBox.DataSource = networks;
            if (network != null)
                networkComboBox.SelectedItem = networks.FirstOrDefault(x => x.Id == network.Id);
            ShowSchedules();
            datePicker.Value = date;
        }

        public Network Network
        {
            get { return (Network)networkComboBox.SelectedItem; }
        }

        public Schedule Schedule
        {
            get { return (Schedule)scheduleComboBox.SelectedItem; }
        }

        public DateTime DateTime
        {
            get { return datePicker.Value.Date; }
        }

        private void ShowSchedules()
        {
            if (Network == null)
                return;
            var schedules = component.DataAccessor.GetSchedulesByNetwork(Network);
            scheduleComboBox.DataSource = schedules;
            if (schedule != null)
                scheduleComboBox.SelectedItem = schedules.FirstOrDefault(x => x.Id == schedule.Id);
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (component != null)
                ShowSchedules();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Network == null || Schedule == null)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
