using System.Collections.Generic;

namespace TORBEVIA.Core
{
    /// <summary>
    /// Locked FIFO list for ConcurrentQueueTask: the adder that finds it empty drains it, and the
    /// head stays in the list until it has been processed.
    /// </summary>
    public class ThreadSafeList<T>
    {
        private readonly List<T> _list = new List<T>();
        private readonly object _sync = new object();

        /// <summary>
        /// Adds at the tail; true when the list was empty before.
        /// </summary>
        public bool AddCheckEmpty(T item)
        {
            lock (_sync)
            {
                _list.Add(item);
                return _list.Count == 1;
            }
        }

        public bool TryPeekHead(out T item)
        {
            lock (_sync)
            {
                if (_list.Count == 0)
                {
                    item = default(T);
                    return false;
                }
                item = _list[0];
                return true;
            }
        }

        /// <summary>
        /// Removes the head; true when the list is empty afterwards.
        /// </summary>
        public bool PopHead(out T item)
        {
            lock (_sync)
            {
                if (_list.Count == 0)
                {
                    item = default(T);
                    return true;
                }
                item = _list[0];
                _list.RemoveAt(0);
                return _list.Count == 0;
            }
        }
    }
}
