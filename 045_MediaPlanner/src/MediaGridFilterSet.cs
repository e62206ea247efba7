/*
 * Keeps a set of grid block types together with two flags for hiding empty rows and empty columns,
 * and raises FiltersChanged only when one of these actually changes. Duplicates are absorbed by
 * the underlying Set. Add and AddRange detect a change by comparing the count before and after,
 * Remove by its returned flag, and the two flag setters by comparing against the old value. Clear
 * is the one mutation that raises the event unconditionally. Subscribers receive the filter set
 * itself as sender.
 */
using System;
using System.Collections.Generic;
using Wintellect.PowerCollections;
using MediaPlanner.ObjectModel;
using System.Drawing;

namespace MediaPlanner
{
    public class MediaGridFilterSet : ICollection<GridBlockType>
    {
        public event EventHandler FiltersChanged;

        /// <summary>
        /// Set&lt;T&gt; from PowerCollections holds each type at most once, which is what makes the
        /// before/after count comparison in Add and AddRange a reliable change test.
        /// </summary>
        Set<GridBlockType> filters = new Set<GridBlockType>();

        bool hideEmptyRows = false;
        bool hideEmptyColumns = false;

        public void Add(GridBlockType item)
        {
            // The count is compared, as in AddRange, so only a type not yet present raises the
            // event; re-adding a present type raises none.
            var count = filters.Count;
            filters.Add(item);
            if (count != filters.Count && FiltersChanged != null)
                FiltersChanged(this, EventArgs.Empty);
        }

        public void AddRange(IEnumerable<GridBlockType> items)
        {
            // One event at most for the whole batch: with {A} present, adding {A, B, B} moves
            // Count from 1 to 2 and raises once, while adding {A} leaves Count at 1 and raises
            // nothing.
            var count = filters.Count;
            filters.AddMany(items);
            if (count != filters.Count && FiltersChanged != null)
                FiltersChanged(this, EventArgs.Empty);
        }

        public void Clear()
        {
            // Raises even when the set was already empty, unlike the other mutators.
            filters.Clear();
            if (FiltersChanged != null)
                FiltersChanged(this, EventArgs.Empty);
        }

        public bool Contains(GridBlockType item)
        {
            return this.filters.Contains(item);
        }

        public void CopyTo(GridBlockType[] array, int arrayIndex)
        {
            filters.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return filters.Count; }
        }

        /// <summary>
        /// Explicit implementation, reachable only through ICollection&lt;GridBlockType&gt;; it
        /// always reports false.
        /// </summary>
        bool ICollection<GridBlockType>.IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(GridBlockType item)
        {
            // An absent type makes Remove return false, so no event is raised.
            bool result = filters.Remove(item);
            if (result && FiltersChanged != null)
                FiltersChanged(this, EventArgs.Empty);
            return result;
        }

        public IEnumerator<GridBlockType> GetEnumerator()
        {
            return ((ICollection<GridBlockType>)filters).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((ICollection<GridBlockType>)filters).GetEnumerator();
        }

        public bool HideEmptyRows
        {
            get
            {
                return hideEmptyRows;
            }
            set
            {
                // Assigning the current value is ignored, so no event fires.
                if (hideEmptyRows != value)
                {
                    hideEmptyRows = value;
                    if (FiltersChanged != null)
                        FiltersChanged(this, EventArgs.Empty);
                }
            }
        }

        public bool HideEmptyColumns
        {
            get
            {
                return hideEmptyColumns;
            }
            set
            {
                // Same rule as HideEmptyRows: only a real change raises the event.
                if (hideEmptyColumns != value)
                {
                    hideEmptyColumns = value;
                    if (FiltersChanged != null)
                        FiltersChanged(this, EventArgs.Empty);
                }
            }
        }
  
        /// <summary>
        /// Reading tests membership; writing true or false goes through Add or Remove, so the
        /// indexer inherits their event rules.
        /// </summary>
        public bool this[GridBlockType blockType]
        {
            get
            {
                return filters.Contains(blockType);
            }
            set
            {
                if (value == true)
                    Add(blockType);
                else
                    Remove(blockType);
            }
        }

        private Color defaultCellColor = Color.Empty;
    }
}
