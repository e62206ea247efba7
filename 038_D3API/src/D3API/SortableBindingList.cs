using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace D3API
{
    /// <summary>
    /// SortBindingList that a bound grid can sort by a column: IBindingList.ApplySort orders the
    /// items by the column's property, then bound views are reset once.
    /// </summary>
    public class SortableBindingList<T> : D3API.Common.SortBindingList<T>
    {
        private bool _isSorted;
        private PropertyDescriptor _sortProperty;
        private ListSortDirection _sortDirection;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IEnumerable<T> items)
        {
            foreach (var item in items)
                Add(item);
        }

        protected override bool SupportsSortingCore { get { return true; } }
        protected override bool IsSortedCore { get { return _isSorted; } }
        protected override PropertyDescriptor SortPropertyCore { get { return _sortProperty; } }
        protected override ListSortDirection SortDirectionCore { get { return _sortDirection; } }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(x => prop.GetValue(x), Comparer<object>.Default).ToList()
                : Items.OrderByDescending(x => prop.GetValue(x), Comparer<object>.Default).ToList();
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                // Put straight into the list, so no item counts as added, removed or changed.
                for (int i = 0; i < sorted.Count; i++)
                    Items[i] = sorted[i];
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            ResetBindings();
        }

        protected override void RemoveSortCore()
        {
            _isSorted = false;
            _sortProperty = null;
        }
    }
}
