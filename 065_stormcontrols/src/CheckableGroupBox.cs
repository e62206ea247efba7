using System;
using System.Drawing;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Group box whose caption is a check box; the controls inside are enabled only while it is
    /// checked.
    /// </summary>
    public class CheckableGroupBox : GroupBox
    {
        private readonly CheckBox checkBox = new CheckBox();

        public event EventHandler CheckedChanged;

        public CheckableGroupBox()
        {
            checkBox.AutoSize = true;
            checkBox.Location = new Point(8, 0);
            checkBox.CheckedChanged += (s, e) =>
            {
                UpdateChildren();
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            };
            Controls.Add(checkBox);
            UpdateChildren();
        }

        public bool Checked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }

        public override string Text
        {
            get { return checkBox?.Text ?? base.Text; }
            set
            {
                base.Text = string.Empty;
                if (checkBox != null)
                    checkBox.Text = value;
            }
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != checkBox)
                e.Control.Enabled = checkBox.Checked;
        }

        private void UpdateChildren()
        {
            foreach (Control control in Controls)
                if (control != checkBox)
                    control.Enabled = checkBox.Checked;
        }
    }
}
