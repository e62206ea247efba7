/*
 * Lists a grid column's filter choices as a flat TreeView: a permanent All node, an optional
 * Blanks node tagged null, and one node per value, labeled from valueMap and tagged with the
 * value. Update adds and preselects nodes while ignoreSelected is set, so only mouse or keyboard
 * selection raises Applied. Fill then turns the selected node into a grid call: All removes the
 * column's filters, any other node sets a filter on its tag.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

namespace storm.controls
{
    /// <summary>
    /// Control to be used as popup for a filter control.
    /// </summary>
    public class ComboPopupControl : IGridPopupControl, IDisposable
    {
        private TreeView tree;
        private TreeNode allNode;
        /// <summary>
        /// True through construction and Update so that selection made by code raises no Applied.
        /// </summary>
        private bool ignoreSelected = true;

        public ComboPopupControl()
        {
            tree = new TreeView();
            tree.ShowRootLines = false;
            tree.ShowLines = false;
            tree.FullRowSelect = true;

            allNode = new TreeNode();
            allNode.Text = Resources.Str_Filter_All;
            tree.Nodes.Add(allNode);

            tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);

            ignoreSelected = false;
        }

        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (ignoreSelected)
                return;
            // Only when the selection change is triggered via mouse or keyboard shall we 
            // actually apply the filtering.
            if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
                if (Applied != null)
                    Applied(this, EventArgs.Empty);
        }

        public Size GetPreferredSize(Size proposedSize)
        {
            // Fixed size; the proposed size is ignored.
            return new Size(180, 260);
        }

        public void Clear()
        {
            // Re-adds the same allNode instance, which the reference comparison in Fill relies on.
            tree.Nodes.Clear();
            tree.Nodes.Add(allNode);
        }

        public void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all)
        {
            ignoreSelected = true;
            // Nodes are appended to what the tree already holds; Clear resets it to the All node
            // before a refill.
            if (hasBlanks)
            {
                TreeNode node = new TreeNode();
                node.Text = Resources.Str_Filter_Blanks;
                node.Tag = null;
                tree.Nodes.Add(node);
                if (grid.HasFilter(prop, null))
                    tree.SelectedNode = node;
            }
            foreach (var value in values)
            {
                TreeNode node = new TreeNode();
                // A value missing from valueMap makes the indexer throw KeyNotFoundException.
                node.Text = valueMap[value]; // Want to show the (user) value, not the key
                node.Tag = value;            // But filter on the key
                tree.Nodes.Add(node);
                // With several filtered values the last match stays selected; with all set, each
                // node is selected in turn and All wins below.
                if (grid.HasFilter(prop, value) || all)
                    tree.SelectedNode = node;
            }
            if (all)
                tree.SelectedNode = allNode;
            ignoreSelected = false;
        }

        public void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell)
        {
            if (tree.SelectedNode == allNode)
                grid.RemoveFilters(cell.OwningColumn.DataPropertyName);
            else
            {
                // The Blanks node's tag is null, so SetFilter gets the same null key that
                // HasFilter checks for blanks.
                object filter = tree.SelectedNode.Tag;
                grid.SetFilter(cell.OwningColumn.DataPropertyName, filter);
            }

        }

        public Control Control
        {
            get { return tree; }
        }

        public event EventHandler Hidden;

        public event EventHandler Applied;

        protected virtual void OnHidden(EventArgs e)
        {
            if (Hidden != null)
                Hidden(this, e);
        }

        public void Dispose()
        {
            tree.Dispose();
        }
    }
}
