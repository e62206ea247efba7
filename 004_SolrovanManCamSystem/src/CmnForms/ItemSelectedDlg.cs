/*
 * Shows a checklist of named items, pre-checks those whose Id appears in a given list, and returns
 * the checked ones as item objects once the dialog closes. The constructor fills the list through
 * UpdateItemsList. SelectedItems maps each checked name back to the first available item with that
 * name, so items are matched by Id going in but by Name coming out. When multiselect is false,
 * OnItemCheck keeps at most one item checked.
 */
using Solrovan.ManCamSystem.Objects;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.CmnForms
{
    public partial class ItemSelectedDlg : Form
    {
        private bool multiselect;
        private List<ICustomItem> availableItems;
        public string Title
        {
            get { return this.ElemsLabel.Text; }
            set { ElemsLabel.Text = value; }
        }

        public string MainTitle
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        public List<ICustomItem> SelectedItems
        {
            get
            {
                List<ICustomItem> items = new List<ICustomItem>();
                foreach (object item in this.CheckedItems.CheckedItems)
                {
                    ICustomItem selectedItem = availableItems.Find((ICustomItem it) => { return it.Name == item.ToString(); });
                    // item can be null when user makes a double click on a empty item in the checked listbox
                    if (selectedItem != null)
                    {
                        items.Add(selectedItem);
                    }
                }
                return items;
            }
        }

        public ItemSelectedDlg(List<ICustomItem> availableItems, List<ICustomItem> selectedItems, bool multiselect)
        {
            InitializeComponent();
            this.availableItems = availableItems;
            this.multiselect = multiselect;
            // multiselect is assigned before filling because the SetItemChecked calls in
            // UpdateItemsList raise ItemCheck; in single-select mode only the last pre-checked
            // item stays checked.
            UpdateItemsList(availableItems, selectedItems);
        }

        private void UpdateItemsList(List<ICustomItem> availableItems, List<ICustomItem> checkedItems)
        {
            foreach (ICustomItem item in availableItems)
            {       
                int itemIndex = CheckedItems.Items.Add(item.Name);
                if (checkedItems.Exists((checkedItem) => { return checkedItem.Id == item.Id; }))
                {
                    CheckedItems.SetItemChecked(itemIndex, true);
                }            
            }          
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the clicked item's state changes, so clearing every box here
            // and then letting the pending new value apply leaves just the clicked item checked.
            if (!this.multiselect && CheckedItems.CheckedItems.Count > 0)
            {
                // Detached while clearing so each SetItemChecked call does not re-enter this
                // handler.
                CheckedItems.ItemCheck -= OnItemCheck;

                for (int i = 0; i < CheckedItems.Items.Count; i++)
                {
                    CheckedItems.SetItemChecked(i, false);
                }

                CheckedItems.ItemCheck += OnItemCheck;
            }
        }
    }
}
