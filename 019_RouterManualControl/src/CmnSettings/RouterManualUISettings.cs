using System;
using System.Drawing;
using System.Windows.Forms;

namespace RouterManualControl.CmnSettings
{
    /// <summary>
    /// The manual control window's own view settings: which grid stands on the left. OK writes
    /// the choice into the settings it was given.
    /// </summary>
    public class RouterManualUISettings : Form
    {
        private readonly MatrixUISettings uiSettings;
        private readonly RadioButton axiaToSynapse = new RadioButton();
        private readonly RadioButton synapseToAxia = new RadioButton();

        public RouterManualUISettings(MatrixUISettings settings)
        {
            uiSettings = settings;

            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(260, 110);

            axiaToSynapse.Text = "Axia -> Synapse";
            axiaToSynapse.Location = new Point(12, 12);
            axiaToSynapse.Size = new Size(236, 20);
            synapseToAxia.Text = "Synapse -> Axia";
            synapseToAxia.Location = new Point(12, 38);
            synapseToAxia.Size = new Size(236, 20);
            axiaToSynapse.Checked = settings.ViewDirection == MainPanelViewDirection.AxiaToSynapse;
            synapseToAxia.Checked = !axiaToSynapse.Checked;

            Button ok = new Button { Text = "OK", Location = new Point(92, 78), Size = new Size(75, 23) };
            ok.Click += OkButton_Click;
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 78), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { axiaToSynapse, synapseToAxia, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            uiSettings.ViewDirection = axiaToSynapse.Checked ? MainPanelViewDirection.AxiaToSynapse : MainPanelViewDirection.SynapseToAxia;
            DialogResult = DialogResult.OK;
        }
    }
}
