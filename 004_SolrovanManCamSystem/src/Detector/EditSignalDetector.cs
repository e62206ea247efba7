using System;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects;
using Solrovan.SolrovanMedia;

namespace Solrovan.ManCamSystem.Detector
{
    /// <summary>
    /// Edits a signal detector in place on OK: its name and id, the recorder device it listens
    /// to, the two level thresholds and the response period, the band, the channels, the GPI
    /// input and the test mode.
    /// </summary>
    public class EditSignalDetector : Form
    {
        private readonly DeviceDetector detector;
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox idBox = new TextBox { Dock = DockStyle.Fill };
        private readonly ComboBox deviceBox = new ComboBox { Dock = DockStyle.Fill };
        private readonly ComboBox typeBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly NumericUpDown topLevel = new NumericUpDown { Minimum = -100, Maximum = 0, Dock = DockStyle.Fill };
        private readonly NumericUpDown bottomLevel = new NumericUpDown { Minimum = -100, Maximum = 0, Dock = DockStyle.Fill };
        private readonly NumericUpDown period = new NumericUpDown { Minimum = 0, Maximum = 100000, Dock = DockStyle.Fill };
        private readonly NumericUpDown lowFreq = new NumericUpDown { Minimum = 0, Maximum = 24000, Dock = DockStyle.Fill };
        private readonly NumericUpDown highFreq = new NumericUpDown { Minimum = 0, Maximum = 24000, Dock = DockStyle.Fill };
        private readonly CheckBox leftChannel = new CheckBox { Text = "Left", AutoSize = true };
        private readonly CheckBox rightChannel = new CheckBox { Text = "Right", AutoSize = true };
        private readonly CheckBox useGpi = new CheckBox { Text = "Use GPI", AutoSize = true };
        private readonly TextBox gpiNameBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox gpiBitBox = new TextBox { Dock = DockStyle.Fill };
        private readonly CheckBox testMode = new CheckBox { Text = "Test mode", AutoSize = true };

        public EditSignalDetector(DeviceDetector detector)
        {
            this.detector = detector;

            Text = "Signal detector";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(400, 470);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            int row = 0;
            AddRow(table, row++, "Name", nameBox);
            AddRow(table, row++, "Id", idBox);
            AddRow(table, row++, "Type", typeBox);
            AddRow(table, row++, "Recorder device", deviceBox);
            AddRow(table, row++, "Top level, dB", topLevel);
            AddRow(table, row++, "Bottom level, dB", bottomLevel);
            AddRow(table, row++, "Response period, ms", period);
            AddRow(table, row++, "Low frequency, Hz", lowFreq);
            AddRow(table, row++, "High frequency, Hz", highFreq);
            var channels = new FlowLayoutPanel { Dock = DockStyle.Fill };
            channels.Controls.AddRange(new Control[] { leftChannel, rightChannel });
            AddRow(table, row++, "Channels", channels);
            AddRow(table, row++, "", useGpi);
            AddRow(table, row++, "GPI name", gpiNameBox);
            AddRow(table, row++, "GPI bit", gpiBitBox);
            AddRow(table, row++, "", testMode);

            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            typeBox.DataSource = Enum.GetValues(typeof(DetectorType));
            var dmManager = SolrovanEnvironment.DmManagerImpl;
            if (dmManager != null)
            {
                foreach (IDmDeviceInfo info in dmManager.GetMediaDevicesInfo())
                {
                    if (info.IsRecorder)
                        deviceBox.Items.Add(info.Id);
                }
            }

            nameBox.Text = detector.Name;
            idBox.Text = detector.DetectorId;
            typeBox.SelectedItem = detector.DetectorType;
            deviceBox.Text = detector.ResDeviceId;
            topLevel.Value = Clamp(topLevel, detector.TopLevelValue);
            bottomLevel.Value = Clamp(bottomLevel, detector.BottomLevelValue);
            period.Value = Clamp(period, detector.BottomLevelResponsePeriod);
            lowFreq.Value = Clamp(lowFreq, detector.LowFreq);
            highFreq.Value = Clamp(highFreq, detector.HighFreq);
            leftChannel.Checked = detector.UsingLeftChannel;
            rightChannel.Checked = detector.UsingRightChannel;
            useGpi.Checked = detector.UseGpi;
            gpiNameBox.Text = detector.GpiName;
            gpiBitBox.Text = detector.GpiBit.HasValue ? detector.GpiBit.Value.ToString() : string.Empty;
            testMode.Checked = detector.TestMode;
        }

        private static decimal Clamp(NumericUpDown box, double value)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, (decimal)value));
        }

        private static void AddRow(TableLayoutPanel table, int row, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        private void OnOk(object sender, EventArgs e)
        {
            int bit = 0;
            if (gpiBitBox.Text.Trim().Length > 0 && !int.TryParse(gpiBitBox.Text.Trim(), out bit))
            {
                gpiBitBox.Focus();
                return;
            }

            detector.Name = nameBox.Text.Trim();
            detector.DetectorId = idBox.Text.Trim();
            detector.DetectorType = (DetectorType)typeBox.SelectedItem;
            detector.ResDeviceId = deviceBox.Text.Trim();
            detector.TopLevelValue = (int)topLevel.Value;
            detector.BottomLevelValue = (int)bottomLevel.Value;
            detector.BottomLevelResponsePeriod = (double)period.Value;
            detector.LowFreq = (int)lowFreq.Value;
            detector.HighFreq = (int)highFreq.Value;
            detector.UsingLeftChannel = leftChannel.Checked;
            detector.UsingRightChannel = rightChannel.Checked;
            detector.UseGpi = useGpi.Checked;
            detector.GpiName = gpiNameBox.Text.Trim();
            detector.GpiBit = gpiBitBox.Text.Trim().Length > 0 ? (int?)bit : null;
            detector.TestMode = testMode.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
