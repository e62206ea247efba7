using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Puts a list of names in the order the user chooses.
    /// </summary>
    public partial class ItemSorterForm : Form
    {
        public ItemSorterForm(List<string> items)
        {
            InitializeComponent();
            itemsListBox.Items.AddRange(items.ToArray());
        }

        public List<string> GetSortedItems()
        {
            return itemsListBox.Items.Cast<string>().ToList();
        }

        private void upButton_Click(object sender, EventArgs e)
        {
            MoveSelected(-1);
        }

        private void downButton_Click(object sender, EventArgs e)
        {
            MoveSelected(1);
        }

        private void MoveSelected(int shift)
        {
            int index = itemsListBox.SelectedIndex;
            if (index < 0 || index + shift < 0 || index + shift >= itemsListBox.Items.Count)
                return;
            object item = itemsListBox.Items[index];
            itemsListBox.Items.RemoveAt(index);
            itemsListBox.Items.Insert(index + shift, item);
            itemsListBox.SelectedIndex = index + shift;
        }
    }
}
