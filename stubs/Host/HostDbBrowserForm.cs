// Stand-in for the native host's media database category browser: a media type and a category.
using System;
using System.Linq;
using System.Windows.Forms;
using Solrovan;

namespace Host
{
    public class HostDbBrowserForm : Form
    {
        private readonly ComboBox _type = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 90, Top = 12, Width = 200 };
        private readonly TextBox _category = new TextBox { Left = 90, Top = 42, Width = 200 };

        public HostDbBrowserForm(MediaType selected_type, string category)
        {
            Text = "Media database categories";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(302, 110);
            _type.Items.AddRange(Enum.GetValues(typeof(MediaType)).Cast<object>().Distinct().ToArray());
            _type.SelectedItem = selected_type;
            _category.Text = category;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 134, Top = 76 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 215, Top = 76 };
            Controls.AddRange(new Control[] { new Label { Text = "Media type:", Left = 12, Top = 15, AutoSize = true }, _type,
                new Label { Text = "Category:", Left = 12, Top = 45, AutoSize = true }, _category, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public MediaType SelectedType => _type.SelectedItem is MediaType ? (MediaType)_type.SelectedItem : default(MediaType);
        public string Category => _category.Text;
    }
}
