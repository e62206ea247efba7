using System;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Asks where a media plan moves: its contractor, network, schedule and first day; the
    /// plan's own are selected at first.
    /// </summary>
    public partial class MoveMediaPlanForm : Form
    {
        private readonly MediaPlannerControl component;
        private readonly MediaPlan mediaPlan;

        public MoveMediaPlanForm(MediaPlannerControl component, MediaPlan mediaPlan)
        {
            InitializeComponent();
            this.component = component;
            this.mediaPlan = mediaPlan;

            var covenantees = component.DataAccessor.GetCovenantees();
            covenanteeComboBox.DataSource = covenantees;
            covenanteeComboBox.SelectedItem = covenantees.FirstOrDefault(x => x.Id == mediaPlan.Covenantee.Id);
            var networks = component.DataAccessor.GetNetworks();
            networkComboBox.DataSource = networks;
            networkComboBox.SelectedItem = networks.FirstOrDefault(x => x.Id == mediaPlan.Network.Id);
            ShowSchedules();
            datePicker.Value = mediaPlan.BeginDate;
        }

        public Covenantee Covenantee
        {
            get { return (Covenantee)covenanteeComboBox.SelectedItem; }
        }

        public Network Network
        {
            get { return (Network)networkComboBox.SelectedItem; }
        }

        public Schedule Schedule
        {
            get { return (Schedule)scheduleComboBox.SelectedItem; }
        }

        public DateTime Date
        {
            get { return datePicker.Value.Date; }
        }

        private void ShowSchedules()
        {
            if (Network == null)
                return;
            var schedules = component.DataAccessor.GetSchedulesByNetwork(Network);
            scheduleComboBox.DataSource = schedules;
            scheduleComboBox.SelectedItem = schedules.FirstOrDefault(x => x.Id == mediaPlan.Schedule.Id);
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mediaPlan != null)
                ShowSchedules();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (Covenantee == null || Network == null || Schedule == null)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
