using System;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects.Driver;

namespace Solrovan.ManCamSystem.CameraControl.Presets
{
    /// <summary>
    /// Names a preset of a camera; on OK the preset takes the name (the camera then stores its
    /// current position in it).
    /// </summary>
    public class PresetItemEditor : Form
    {
        private readonly IDevicePreset preset;
        private readonly TextBox nameBox = new TextBox { Dock = DockStyle.Fill };

        public PresetItemEditor(ICamera camera, IDevicePreset preset)
        {
            this.preset = preset;

            Text = camera == null ? "Preset" : "Preset of " + camera.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(320, 70);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new Label { Text = "Name", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            table.Controls.Add(nameBox, 1, 0);
            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            nameBox.Text = preset.Name;
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (nameBox.Text.Trim().Length == 0)
            {
                nameBox.Focus();
                return;
            }
            preset.Name = nameBox.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
