using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace storm.controls
{
    /// <summary>
    /// This exported control is used to display a context menu to the user
    /// with a list of columns shown by a data grid.
    /// 
    /// This allows to user to hide/show columns. For each column in the data grid with a
    /// non-empty header text a checkbox menu item will be added to this context menu.
    /// 
    /// This allows storm applications to specifiy the ColumnSelector control in the layout xml
    /// for a data grid. Then each selected column will have a Column Selector control available.
    /// This is done in the DataGridView related code.
    /// </summary>
    internal class DataGridViewColumnSelector : ContextMenuStrip
    {
        /// <summary>
        /// Overrides only the check-mark backgrounds of the professional renderer.
        /// </summary>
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

        public DataGridViewColumnSelector() : base()
        {
            // Matches style of other StOrm menus.
            this.Renderer = new ToolStripProfessionalRenderer(new ColorTable());
        }

        /// <summary>
        /// Rebuilt on every opening, so the items reflect the grid's current columns and
        /// visibility.
        /// </summary>
        protected override void OnOpening(CancelEventArgs e)
        {
            DataGridView grid = SourceControl as DataGridView;
            // Opening is cancelled unless the menu was opened on a DataGridView.
            if (grid == null)
            {
                e.Cancel = true;
                return;
            }
            
            var copy = new List<DataGridViewColumn>(grid.Columns.Count);

            // To support the layout constraint DisplayIndex we 'sort' the menu items
            // according to the display order of the columns in the grid.
            foreach (DataGridViewColumn c in grid.Columns)
                copy.Add(c);
            copy.Sort(delegate(DataGridViewColumn a, DataGridViewColumn b) { return a.DisplayIndex.CompareTo(b.DisplayIndex); });

            this.Items.Clear();
            foreach (DataGridViewColumn c in copy)
            {
                string s = c.HeaderText.Trim();
                // Columns with an empty header, or one starting with "~", are left out and cannot
                // be toggled here.
                if (s == "" || s.StartsWith("~")) 
                {
                    continue; 
                }
                // CheckOnClick flips Checked before Click is raised, so the column's Visible
                // follows the new check state.
                ToolStripMenuItem columnItem = new ToolStripMenuItem(s, null,
                    delegate(object sender, EventArgs args) { ((DataGridViewColumn)((ToolStripMenuItem)sender).Tag).Visible = ((ToolStripMenuItem)sender).Checked; });
                columnItem.Checked = c.Visible;
                columnItem.CheckOnClick = true;
                columnItem.Tag = c;
                this.Items.Add(columnItem);
            }

            // Do not open menu if there are no items
            e.Cancel = Items.Count == 0;

            // Raises Opening after the items are built, so handlers see the final items and the
            // cancel value.
            base.OnOpening(e);
        }
    }
}
