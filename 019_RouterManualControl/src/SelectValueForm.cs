using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MatrixTypes;
using RouterManualControl.Properties;

namespace RouterManualControl
{
    /// <summary>
    /// Lets the user pick one item (a preset, a macro) from a list of their names.
    /// </summary>
    public class SelectValueForm : Form
    {
        private readonly ListBox valuesList = new ListBox();
        private readonly Label valuesLabel = new Label();

        public SelectValueForm(IEnumerable<ICustomItem> items)
        {
            Text = Resources.RequestToSelect;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(300, 330);

            valuesLabel.Location = new Point(12, 9);
            valuesLabel.Size = new Size(276, 18);
            valuesList.Location = new Point(12, 30);
            valuesList.Size = new Size(276, 255);
            valuesList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            valuesList.DisplayMember = "UserName";
            foreach (ICustomItem item in items)
                valuesList.Items.Add(item);
            valuesList.DoubleClick += (s, e) => { if (valuesList.SelectedItem != null) DialogResult = DialogResult.OK; };

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(132, 295), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(213, 295), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { valuesLabel, valuesList, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// What the list is of, shown above it.
        /// </summary>
        public string ValuesName
        {
            get { return valuesLabel.Text; }
            set { valuesLabel.Text = value; }
        }

        /// <summary>
        /// The chosen item (null when none); setting it preselects that item.
        /// </summary>
        public object SelectedObject
        {
            get { return valuesList.SelectedItem; }
            set { valuesList.SelectedItem = value; }
        }
    }
}
