using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace RouterManualControl.Controls
{
    /// <summary>
    /// A binding list for a grid: its change notices reach the grid on the grid's own thread, and
    /// it sorts in place by a key.
    /// </summary>
    public class BindingListInvoked<T> : BindingList<T>
    {
        private readonly Control owner;

        public BindingListInvoked(Control ownerControl)
        {
            owner = ownerControl;
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
                owner.Invoke(new Action(() => base.OnListChanged(e)));
            else
                base.OnListChanged(e);
        }

        /// <summary>
        /// Sorts ascending by the key.
        /// </summary>
        public void Sort<TKey>(Func<T, TKey> keySelector)
        {
            Reorder(this.OrderBy(keySelector).ToList());
        }

        public void SortEx(Func<T, IComparable> keySelector, bool ascending)
        {
            Reorder(ascending ? this.OrderBy(keySelector).ToList() : this.OrderByDescending(keySelector).ToList());
        }

        private void Reorder(List<T> ordered)
        {
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                foreach (T item in ordered)
                    Add(item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }
    }
}
