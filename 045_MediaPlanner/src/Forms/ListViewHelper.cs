using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MediaPlanner.Forms
{
    /// <summary>
    /// Reads the objects behind the items of a list view with check boxes.
    /// </summary>
    public static class ListViewHelper<T>
    {
        /// <summary>
        /// The Tag objects of the checked items, in list order.
        /// </summary>
        public static List<T> GetSelectedItems(ListView.ListViewItemCollection items)
        {
            List<T> result = new List<T>();
            foreach (ListViewItem item in items)
            {
                if (item.Checked)
                    result.Add((T)item.Tag);
            }
            return result;
        }
    }
}
