/*
 * Describes a run of list indices starting at Index and holding Count items, with membership
 * tests, value equality and enumeration of each index in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace storm.controls.planningGrid
{
    struct ListRange : IEnumerable<int>
    {
        public readonly int Index;
        public readonly int Count;

        public ListRange(int index, int count)
        {
            Index = index;
            Count = count;
        }

        public ListRange(int index)
        {
            Index = index;
            Count = 1;
        }

        /// <summary>
        /// One past the final index: index 3 with count 2 gives 5, so the run covers 3 and 4.
        /// </summary>
        public int Last { get { return Index + Count; } }

        public bool Contains(int index)
        {
            // The offset from Index is checked against Count, so a zero or negative Count contains
            // nothing.
            return index >= Index && (index - Index) < Count;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is ListRange)) return false;
            ListRange r = (ListRange)obj;
            return Index == r.Index && Count == r.Count;
        }

        public override int GetHashCode()
        {
            return Index ^ Count;
        }

        public static bool operator ==(ListRange a, ListRange b)
        {
            return a.Count == b.Count && a.Index == b.Index;
        }

        public static bool operator !=(ListRange a, ListRange b)
        {
            return !(a == b);
        }

        public static ListRange Make(int first, int second)
        {
            int min = first < second ? first : second;
            int max = first > second ? first : second;
            // Make(7, 4) gives index 4, count 3, excluding the larger argument; equal arguments
            // give an empty range.
            return new ListRange(min, max - min);
        }

        public IEnumerator<int> GetEnumerator()
        {
            // Yields nothing when Count is zero or negative.
            for (int i = 0; i < Count; i++) yield return i + Index;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
