using System.Collections.ObjectModel;

namespace D3API.Common.Generic
{
    /// <summary>
    /// An ObservableCollection whose changes, made from any thread, are made one at a time under
    /// one lock (044's TaskBatchImpl).
    /// </summary>
    public class ThreadSafeObservableCollection<T> : ObservableCollection<T>
    {
        private readonly object _sync = new object();

        protected override void InsertItem(int index, T item)
        {
            lock (_sync)
                base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            lock (_sync)
                base.RemoveItem(index);
        }

        protected override void SetItem(int index, T item)
        {
            lock (_sync)
                base.SetItem(index, item);
        }

        protected override void MoveItem(int old_index, int new_index)
        {
            lock (_sync)
                base.MoveItem(old_index, new_index);
        }

        protected override void ClearItems()
        {
            lock (_sync)
                base.ClearItems();
        }
    }
}
