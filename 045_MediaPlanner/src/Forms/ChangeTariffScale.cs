using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks a tariff scale: of a media plan's network (hidden scales left out), or of a list the
    /// caller gives; the current scale is selected at first.
    /// </summary>
    public partial class ChangeTariffScale : Form
    {
        public ChangeTariffScale(MediaPlannerControl component, MediaPlan mediaPlan)
            : this(component.DataAccessor.GetTariffScales(mediaPlan.Network).Where(x => !x.Hidden).ToList(), mediaPlan.TariffScale)
        {
        }

        public ChangeTariffScale(List<TariffScale> tariffScales, TariffScale tariffScale)
        {
            InitializeComponent();
            scaleComboBox.DisplayMember = "Name";
            scaleComboBox.DataSource = tariffScales;
            if (tariffScale != null)
                scaleComboBox.SelectedItem = tariffScales.FirstOrDefault(x => x.Id == tariffScale.Id);
        }

        public TariffScale GetSelectedScale()
        {
            return (TariffScale)scaleComboBox.SelectedItem;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (scaleComboBox.SelectedItem == null)
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
