using System.Drawing;
using System.Windows.Forms;

namespace RouterManualControl.CustomForms
{
    /// <summary>
    /// Shows a text the user can read and copy but not change.
    /// </summary>
    public class StaticFieldView : Form
    {
        public StaticFieldView(string text)
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 300);

            TextBox field = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Text = text,
                Location = new Point(12, 12),
                Size = new Size(276, 247),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
            };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(213, 267), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { field, ok });
            AcceptButton = ok;
            CancelButton = ok;
        }
    }
}
