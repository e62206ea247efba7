using System;

namespace WrapperCollection
{
    /// <summary>
    /// não implemmenta a propriedade Value
    /// pq está é generica e pretendo ter acesso direto ao objecto sem cast
    /// para o tipo object.
    /// </summary>
    public class CacheItem<TKey> : IComparable<CacheItem<TKey>>
    {
        #region Key
        public TKey Key { get; protected set; }
        #endregion

        #region LastUsedTime

        private DateTime _LastUsedTime;

        public DateTime LastUsedTime
        {
            get { return _LastUsedTime; }
            protected set 
            {
                _LastUsedTime = value; 
            }
        }
        #endregion

        public CacheItem()
        {
            UpdateTime();
        }

        protected void UpdateTime()
        {
            _LastUsedTime = DateTime.Now;
        }

        #region IsLock

        public bool IsLock { get; set; }
        #endregion

        /// <summary>
        /// false sorts before true, so locked items go to the end and are evicted last.
        /// </summary>
        public int CompareTo(CacheItem<TKey> y)
        {
            /// if the lock state is the same order by last time it used
            /// otherwise order by the lock state. same result shuld be faster
            if (this.IsLock == y.IsLock)
                return LastUsedTime.CompareTo(y.LastUsedTime);
            return this.IsLock.CompareTo(y.IsLock);
        }
    }

    public class CacheItem<TKey, TValue> : CacheItem<TKey>
    {
        #region Value
        private TValue _Value;

        public TValue Value
        {
            get 
            { 
                // Every read marks the entry as recently used, so reads done during eviction also
                // refresh the time.
                UpdateTime(); return _Value; 
            }
            protected set { _Value = value; }
        }
        #endregion

        public CacheItem(TKey key, TValue data)
        {
            this.Key = key;
            this.Value = data;
        }
    }
}
