using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Frequencies: the schedules of each network and the tariff scale each takes by default
    /// (mp_schedule_tariff_scales); OK stores the links changed.
    /// </summary>
    public partial class SchedulesForm : Form
    {
        private const string NoScale = "-";

        private readonly MediaPlannerControl component;
        private readonly List<ScheduleTariffScale> links;
        private readonly Dictionary<int, int?> changes = new Dictionary<int, int?>();
        private bool showing;

        public SchedulesForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            links = component.DataAccessor.GetScheduleTariffScale();
            tariffScaleComboBox.DisplayMember = "Name";
            networkComboBox.DataSource = component.DataAccessor.GetNetworks();
        }

        private int? GetTariffScaleId(Schedule schedule)
        {
            int? id;
            if (changes.TryGetValue(schedule.Id, out id))
                return id;
            var link = links.FirstOrDefault(x => x.ScheduleId == schedule.Id);
            return link != null ? link.TariffScaleId : (int?)null;
        }

        private void networkComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var network = (Network)networkComboBox.SelectedItem;
            if (component == null || network == null)
                return;
            showing = true;
            schedulesListBox.Items.Clear();
            schedulesListBox.Items.AddRange(component.DataAccessor.GetSchedulesByNetwork(network).ToArray());
            tariffScaleComboBox.Items.Clear();
            tariffScaleComboBox.Items.Add(NoScale);
            tariffScaleComboBox.Items.AddRange(component.DataAccessor.GetTariffScales(network).ToArray());
            showing = false;
            schedulesListBox_SelectedIndexChanged(sender, e);
        }

        private void schedulesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var schedule = (Schedule)schedulesListBox.SelectedItem;
            tariffScaleComboBox.Enabled = schedule != null;
            if (schedule == null)
                return;
            int? id = GetTariffScaleId(schedule);
            showing = true;
            tariffScaleComboBox.SelectedItem = tariffScaleComboBox.Items.OfType<TariffScale>().FirstOrDefault(x => x.Id == id) ?? (object)NoScale;
            showing = false;
        }

        private void tariffScaleComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var schedule = (Schedule)schedulesListBox.SelectedItem;
            if (showing || schedule == null)
                return;
            var scale = tariffScaleComboBox.SelectedItem as TariffScale;
            changes[schedule.Id] = scale != null ? scale.Id : (int?)null;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            foreach (var change in changes)
            {
                var link = links.FirstOrDefault(x => x.ScheduleId == change.Key);
                if (change.Value == null)
                {
                    if (link != null)
                        component.DataAccessor.DeleteScheduleTariffScale(link);
                }
                else if (link == null)
                    component.DataAccessor.AddScheduleTariffScale(new ScheduleTariffScale { ScheduleId = change.Key, TariffScaleId = change.Value.Value });
                else if (link.TariffScaleId != change.Value.Value)
                {
                    link.TariffScaleId = change.Value.Value;
                    component.DataAccessor.UpdateScheduleTariffScale(link);
                }
            }
            TariffScale.UpdateScheduleNames();
            DialogResult = DialogResult.OK;
        }
    }
}
