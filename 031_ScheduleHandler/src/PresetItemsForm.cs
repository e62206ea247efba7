using System.Collections.Generic;
using System.Windows.Forms;
using Solrovan;
using Solrovan.Sys;

namespace ScheduleHandler
{
    /// <summary>
    /// Lets the user pick one of the presets stored under a node of the media database's data
    /// tree table (PresetItem: the node picked, null when none).
    /// </summary>
    public class PresetItemsForm : Form
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, DisplayMember = "StrId" };

        public PresetItemsForm(string root_node)
        {
            Text = "Presets";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(300, 300);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (var item in MdbEngine.GetDataTreeTable()?.GetChildren(root_node) ?? new List<DataTreeItem>())
                _list.Items.Add(item);
        }

        public DataTreeItem PresetItem => _list.SelectedItem as DataTreeItem;
    }
}
