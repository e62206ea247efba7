using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks one schedule of a network, the network first.
    /// </summary>
    public partial class AdvancedScheduleSelector : Form
    {
        private readonly MediaPlannerControl component;

        public AdvancedScheduleSelector(MediaPlannerControl component, List<Network> networks, Network network, Schedule schedule)
        {
            InitializeComponent();
            this.component = component;
            networkComboBox.DataSource = networks;
            if (network != null)
                networkComboBox.SelectedItem = networks.FirstOrDefault(x => x.Id == network.Id);
            ShowSchedules();
            if (schedule != null)
                schedulesListBox.SelectedItem = schedulesListBox.Items.Cast<Schedule>().FirstOrDefault(x => x.Id == schedule.Id);
        }

        public Schedule Schedule
        {
            get { return (Schedule)schedulesListBox.SelectedItem; }
        }

        private void ShowSchedules()
        {
            schedulesListBox.Items.Clear();
            var network = (Network)networkComboBox.SelectedItem;
            if (network != null)
                schedulesListBox.Items.AddRange(component.DataAccessor.GetSchedulesByNetwork(network).ToArray());
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSchedules();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Schedule == null)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
