/*
 * Adds dictionary helpers. GetOrAddAtomic makes callers of this method run the factory at most
 * once per key by checking again under a DbgLock on the dictionary. TryGetAndRemove returns true
 * only when the key was found and then removed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using TORBEVIA.Core;

namespace NetHelpers
{
    public static class DictionaryExt
    {
        public static TValue GetOrAddAtomic<TKey, TValue> (this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Func<TKey, TValue> value_factory)
        {
            if (dictionary.TryGetValue(key, out var val)) return val;
            using (new DbgLock(dictionary))
            {
                // This second lookup inside the lock catches a value that another caller added
                // between the first check and taking the lock.
                if (dictionary.TryGetValue(key, out val)) return val;
                val = value_factory(key);
                dictionary.TryAdd(key, val);
            }
            return val;
        }

        public static bool TryGetAndRemove<T1, T2> (this Dictionary<T1, T2> dictionary, T1 key, out T2 deleted)
        {
            return dictionary.TryGetValue(key, out deleted) && dictionary.Remove(key);
        }
    }
}
