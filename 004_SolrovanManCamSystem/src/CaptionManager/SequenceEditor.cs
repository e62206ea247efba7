using System;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CaptionManager
{
    /// <summary>
    /// Edits the criteria of a caption rule in place on OK: the element and block user
    /// attributes (name=value), the group and the priority. The media and block types and the
    /// actions are set in the rules dialog.
    /// </summary>
    public class SequenceEditor : Form
    {
        private readonly TitrationActionSequence sequence;
        private readonly TextBox elementAttributeBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox blockAttributeBox = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox groupBox = new TextBox { Dock = DockStyle.Fill };
        private readonly NumericUpDown priorityUpDown = new NumericUpDown { Minimum = 0, Maximum = 1000, Dock = DockStyle.Fill };

        public SequenceEditor(TitrationActionSequence sequence)
        {
            this.sequence = sequence;

            Text = "Rule";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ClientSize = new System.Drawing.Size(360, 170);

            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            AddRow(table, 0, "Element attribute", elementAttributeBox);
            AddRow(table, 1, "Block attribute", blockAttributeBox);
            AddRow(table, 2, "Group", groupBox);
            AddRow(table, 3, "Priority", priorityUpDown);

            var okButton = new Button { Text = "OK" };
            okButton.Click += OnOk;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(table);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            elementAttributeBox.Text = sequence.ElementUserAttribute;
            blockAttributeBox.Text = sequence.BlockUserAttribute;
            groupBox.Text = sequence.Group;
            priorityUpDown.Value = Math.Max(0, Math.Min(1000, sequence.Priority));
        }

        private static void AddRow(TableLayoutPanel table, int row, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            table.Controls.Add(control, 1, row);
        }

        private void OnOk(object sender, EventArgs e)
        {
            sequence.ElementUserAttribute = elementAttributeBox.Text.Trim();
            sequence.BlockUserAttribute = blockAttributeBox.Text.Trim();
            sequence.Group = groupBox.Text.Trim();
            sequence.Priority = (int)priorityUpDown.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
