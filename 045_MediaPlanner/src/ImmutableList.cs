using System;
using System.Collections;
using System.Collections.Generic;

namespace MediaPlanner
{
    /// <summary>
    /// A read-only copy of a list, kept as a setting value (binary-serialized); a changed value is
    /// a new list.
    /// </summary>
    [Serializable]
    public class ImmutableList<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        public ImmutableList(IEnumerable<T> items)
        {
            this.items = new List<T>(items);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
