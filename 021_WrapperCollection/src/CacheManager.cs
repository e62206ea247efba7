/*
 * Keeps a bounded map from key to value, with each value held in a CacheItem inside a
 * ConcurrentDictionary, and reports every store through UpdateItem and every removal through
 * RemoveItem. Set stores the entry and then calls Compress. Once the count reaches twice the
 * capacity, Compress evicts unlocked, least recently used entries first. Reading a value through
 * TryGet refreshes its last-used time, which moves it later in eviction order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace WrapperCollection
{
    public class CacheManager<TKey, TValue> : IEnumerable<TKey>
    {
        #region events
        public event Action<TKey, TValue> RemoveItem;
        public event Action<TKey, TValue> UpdateItem;
        #endregion

        /// <summary>
        /// Each entry carries its key, lock flag and last-used time, which is what Compress sorts
        /// on.
        /// </summary>
        protected ConcurrentDictionary<TKey, CacheItem<TKey, TValue>> Cache; 
        private const int DefaultCapacity = 5;

        private int _Capacity;

        public CacheManager()
            : this(DefaultCapacity)
        {
        }

        public CacheManager(int capacity)
        {
            this.Capacity = capacity;
            this.Cache = new ConcurrentDictionary<TKey, CacheItem<TKey, TValue>>();
        }

        public void Set(TKey key, TValue data)
        {
            Set(key, data, false);
        }

        /// <summary>
        /// Storing under an existing key replaces the old entry without raising RemoveItem, and the
        /// new entry starts with a fresh last-used time.
        /// </summary>
        public void Set(TKey key, TValue data, bool lockValue)
        {
            CacheItem<TKey, TValue> value = new CacheItem<TKey, TValue>(key, data);
            value.IsLock = lockValue;
            Cache[key] = value;
            OnUpdateItem(key, data);
            Compress();
        }

        #region OnRemoveItem
        private void OnRemoveItem(TKey key, TValue value)
        {
            var handler = RemoveItem;
            if (handler != null)
                handler(key, value);
        }
        #endregion

        #region OnUpdateItem
        private void OnUpdateItem(TKey key, TValue value)
        {
            var handler = UpdateItem;
            if (handler != null)
                handler(key, value);
        }
        #endregion

        public bool Remove(TKey key)
        {
            CacheItem<TKey, TValue> value;
            // TryRemove lets only one caller take a given entry, so RemoveItem fires once per
            // removed entry.
            var removed = Cache.TryRemove(key, out value);
            if (removed)
                OnRemoveItem(key, value.Value);
            return removed;
        }

        public bool IsCached(TKey key)
        {
            return Cache.ContainsKey(key);
        }

        public bool TryGet(TKey key, out TValue data)
        {
            data = default(TValue);
            CacheItem<TKey, TValue> item;
            if (!Cache.TryGetValue(key, out item))
                return false;
            // The CacheItem Value getter also stamps the current time, so a hit here pushes the
            // entry back in eviction order.
            data = item.Value;
            return true;
        }

        /// <summary>
        /// Changes the lock flag of an existing entry in place. A missing key returns false and
        /// nothing is stored.
        /// </summary>
        public bool SetLock(TKey key, bool lockValue)
        {
            CacheItem<TKey, TValue> item = null;
            if (!Cache.TryGetValue(key, out item))
                return false;

            item.IsLock = lockValue;
            return true;
        }

        #region properties

        public int Capacity
        {
            get { return _Capacity; }
            protected set 
            {
                if (value < 0)
                    throw new ArgumentException("Capacity < 0");

                _Capacity = value; 
            }
        }

        public int Count
        {
            get { return Cache.Count; }
        }

        /// <summary>
        /// Clears the cache
        /// </summary>
        #region ClearCache

        public void Clear()
        {
            // Values are copied to an array first so Remove can raise RemoveItem for each one
            // while the dictionary changes; the final Cache.Clear drops anything added in between.
            var items = Cache.Values.ToArray();
            for (int i = 0; i < items.Length; ++i)
                Remove(items[i].Key);
            Cache.Clear();
        }
        #endregion

        protected virtual void Compress()
        {
            // Eviction waits until overflow reaches Capacity. For example, with Capacity 5 a sixth
            // to ninth entry all stay, and the tenth makes overflow 5, which removes 5 entries and
            // leaves 5.
            int overflow = Cache.Count - Capacity;
            if (overflow >= Capacity)
            {
                List<CacheItem<TKey>> cacheItems = new List<CacheItem<TKey>>(Cache.Values);
                // Sorting puts unlocked before locked entries (false before true), with older
                // LastUsedTime first inside each group. Locked entries are removed only when
                // overflow is larger than the number of unlocked ones.
                cacheItems.Sort();
                for (int i = 0; i < overflow; ++i)
                    Remove(cacheItems[i].Key);
            }
        }

        #region Log
        [System.Diagnostics.Conditional("DEBUG")]
        private void Log(string format, params object[] args)
        {

        }
        #endregion

        #endregion


        public IEnumerator<TKey> GetEnumerator()
        {
            return Cache.Keys.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
