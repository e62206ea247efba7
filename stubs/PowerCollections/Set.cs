// Stand-in for Wintellect.PowerCollections.Set<T> (PowerCollections is not served): an unordered
// set of distinct items with the members the program calls. Written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    [Serializable]
    public class Set<T> : ICollection<T>
    {
        private readonly HashSet<T> items;

        public Set()
        {
            items = new HashSet<T>();
        }

        public Set(IEnumerable<T> collection)
        {
            items = new HashSet<T>(collection);
        }

        public int Count => items.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Adds the item; false when it was already in the set.
        /// </summary>
        public bool Add(T item) => items.Add(item);

        void ICollection<T>.Add(T item) => items.Add(item);

        public void AddMany(IEnumerable<T> collection) => items.UnionWith(collection);

        public bool Remove(T item) => items.Remove(item);

        public bool Contains(T item) => items.Contains(item);

        public void Clear() => items.Clear();

        public void CopyTo(T[] array, int arrayIndex) => items.CopyTo(array, arrayIndex);

        public void ForEach(Action<T> action)
        {
            foreach (T item in items)
                action(item);
        }

        public IEnumerator<T> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
