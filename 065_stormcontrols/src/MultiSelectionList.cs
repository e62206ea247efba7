using System;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Checked list of values with an "All" node on top and OK / Cancel buttons below. Checking
    /// "All" checks or clears every value; checking values keeps "All" checked only while every
    /// value is checked.
    /// </summary>
    public class MultiSelectionList : UserControl
    {
        private readonly TreeView tree = new TreeView();
        private readonly TreeNode allNode = new TreeNode();
        private readonly Button okButton = new Button();
        private readonly Button cancelButton = new Button();

        /// <summary>While set, checking a node does not touch the other nodes.</summary>
        public bool IgnoreAfterCheck;

        public event EventHandler OkClick;

        public event EventHandler CancelClick;

        public MultiSelectionList()
        {
            tree.CheckBoxes = true;
            tree.ShowRootLines = false;
            tree.ShowLines = false;
            tree.Dock = DockStyle.Fill;
            allNode.Text = Resources.Str_Filter_All;
            tree.Nodes.Add(allNode);
            tree.AfterCheck += tree_AfterCheck;

            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 30 };
            okButton.Text = "OK";
            cancelButton.Text = "Cancel";
            okButton.Click += (s, e) => OkClick?.Invoke(this, EventArgs.Empty);
            cancelButton.Click += (s, e) => CancelClick?.Invoke(this, EventArgs.Empty);
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);

            Controls.Add(tree);
            Controls.Add(buttons);
        }

        public TreeView Tree => tree;

        public TreeNode AllNode => allNode;

        /// <summary>Removes every value node; the "All" node stays.</summary>
        public void Clear()
        {
            tree.Nodes.Clear();
            tree.Nodes.Add(allNode);
        }

        private void tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (IgnoreAfterCheck)
                return;
            IgnoreAfterCheck = true;
            try
            {
                if (e.Node == allNode)
                {
                    foreach (TreeNode node in tree.Nodes)
                        node.Checked = allNode.Checked;
                }
                else
                {
                    bool all = true;
                    foreach (TreeNode node in tree.Nodes)
                        if (node != allNode && !node.Checked)
                            all = false;
                    allNode.Checked = all;
                }
            }
            finally
            {
                IgnoreAfterCheck = false;
            }
        }
    }
}
