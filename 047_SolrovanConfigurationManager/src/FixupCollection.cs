/*
 * An ObservableCollection that ignores items it already holds and clears one item at a time, so
 * each removal reports the item it removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solrovan.ConfigurationManager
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
                base.InsertItem(index, item);
        }
    }
}
