using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Picks one item of a list of id and text pairs.
    /// </summary>
    public partial class SelectStringItemForm : Form
    {
        private readonly List<KeyValuePair<int, string>> items;

        public SelectStringItemForm(List<KeyValuePair<int, string>> items, int? selectedId, string caption)
        {
            InitializeComponent();
            this.items = items;
            if (caption != null)
                Text = caption;
            foreach (var item in items)
            {
                itemsListBox.Items.Add(item.Value);
                if (item.Key == selectedId)
                    itemsListBox.SelectedIndex = itemsListBox.Items.Count - 1;
            }
        }

        /// <summary>
        /// The id of the selected item, null when none is selected.
        /// </summary>
        public int? SelectedItemId
        {
            get { return itemsListBox.SelectedIndex < 0 ? (int?)null : items[itemsListBox.SelectedIndex].Key; }
        }

        private void itemsListBox_DoubleClick(object sender, EventArgs e)
        {
            if (itemsListBox.SelectedIndex >= 0)
                DialogResult = DialogResult.OK;
        }
    }
}
