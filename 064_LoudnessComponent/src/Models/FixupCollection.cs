using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LoudnessComponent.Models
{
    public class FixupCollection<T> : ObservableCollection < T >
    {
        /// <summary>
        /// Items are removed one by one so that each removal raises a change event naming the item.
        /// A plain clear would report a reset with no items, and the inverse links would be left
        /// set.
        /// </summary>
        protected override void ClearItems()
        {
            // Copy the collection first because it will be modified by
            // the base class but we still need to know which items to fix-up.
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            // Adding an item that is already present is ignored, so fixups running in both
            // directions cannot create duplicates.
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
