/*
 * Builds a context menu on demand that mirrors the buttons, drop-down buttons and menu items of a
 * tool strip. Each time the menu opens, it is cleared and rebuilt from the ToolStrip property, so
 * it shows the current text, images and enabled and checked states. That property must be set
 * before the menu opens. Each copied item keeps its source item in Tag, and clicking a leaf copy
 * calls PerformClick on that source, so the tool strip's own handlers do the work.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MediaPlanner.Utilities;

namespace MediaPlanner
{
    public class GridContextMenu : ContextMenuStrip
    {
        private ToolStrip toolStrip;
        private System.ComponentModel.IContainer components;

        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
            set { toolStrip = value; }
        }

        protected override void OnOpening(CancelEventArgs e)
        {
            Items.Clear();

            FillToolStripItemCollection(ToolStrip.Items, Items);

            // Opening is cancelled when no tool strip item qualified, so an empty menu never
            // appears.
            e.Cancel = Items.Count == 0;

            base.OnOpening(e);
        }

        private void FillToolStripItemCollection(ToolStripItemCollection sourceCollection, ToolStripItemCollection targetCollection)
        {
            foreach (ToolStripItem item in sourceCollection)
            {
                // Only these three kinds are copied; any other item, such as a separator, is
                // skipped.
                if (!(item is ToolStripButton || item is ToolStripDropDownButton || item is ToolStripMenuItem))
                    continue;

                ToolStripMenuItem menuItem = new ToolStripMenuItem(item.Text, item.Image);
                menuItem.Enabled = item.Enabled;
                menuItem.Tag = item;

                // An item with children gets a recursive submenu instead of a click handler, so
                // only leaf copies forward clicks.
                if (item is ToolStripDropDownButton)
                {
                    FillToolStripItemCollection(((ToolStripDropDownButton)item).DropDownItems, menuItem.DropDownItems);
                }
                else if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
                {
                    FillToolStripItemCollection(((ToolStripMenuItem)item).DropDownItems, menuItem.DropDownItems);
                }
                else
                {
                    menuItem.Click += (EventHandler)((object sender, EventArgs e) =>
                    {
                        ((ToolStripItem)((ToolStripMenuItem)sender).Tag).PerformClick();
                    });
                }

                targetCollection.Add(menuItem);

                if (item is ToolStripMenuItem)
                {
                    menuItem.Checked = ((ToolStripMenuItem)item).Checked;
                    targetCollection.Add(menuItem);
                }
                else //тулбар
                {
                    menuItem.Visible = item.Visible;
                    targetCollection.Insert(0, menuItem);
                }
                menuItem.Visible = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
