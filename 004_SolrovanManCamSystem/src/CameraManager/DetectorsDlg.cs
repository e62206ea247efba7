using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CameraManager
{
    /// <summary>
    /// Edits the list of detectors the scenes can use (name, the signal detector's channel id,
    /// microphone or player); on OK the manager holds the rows as its detectors, keeping the
    /// detectors that stay.
    /// </summary>
    public class DetectorsDlg : Form
    {
        private readonly DetectorManager manager;
        private readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, RowHeadersVisible = true, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };

        public DetectorsDlg(DetectorManager manager)
        {
            this.manager = manager;

            Text = "Detectors";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(480, 300);

            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(grid);
            Controls.Add(buttons);
            CancelButton = cancelButton;

            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Name" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Detector id" });
            grid.Columns.Add(new DataGridViewComboBoxColumn { HeaderText = "Type", DataSource = Enum.GetValues(typeof(DetectorType)), ValueType = typeof(DetectorType) });

            foreach (DeviceDetector detector in manager.Detectors.OfType<DeviceDetector>())
            {
                int index = grid.Rows.Add(detector.Name, detector.DetectorId, detector.DetectorType);
                grid.Rows[index].Tag = detector;
            }
        }

        private void OnOk(object sender, EventArgs e)
        {
            grid.EndEdit();
            var kept = new System.Collections.Generic.List<ICustomItem>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                string detectorId = Convert.ToString(row.Cells[1].Value).Trim();
                if (detectorId.Length == 0)
                    continue;

                var detector = row.Tag as DeviceDetector ?? new DeviceDetector();
                detector.Name = Convert.ToString(row.Cells[0].Value).Trim();
                detector.DetectorId = detectorId;
                detector.DetectorType = row.Cells[2].Value is DetectorType ? (DetectorType)row.Cells[2].Value : DetectorType.Microphone;
                kept.Add(detector);
            }

            foreach (var removed in manager.Detectors.Except(kept).ToList())
                manager.RemoveDetector(removed);
            foreach (var added in kept.Except(manager.Detectors).ToList())
                manager.AddDetector(added);
            DialogResult = DialogResult.OK;
        }
    }
}
