/*
 * Observable collection that ignores inserts of items it already contains and clears by removing
 * items one at a time, so each removal raises its own notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace MdbHistoryBrowser.Models
{
    public class FixupCollection<T> : ObservableCollection<T>
    {
        protected override void ClearItems()
        {
            new List<T>(this).ForEach(t => Remove(t));
        }

        protected override void InsertItem(int index, T item)
        {
            if (!Contains(item))
            {
                base.InsertItem(index, item);
            }
        }
    }
}
