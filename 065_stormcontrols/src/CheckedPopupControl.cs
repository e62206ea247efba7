/*
 * Adapts a MultiSelectionList into a filter popup for one grid column: Update adds a tree node per
 * value, ticking those already filtered, and Fill turns checked nodes back into the column's
 * filters. OK and Cancel clicks are raised again as Applied and Hidden, with this control as
 * sender.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using storm.controls;
using System.Drawing;

namespace storm.controls
{
	public class CheckedPopupControl : IGridPopupControl, IDisposable
	{
		private readonly MultiSelectionList multiList;

		public CheckedPopupControl()
		{
			multiList = new MultiSelectionList();
			multiList.Dock = DockStyle.Fill;
			multiList.OkClick += new EventHandler(multiList_OkClick);
			multiList.CancelClick += new EventHandler(multiList_CancelClick);
		}

		private void multiList_CancelClick(object sender, EventArgs e)
		{
			if (Hidden != null)
				Hidden(this, EventArgs.Empty);
		}

		private void multiList_OkClick(object sender, EventArgs e)
		{
			if (Applied != null)
				Applied(this, EventArgs.Empty);
		}

		public Size GetPreferredSize(Size proposedSize)
		{
			return new Size(180, 300);
		}

		public void Clear()
		{
			multiList.Clear();
		}

        /// <summary>
        /// Update only adds nodes, so nodes from an earlier call stay unless Clear runs first;
        /// valueMap needs an entry for every value or its indexer throws.
        /// </summary>
        public void Update(DataGridViewEx grid, string prop, IList<object> values, Dictionary<object, string> valueMap, bool hasBlanks, bool all)
		{
			multiList.IgnoreAfterCheck = true;

			if (hasBlanks)
			{
				// The blanks node carries a null Tag, matching the null passed to HasFilter, so
				// Fill later adds a null filter for it.
				TreeNode node = new TreeNode();
				node.Text = Resources.Str_Filter_Blanks;
				node.Tag = null;
				if (grid.HasFilter(prop, null) || all)
					node.Checked = true;
				multiList.Tree.Nodes.Add(node);
			}

			foreach (object value in values)
			{
				TreeNode node = new TreeNode();
				node.Text = valueMap[value];
				node.Tag = value;
				if (grid.HasFilter(prop, value) || all)
					node.Checked = true;
				multiList.Tree.Nodes.Add(node);
			}

			multiList.AllNode.Checked = all;
			multiList.IgnoreAfterCheck = false;
		}

		public void Fill(DataGridViewEx grid, DataGridViewHeaderCellEx cell)
		{
			if (multiList.AllNode.Checked)
				grid.RemoveFilters(cell.OwningColumn.DataPropertyName);
			else
			{
				// Filters are rebuilt from scratch; with Blanks and value 5 checked the column
				// gets AddFilter(prop, null) and AddFilter(prop, 5), while AllNode itself is
				// skipped.
				grid.RemoveFilters(cell.OwningColumn.DataPropertyName);
				foreach (TreeNode node in multiList.Tree.Nodes)
					if (node != multiList.AllNode && node.Checked)
						grid.AddFilter(cell.OwningColumn.DataPropertyName, node.Tag);
			}
		}

		public Control Control
		{
			get { return multiList; }
		}
		
		#region IGridPopupControlEvents Members

		public event EventHandler Hidden;

		public event EventHandler Applied;

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			multiList.Dispose();
		}

		#endregion

	}
}
