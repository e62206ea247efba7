/*
 * Keeps a live-instance count for each type argument X, since every closed generic type gets its
 * own static _Count and _Name. The constructor raises the count and the first Dispose lowers it.
 */
using System;

namespace Scheduler
{
    public class ObjectCounter<X> : IDisposable where X : class
    {
        private bool disposed = false;

        public static int _Count = 0;
        public static string _Name = null;

        public ObjectCounter()
        {
            if (_Name == null) _Name = typeof(X).Name;
            IncrementCount();
        }

        private void IncrementCount()
        {
            _Count++;
        }

        private void DecrementCount()
        {
            lock (this)
            {
                // The disposed flag makes repeated Dispose calls on one instance decrement only
                // once.
                if (!disposed)
                {
                    _Count--;
                    disposed = true;
                }
            }
        }

        public void Dispose()
        {
            DecrementCount();
        }
    }
}
