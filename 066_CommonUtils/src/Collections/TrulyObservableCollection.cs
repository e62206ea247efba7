using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace CommonUtils.Collections
{
    /// <summary>
    /// An ObservableCollection that also reports a change of any item's property, as a Replace of
    /// that item, so views bound to the collection see edits made inside the items.
    /// </summary>
    public class TrulyObservableCollection<T> : ObservableCollection<T> where T : INotifyPropertyChanged
    {
        public TrulyObservableCollection()
        {
        }

        public TrulyObservableCollection(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (item != null)
                item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            if (old != null)
                old.PropertyChanged -= ItemPropertyChanged;
            base.SetItem(index, item);
            if (item != null)
                item.PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            var old = this[index];
            if (old != null)
                old.PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this)
                if (item != null)
                    item.PropertyChanged -= ItemPropertyChanged;
            base.ClearItems();
        }

        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var index = IndexOf((T)sender);
            if (index < 0)
                return;
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, sender, sender, index));
        }
    }
}
