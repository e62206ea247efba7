using System;
using System.Collections.Generic;
using storm.controls.planningGrid;

namespace PowerCollections
{
    /// <summary>
    /// Array over the positions index .. index + count - 1 that stores runs of equal values, so a
    /// huge array of mostly one value takes little memory. Every position starts at default(T).
    /// </summary>
    internal class RleArray<T>
    {
        private static readonly EqualityComparer<T> comparer = EqualityComparer<T>.Default;
        private readonly int first;
        private readonly long end;
        // Run k covers starts[k] up to starts[k + 1] (or end) and holds values[k]; neighbouring
        // runs never hold equal values.
        private readonly List<int> starts = new List<int>();
        private readonly List<T> values = new List<T>();

        public RleArray(int index, int count)
        {
            first = index;
            end = (long)index + count;
            starts.Add(index);
            values.Add(default(T));
        }

        public T this[int index]
        {
            get
            {
                Check(index);
                return values[RunOf(index)];
            }
            set
            {
                Check(index);
                SetRange(index, index + 1L, value);
            }
        }

        /// <summary>True when every position holds the same value.</summary>
        public bool IsPlain()
        {
            return starts.Count == 1;
        }

        public void Fill(T value, ListRange range)
        {
            if (range.Count <= 0)
                return;
            Check(range.Index);
            Check(range.Last - 1);
            SetRange(range.Index, range.Last, value);
        }

        /// <summary>The positions holding value, in increasing order.</summary>
        public IEnumerable<int> IndicesOf(T value)
        {
            for (int k = 0; k < starts.Count; k++)
            {
                if (!comparer.Equals(values[k], value))
                    continue;
                long runEnd = k + 1 < starts.Count ? starts[k + 1] : end;
                for (long i = starts[k]; i < runEnd; i++)
                    yield return (int)i;
            }
        }

        private void Check(int index)
        {
            if (index < first || index >= end)
                throw new ArgumentOutOfRangeException(nameof(index));
        }

        private int RunOf(int index)
        {
            int k = starts.BinarySearch(index);
            return k >= 0 ? k : ~k - 1;
        }

        /// <summary>Makes a run start at index, copying the value of the run it cuts.</summary>
        private void Split(int index)
        {
            int k = RunOf(index);
            if (starts[k] == index)
                return;
            starts.Insert(k + 1, index);
            values.Insert(k + 1, values[k]);
        }

        private void SetRange(int from, long to, T value)
        {
            if (to < end)
                Split((int)to);
            Split(from);
            int a = RunOf(from);
            int b = to < end ? RunOf((int)to) : starts.Count;
            starts.RemoveRange(a + 1, b - a - 1);
            values.RemoveRange(a + 1, b - a - 1);
            values[a] = value;
            if (a + 1 < starts.Count && comparer.Equals(values[a + 1], value))
            {
                starts.RemoveAt(a + 1);
                values.RemoveAt(a + 1);
            }
            if (a > 0 && comparer.Equals(values[a - 1], value))
            {
                starts.RemoveAt(a);
                values.RemoveAt(a);
            }
        }
    }
}
