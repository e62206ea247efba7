using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MediaPlanner.ObjectModel;
using MediaPlanner.Utilities;
using Solrovan.Sys;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// The tariff scales: pick one to edit its properties and, on a page per spot type, its base
    /// costs (TarificationControl); add, copy and delete scales. Changes need the right to edit
    /// tariff scales, and each stored change is logged as EditTariffScale.
    /// </summary>
    public partial class TariffScaleSelectForm : Form, ITariffScale
    {
        private readonly MediaPlannerControl component;
        private TariffScale tariffScale;
        private readonly List<TarificationControl> tarificationControls = new List<TarificationControl>();

        public TariffScaleSelectForm(MediaPlannerControl component)
        {
            InitializeComponent();
            this.component = component;
            scalesListBox.DisplayMember = "Name";
            networkComboBox.DataSource = component.DataAccessor.GetNetworks();
            paymentTypeComboBox.DisplayMember = "Name";
            paymentTypeComboBox.DataSource = component.DataAccessor.GetPaymentTypes();
            ShowScales(null);
        }

        public TariffScale TariffScale
        {
            get { return tariffScale; }
        }

        public MediaPlannerControl Component
        {
            get { return component; }
        }

        private void ShowScales(int? selectedId)
        {
            component.DataAccessor.ClearTatiffScaleCache();
            scalesListBox.Items.Clear();
            foreach (var scale in component.DataAccessor.GetTariffScales(true).OrderBy(x => x.Name))
            {
                scalesListBox.Items.Add(scale);
                if (scale.Id == selectedId)
                    scalesListBox.SelectedItem = scale;
            }
            if (scalesListBox.SelectedItem == null)
                ShowScale(null);
        }

        private void ShowScale(TariffScale scale)
        {
            tariffScale = scale;
            foreach (Control control in new Control[] { nameTextBox, networkComboBox, beginDatePicker, endDateCheckBox, endDatePicker, paymentTypeComboBox, maxDiscountNumericUpDown, maxBonusTextBox, exchangeRateNumericUpDown, defaultScaleCheckBox, hiddenCheckBox, saveButton, copyButton, deleteButton })
                control.Enabled = scale != null;
            spotTypesTabControl.TabPages.Clear();
            tarificationControls.Clear();
            if (scale == null)
                return;

            nameTextBox.Text = scale.Name;
            networkComboBox.SelectedItem = ((List<Network>)networkComboBox.DataSource).FirstOrDefault(x => scale.Network != null && x.Id == scale.Network.Id);
            beginDatePicker.Value = scale.BeginDate;
            endDateCheckBox.Checked = scale.EndDate.HasValue;
            endDatePicker.Value = scale.EndDate ?? scale.BeginDate;
            endDatePicker.Enabled = endDateCheckBox.Checked;
            paymentTypeComboBox.SelectedItem = ((List<PaymentType>)paymentTypeComboBox.DataSource).FirstOrDefault(x => x.Id == scale.DefaultPaymentTypeId);
            maxDiscountNumericUpDown.Value = Math.Min(scale.MaxDiscountPercent, maxDiscountNumericUpDown.Maximum);
            maxBonusTextBox.Text = scale.MaxBonusSpots;
            exchangeRateNumericUpDown.Value = Math.Min(scale.ExchangeRate, exchangeRateNumericUpDown.Maximum);
            defaultScaleCheckBox.Checked = scale.DefaultScale;
            hiddenCheckBox.Checked = scale.Hidden;
            // A scale already used by media plans keeps its network.
            networkComboBox.Enabled = !scale.InUse;

            var baseCosts = scale.IsNew() ? new List<BaseCost>() : component.DataAccessor.GetBaseCosts(scale);
            foreach (var spotType in component.SpotShowTypes)
            {
                var control = new TarificationControl(component, this, spotType, baseCosts) { Dock = DockStyle.Fill };
                var page = new TabPage(spotType.Name);
                page.Controls.Add(control);
                spotTypesTabControl.TabPages.Add(page);
                tarificationControls.Add(control);
            }
        }

        private void scalesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (scalesListBox.SelectedItem != tariffScale)
                ShowScale((TariffScale)scalesListBox.SelectedItem);
        }

        private void endDateCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            endDatePicker.Enabled = endDateCheckBox.Checked;
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            if (!component.CheckPermission(RIGHTS.ACC_MP_EDIT_TARIF_GRID, false))
                return;
            scalesListBox.ClearSelected();
            ShowScale(new TariffScale(component.DataAccessor) { Network = (Network)networkComboBox.SelectedItem, MaxBonusSpots = string.Empty });
            nameTextBox.Focus();
        }

        private bool CheckScaleName(object parent, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                MessageBox.Show(Properties.Resources.Str_EmptyInputValue, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if ((parent == null || ((TariffScale)parent).Name != name) && component.DataAccessor.CheckTariffScaleCountByName(name) > 0)
            {
                MessageBox.Show(Properties.Resources.Str_ElemWithNameExists, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void copyButton_Click(object sender, EventArgs e)
        {
            if (tariffScale == null || tariffScale.IsNew() || !component.CheckPermission(RIGHTS.ACC_MP_EDIT_TARIF_GRID, false))
                return;
            var form = new EditStringItemForm(tariffScale.Name);
            form.OnCheckString += CheckScaleName;
            if (form.ShowDialog(this) != DialogResult.OK)
                return;
            TariffScale copy;
            using (new HourGlassCursor())
                copy = component.DataAccessor.CopyTariffScale(tariffScale, form.StringName, tariffScale.Network, tariffScale.BeginDate, tariffScale.EndDate);
            component.WriteLog(string.Format("@ Copy tariff scale @ TariffScale={0}({1}), Copy={2}({3})", tariffScale.Id, tariffScale.Name, copy.Id, copy.Name), Actions.EditTariffScale);
            ShowScales(copy.Id);
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            if (tariffScale == null || !component.CheckPermission(RIGHTS.ACC_MP_EDIT_TARIF_GRID, false))
                return;
            if (!tariffScale.IsNew())
            {
                if (component.DataAccessor.IsTariffScaleUsed(tariffScale))
                {
                    MessageBox.Show(Properties.Resources.Str_ElemNotRemoved, Properties.Resources.Str_Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (MessageBox.Show(string.Format("{0}?", tariffScale.Name), Properties.Resources.Str_Confirmation, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                foreach (var control in tarificationControls)
                    control.Remove();
                component.DataAccessor.DeleteStepTariffingScale(tariffScale);
                component.DataAccessor.DeleteTariffScale(tariffScale);
                component.WriteLog(string.Format("@ Delete tariff scale @ TariffScale={0}({1})", tariffScale.Id, tariffScale.Name), Actions.EditTariffScale);
            }
            ShowScales(null);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            if (tariffScale == null || !component.CheckPermission(RIGHTS.ACC_MP_EDIT_TARIF_GRID, false))
                return;
            string name = nameTextBox.Text.Trim();
            if (!CheckScaleName(tariffScale.IsNew() ? null : tariffScale, name) || networkComboBox.SelectedItem == null)
                return;

            tariffScale.Name = name;
            tariffScale.Network = (Network)networkComboBox.SelectedItem;
            tariffScale.BeginDate = beginDatePicker.Value.Date;
            tariffScale.EndDate = endDateCheckBox.Checked ? endDatePicker.Value.Date : (DateTime?)null;
            if (paymentTypeComboBox.SelectedItem != null)
                tariffScale.DefaultPaymentTypeId = ((PaymentType)paymentTypeComboBox.SelectedItem).Id;
            tariffScale.MaxDiscountPercent = maxDiscountNumericUpDown.Value;
            tariffScale.MaxBonusSpots = maxBonusTextBox.Text.Trim();
            tariffScale.ExchangeRate = exchangeRateNumericUpDown.Value;
            tariffScale.DefaultScale = defaultScaleCheckBox.Checked;
            tariffScale.Hidden = hiddenCheckBox.Checked;

            using (new HourGlassCursor())
            {
                if (tariffScale.IsNew())
                {
                    tariffScale.Id = component.DataAccessor.AddTariffScale(tariffScale);
                    foreach (var control in tarificationControls)
                        control.Save(tariffScale);
                }
                else
                {
                    component.DataAccessor.UpdateTariffScale(tariffScale);
                    foreach (var control in tarificationControls)
                        control.Update(tariffScale);
                }
            }
            component.WriteLog(string.Format("@ Save tariff scale @ TariffScale={0}({1}), Network={2}({3})", tariffScale.Id, tariffScale.Name, tariffScale.Network.Id, tariffScale.Network.Name), Actions.EditTariffScale);
            ShowScales(tariffScale.Id);
        }
    }
}
