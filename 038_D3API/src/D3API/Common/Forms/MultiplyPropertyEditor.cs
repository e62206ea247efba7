using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace D3API.Common.Forms
{
    /// <summary>
    /// Edits several settings objects in one dialog: a page with a property grid for each, titled
    /// with the object's title. The grids change the objects themselves, so callers hand in
    /// copies and keep them only when the dialog ends with OK.
    /// </summary>
    public class MultiplyPropertyEditor : Form
    {
        private readonly TabControl pages = new TabControl();

        public MultiplyPropertyEditor()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 480);

            pages.Location = new Point(0, 0);
            pages.Size = new Size(420, 440);
            pages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(252, 448), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(333, 448), Size = new Size(75, 23), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            Controls.AddRange(new Control[] { pages, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// One page per settings object; invisible ones get none.
        /// </summary>
        public void Tune(List<ISettingsObject> settings)
        {
            pages.TabPages.Clear();
            foreach (ISettingsObject item in settings)
            {
                SettingsObject titled = item as SettingsObject;
                if (titled != null && titled.State == SettingsObjectStates.Invisible)
                    continue;
                TabPage page = new TabPage(titled != null ? titled.Title : item.Settings.ToString());
                page.Controls.Add(new System.Windows.Forms.PropertyGrid { Dock = DockStyle.Fill, SelectedObject = item.Settings });
                pages.TabPages.Add(page);
            }
        }
    }
}
