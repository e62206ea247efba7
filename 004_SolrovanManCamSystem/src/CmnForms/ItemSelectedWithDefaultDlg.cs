/*
 * Works like the plain item-selection dialog, checking items whose Id is in a given list and
 * returning checked ones matched by Name, and adds a drop-down for picking one default item. The
 * drop-down holds a placeholder object at index 0 followed by every available item in order, so a
 * combo index equals the list index plus one. DefaultItem turns the placeholder back into null. In
 * single-select mode OnItemCheck keeps at most one item checked.
 */
using Solrovan.ManCamSystem.Objects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Solrovan.ManCamSystem.CmnForms
{
    public partial class ItemSelectedWithDefaultDlg : Form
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

        /// <summary>
        /// Placeholder meaning no default; DefaultItem recognises it by reference comparison, so it
        /// must stay this one instance.
        /// </summary>
        private readonly ICustomItem noneDefaultValue = new DevicePresetProxyDynamic(String.Empty);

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

        public ICustomItem DefaultItem
        {
            get
            {
                ICustomItem item = DefaultComboBox.SelectedItem as ICustomItem;
                return item == noneDefaultValue ? null : item;
            }
        }

        public ItemSelectedWithDefaultDlg(List<ICustomItem> availableItems, List<ICustomItem> selectedItems, bool multiselect, ICustomItem defaultItem = null)
        {
            InitializeComponent();
            this.availableItems = availableItems;
            this.multiselect = multiselect;
            // multiselect is set before filling, so pre-checks made while filling already pass
            // through OnItemCheck.
            UpdateItemsList(availableItems, selectedItems, defaultItem);
        }

        private void UpdateItemsList(List<ICustomItem> availableItems, List<ICustomItem> checkedItems, ICustomItem defaultItem = null)
        {
            DefaultComboBox.Items.Add(noneDefaultValue);
            foreach (ICustomItem item in availableItems)
            {       
                int itemIndex = CheckedItems.Items.Add(item.Name);
                if (checkedItems.Exists((checkedItem) => { return checkedItem.Id == item.Id; }))
                {
                    CheckedItems.SetItemChecked(itemIndex, true);
                }       
                DefaultComboBox.Items.Add(item);          
            }
            if (defaultItem == null)
            {
                DefaultComboBox.SelectedIndex = 0;
            } else
            {
                // The default is matched by Id, not by reference. Example: if its Id belongs to
                // the third available item (index 2), SelectedIndex becomes 3; an Id not found
                // among the available items falls back to the placeholder at 0.
                var defaultPreset = availableItems.FirstOrDefault(x => x.Id == defaultItem.Id);
                DefaultComboBox.SelectedIndex = defaultPreset == null ? 0 : availableItems.IndexOf(defaultPreset) + 1;
            }
        }

        private void OnItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Clears all checks before the pending check applies, since ItemCheck fires ahead of
            // the change; the handler is detached meanwhile so SetItemChecked does not re-enter
            // it.
            if (!this.multiselect && CheckedItems.CheckedItems.Count > 0)
            {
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
