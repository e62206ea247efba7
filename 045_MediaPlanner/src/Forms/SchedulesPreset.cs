using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks several schedules of a network for a multi-local media plan; a region preset of the
    /// settings checks its schedules at once.
    /// </summary>
    public partial class SchedulesPreset : Form
    {
        private readonly MediaPlannerControl component;
        private readonly List<Schedule> schedules;

        public SchedulesPreset(MediaPlannerControl component, Network network, List<Network> networks, List<Schedule> schedules, bool isNetworkFieldEditable)
        {
            InitializeComponent();
            this.component = component;
            this.schedules = schedules;
            networkComboBox.DataSource = networks;
            if (network != null)
                networkComboBox.SelectedItem = networks.FirstOrDefault(x => x.Id == network.Id);
            networkComboBox.Enabled = isNetworkFieldEditable;
            ShowSchedules();
        }

        public List<Schedule> GetSelectedItems()
        {
            return schedulesListBox.CheckedItems.Cast<Schedule>().ToList();
        }

        private void ShowSchedules()
        {
            schedulesListBox.Items.Clear();
            presetComboBox.Items.Clear();
            var network = (Network)networkComboBox.SelectedItem;
            if (network == null)
                return;
            foreach (var schedule in component.DataAccessor.GetSchedulesByNetwork(network))
                schedulesListBox.Items.Add(schedule, schedules.Any(x => x.Id == schedule.Id));
            presetComboBox.DisplayMember = "Name";
            if (component.Settings.RegionItems != null)
                foreach (var region in component.Settings.RegionItems.Where(x => x.NetworkId == network.Id))
                    presetComboBox.Items.Add(region);
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSchedules();
        }

        private void presetComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var region = (RegionItem)presetComboBox.SelectedItem;
            if (region == null || region.ScheduleItems == null)
                return;
            for (int i = 0; i < schedulesListBox.Items.Count; i++)
            {
                var schedule = (Schedule)schedulesListBox.Items[i];
                schedulesListBox.SetItemChecked(i, region.ScheduleItems.Any(x => x.Id == schedule.Id));
            }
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
