// Stand-in for Wintellect.PowerCollections.MultiDictionary<TKey, TValue> (PowerCollections is not
// served): a key that holds several values, with the members the program calls. Written from its
// callers; serializable, as callers save it with BinaryFormatter.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    [Serializable]
    public class MultiDictionary<TKey, TValue>
    {
        private readonly bool allowDuplicateValues;
        private readonly Dictionary<TKey, List<TValue>> items = new Dictionary<TKey, List<TValue>>();

        public MultiDictionary(bool allowDuplicateValues)
        {
            this.allowDuplicateValues = allowDuplicateValues;
        }

        /// <summary>Number of keys.</summary>
        public int Count => items.Count;

        public ICollection<TKey> Keys => items.Keys;

        public bool ContainsKey(TKey key) => items.ContainsKey(key);

        /// <summary>The values of a key (empty for a missing key); setting replaces them all.</summary>
        public ICollection<TValue> this[TKey key]
        {
            get
            {
                List<TValue> values;
                return items.TryGetValue(key, out values) ? values.AsReadOnly() : (ICollection<TValue>)new TValue[0];
            }
            set
            {
                items.Remove(key);
                foreach (TValue v in value)
                    Add(key, v);
            }
        }

        public void Add(TKey key, TValue value)
        {
            List<TValue> values;
            if (!items.TryGetValue(key, out values))
                items.Add(key, values = new List<TValue>());
            if (!allowDuplicateValues && values.Contains(value))
                return;
            values.Add(value);
        }

        /// <summary>Removes the key with all its values.</summary>
        public bool Remove(TKey key) => items.Remove(key);

        /// <summary>Removes one value; a key left without values is removed.</summary>
        public bool Remove(TKey key, TValue value)
        {
            List<TValue> values;
            if (!items.TryGetValue(key, out values) || !values.Remove(value))
                return false;
            if (values.Count == 0)
                items.Remove(key);
            return true;
        }
    }
}
