using System;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.CaptionManager
{
    /// <summary>
    /// Edits when a caption action runs: an offset in seconds or in percent of the element.
    /// </summary>
    public class OffsetValueEditor : Form
    {
        private readonly NumericUpDown offsetUpDown = new NumericUpDown { Minimum = 0, Maximum = 100000, Dock = DockStyle.Fill };
        private readonly RadioButton secondsRadio = new RadioButton { Text = "Seconds", Checked = true, AutoSize = true };
        private readonly RadioButton percentRadio = new RadioButton { Text = "Percent", AutoSize = true };

        public OffsetValueEditor()
        {
            Text = "Offset";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(260, 110);

            var types = new FlowLayoutPanel { Dock = DockStyle.Fill };
            types.Controls.AddRange(new Control[] { secondsRadio, percentRadio });
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.Controls.Add(new Label { Text = "Offset", AutoSize = true }, 0, 0);
            table.Controls.Add(offsetUpDown, 1, 0);
            table.Controls.Add(types, 1, 1);
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        public int TimeOffset
        {
            get { return (int)offsetUpDown.Value; }
            set { offsetUpDown.Value = Math.Max(offsetUpDown.Minimum, Math.Min(offsetUpDown.Maximum, value)); }
        }

        public bool OffsetTypeSeconds
        {
            get { return secondsRadio.Checked; }
            set { secondsRadio.Checked = value; percentRadio.Checked = !value; }
        }
    }
}
