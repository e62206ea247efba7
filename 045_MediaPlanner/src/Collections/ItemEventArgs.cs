/*
 * Event data carrying one item of any type, fixed at construction and exposed read-only.
 */
using System;

namespace MediaPlanner.Collections
{
    public class ItemEventArgs<T> : EventArgs
    {
        readonly T item;

        public ItemEventArgs(T item)
        {
            this.item = item;
        }

        public T Item
        {
            get { return item; }
        }
    }
}
