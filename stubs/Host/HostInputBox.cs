// Stand-in for the host's own ways of choosing what an action works on (a selected media item,
// an import source): the user types it.
using System.Windows.Forms;

namespace Host
{
    public static class HostInputBox
    {
        /// <summary>
        /// The typed text, or null when the user cancels.
        /// </summary>
        public static string Ask(IWin32Window owner, string title, string prompt, string text)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(320, 90) })
            {
                var box = new TextBox { Text = text, Left = 12, Top = 30, Width = 296 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 152, Top = 58 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 233, Top = 58 };
                form.Controls.AddRange(new Control[] { new Label { Text = prompt, Left = 12, Top = 9, AutoSize = true }, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(owner) == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
