using System.Windows.Forms;
using D3API.Common.Tunable;
using Solrovan;

namespace D3API.Common.Forms
{
    /// <summary>
    /// Edits an object in its settings editor (TunableHelpers: its EditorAttribute, or a property
    /// grid) under a title field (TitleText: the label, TitleValue: the text); the object is
    /// edited in place.
    /// </summary>
    public class EditProp : Form
    {
        private readonly Label _titleLabel = new Label { Left = 8, Top = 11, AutoSize = true };
        private readonly TextBox _title = new TextBox { Top = 8, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };

        public EditProp(object edited)
        {
            ClientSize = new System.Drawing.Size(500, 500);
            _title.Left = 120;
            _title.Width = ClientSize.Width - 128;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            var area = new Panel { Top = 36, Left = 0, Width = ClientSize.Width, Height = ClientSize.Height - 36 - buttons.Height, Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            var editor = TunableHelpers.CreateEditorForDataObject(edited);
            var control = editor as Control;
            if (control != null)
            {
                control.Dock = DockStyle.Fill;
                area.Controls.Add(control);
                editor.TunableSettings = edited;
            }
            Controls.AddRange(new Control[] { _titleLabel, _title, area, buttons });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public string TitleText
        {
            get { return _titleLabel.Text; }
            set { _titleLabel.Text = value; }
        }

        public string TitleValue
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }
    }
}
