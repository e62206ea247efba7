/*
 * Rebuilds its items each time it opens, from the DataGridView it was opened on. It adds one
 * checkable item per column, in display order, and each item's Tag holds the column it shows or
 * hides. Columns with a blank header or one starting with "~" get no item. The menu stays closed
 * when the source is not a grid or no item is left.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MediaPlanner
{
	/// <summary>
	///     Context menu for showing and hiding columns of the DataGridView it is attached to
	/// </summary>
	internal class DataGridViewColumnSelector : ContextMenuStrip
	{
		public DataGridViewColumnSelector()
		{
			Renderer = new ToolStripProfessionalRenderer(new ColorTable());
		}

		protected override void OnOpening(CancelEventArgs e)
		{
			DataGridView gridView = SourceControl as DataGridView;
			if (gridView == null)
			{
				e.Cancel = true;
				return;
			}
			List<DataGridViewColumn> columns = new List<DataGridViewColumn>(gridView.Columns.Count);
			foreach (DataGridViewColumn column in gridView.Columns)
			{
				columns.Add(column);
			}
			// Sorting by DisplayIndex makes the menu follow the order the user sees after moving
			// columns.
			columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
			Items.Clear();
			foreach (DataGridViewColumn column in columns)
			{
				string header = column.HeaderText.Trim();
				if (header == "" || header.StartsWith("~"))
				{
					continue;
				}
				// CheckOnClick flips Checked before Click fires, so the column takes the item's
				// new state.
				ToolStripMenuItem menuItem = new ToolStripMenuItem(header, null, (sender, args) =>
				{
					var clickedItem = (ToolStripMenuItem) sender;
					((DataGridViewColumn) clickedItem.Tag).Visible = clickedItem.Checked;
				});
				menuItem.Checked = column.Visible;
				menuItem.CheckOnClick = true;
				menuItem.Tag = column;
				Items.Add(menuItem);
			}
			e.Cancel = Items.Count == 0;
			base.OnOpening(e);
		}

		private class ColorTable : ProfessionalColorTable
		{
			public override Color CheckBackground
			{
				get { return SystemColors.Info; }
			}

			public override Color CheckSelectedBackground
			{
				get { return SystemColors.ControlLight; }
			}
		}
	}
}
