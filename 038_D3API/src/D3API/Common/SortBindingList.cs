/*
 * Adds in-place sorting by a key taken from each item. Both methods copy the items to a List and
 * sort the copy. They then refill the list with change events muted and raise one reset at the
 * end, so bound controls redraw once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace D3API.Common
{
    public class SortBindingList<T> : BindingList<T>
    {
        public void Sort(Func<T, IComparable> keySelector)
        {
            List<T> items = new List<T>();
            items.AddRange(this);
            // Comper calls CompareTo on the first item's key, so all keys must be comparable with
            // each other.
            items.Sort(new Comparison<T>(new Comper(keySelector).Compare));

            // Muting events stops ClearItems and each Add from notifying. The finally block
            // restores the flag and sends one reset even if refilling throws.
            bool original = RaiseListChangedEvents;

            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                items.ForEach(item => { Add(item); });
            }
            finally
            {
                RaiseListChangedEvents = original;
                ResetBindings();
            }
        }

        public void SortEx(Func<T, IComparable> keySelector, bool ascending = true)
        {
            List<T> items = new List<T>(this);
            items.Sort((x, y) =>
            {
                IComparable v_x = keySelector(x);
                IComparable v_y = keySelector(y);

                // Null keys go first ascending and last descending: keys 3, null, 1 give null, 1,
                // 3 ascending and 3, 1, null descending.
                if (v_x == null && v_y == null)
                    return 0;
                if (v_x == null)
                    return ascending ? -1 : 1;
                if (v_y == null)
                    return ascending ? 1 : -1;

                int result = v_x.CompareTo(v_y);
                return ascending ? result : -result;
            });

            bool original = RaiseListChangedEvents;

            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                items.ForEach(item => { Add(item); });
            }
            finally
            {
                RaiseListChangedEvents = original;
                ResetBindings();
            }
        }

        class Comper
        {
            public Func<T, IComparable> Comp;
            public Comper(Func<T, IComparable> x)
            {
                Comp = x;
            }

            public int Compare(T a, T b)
            {
                return Comp(a).CompareTo(Comp(b));
            }
        }
    }
}
