using System;
using System.Windows.Forms;

namespace D3API.Common.Forms
{
    /// <summary>
    /// Asks for a name (StringName). OK closes it only when every OnCheckString handler takes the
    /// text.
    /// </summary>
    public class EditStringItemForm : Form
    {
        public enum EditType
        {
            Create,
        }

        private readonly TextBox _text = new TextBox { Left = 12, Top = 12, Width = 260 };

        public event CheckString OnCheckString;

        public EditStringItemForm()
        {
            Text = "Name";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(284, 76);
            var ok = new Button { Text = "OK", Left = 116, Top = 42 };
            var cancel = new Button { Text = "Cancel", Left = 197, Top = 42, DialogResult = DialogResult.Cancel };
            ok.Click += OnOk;
            Controls.AddRange(new Control[] { _text, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string StringName
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        private void OnOk(object sender, EventArgs e)
        {
            if (OnCheckString != null)
                foreach (CheckString check in OnCheckString.GetInvocationList())
                    if (!check(StringName, EditType.Create))
                        return;
            DialogResult = DialogResult.OK;
        }
    }
}
