using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Solrovan.Plugins.Properties;

namespace Solrovan.Plugins
{
    /// <summary>
    /// Edits one meter of the Indicator InfoSource window. Data gives a new item built from the
    /// fields; closing with OK needs the meter id, value name and source address, and a meter id
    /// that no other item uses.
    /// </summary>
    public class EditSettingItem : Form
    {
        /// <summary>
        /// All existing items, used to reject a meter id in use.
        /// </summary>
        SettingItem[] Items;
        SettingItem Source;

        private readonly TextBox txtMeterID = new TextBox { Name = "txtMeterID" };
        private readonly TextBox txtValueName = new TextBox { Name = "txtValueName" };
        private readonly ComboBox cmbSourceType = new ComboBox { Name = "cmbSourceType", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtSourceAddress = new TextBox { Name = "txtSourceAddress" };
        private readonly TextBox txtValueServerAddress = new TextBox { Name = "txtValueServerAddress" };
        private readonly NumericUpDown numReleaseMlt = new NumericUpDown { DecimalPlaces = 2, Increment = 0.1m, Maximum = 99999.99m };
        private readonly NumericUpDown numPeakHoldTime = new NumericUpDown { Maximum = 9999 };
        private readonly NumericUpDown numPeakFallDbSec = new NumericUpDown { DecimalPlaces = 2, Increment = 0.1m, Maximum = 99999.99m };
        private readonly NumericUpDown numRateHz = new NumericUpDown { DecimalPlaces = 2, Maximum = 99999.99m };
        private readonly NumericUpDown numLowestDbfs = new NumericUpDown { DecimalPlaces = 2, Maximum = 99999.99m };

        public EditSettingItem(SettingItem[] items, SettingItem source)
        {
            Items = items;
            Source = source;

            Text = Resources.txt_IndicatorInfoSource;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 320);

            foreach (SettingItem.ESourceType type in Enum.GetValues(typeof(SettingItem.ESourceType)))
                cmbSourceType.Items.Add(type);

            var table = new TableLayoutPanel { Dock = DockStyle.Top, Height = 280, ColumnCount = 2 };
            AddRow(table, "Meter ID (e.g. ICH.1)", txtMeterID);
            AddRow(table, "Value name", txtValueName);
            AddRow(table, "Source type", cmbSourceType);
            AddRow(table, "Source address", txtSourceAddress);
            AddRow(table, "Value server", txtValueServerAddress);
            AddRow(table, "Release multiplier", numReleaseMlt);
            AddRow(table, "Peak hold, s", numPeakHoldTime);
            AddRow(table, "Peak fall, dB/s", numPeakFallDbSec);
            AddRow(table, "Rate, Hz", numRateHz);
            AddRow(table, "Lowest, dBFS", numLowestDbfs);

            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(192, 288), Size = new Size(75, 23) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(276, 288), Size = new Size(75, 23) };
            Controls.Add(table);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            FormClosing += EditSettingItem_FormClosing;

            var shown = source ?? new SettingItem();
            txtMeterID.Text = shown.MeterID;
            txtValueName.Text = shown.ValueName;
            cmbSourceType.SelectedItem = shown.SourceType;
            txtSourceAddress.Text = shown.SourceAddress;
            txtValueServerAddress.Text = shown.ValueServerAddress;
            numReleaseMlt.Value = Convert.ToDecimal(shown.ReleaseMlt);
            numPeakHoldTime.Value = shown.PeakHoldTime;
            numPeakFallDbSec.Value = Convert.ToDecimal(shown.PeakFallDbSec);
            numRateHz.Value = Convert.ToDecimal(shown.RateHz);
            numLowestDbfs.Value = Convert.ToDecimal(shown.LowestDbfs);
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            control.Width = 180;
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        private static string TextOrNull(TextBox box)
        {
            var text = box.Text.Trim();
            return text.Length == 0 ? null : text;
        }

        /// <summary>
        /// A new item from the fields; FromVid is carried over from the edited item.
        /// </summary>
        public SettingItem Data
        {
            get
            {
                return new SettingItem
                {
                    FromVid = Source != null && Source.FromVid,
                    MeterID = TextOrNull(txtMeterID),
                    ValueName = TextOrNull(txtValueName),
                    SourceType = (SettingItem.ESourceType)cmbSourceType.SelectedItem,
                    SourceAddress = TextOrNull(txtSourceAddress),
                    ValueServerAddress = TextOrNull(txtValueServerAddress),
                    ReleaseMlt = (float)numReleaseMlt.Value,
                    PeakHoldTime = (int)numPeakHoldTime.Value,
                    PeakFallDbSec = (float)numPeakFallDbSec.Value,
                    RateHz = (float)numRateHz.Value,
                    LowestDbfs = (float)numLowestDbfs.Value
                };
            }
        }

        private void EditSettingItem_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.Cancel) return;
            SettingItem item = Data;
            if (item.MeterID == null || item.ValueName == null || item.SourceAddress == null)
            {
                MessageBox.Show(Resources.msg_ParamsIsNotSet, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
                return;
            }
            if (Items == null) return;
            // The edited item itself may keep its meter id.
            var same_item = Items.FirstOrDefault(n => n.MeterID == item.MeterID && n.SourceAddress == item.SourceAddress);
            if (same_item != null && same_item != Source)
            {
                MessageBox.Show(string.Format(Resources.msg_MeterIDIsUsed, item.MeterID), Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}
