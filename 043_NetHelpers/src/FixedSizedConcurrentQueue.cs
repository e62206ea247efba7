/*
 * A concurrent queue that keeps only the newest Size items: Enqueue adds an item and then drops
 * the oldest until Count <= Size, so with Size 3, four adds leave the last three. Because Enqueue
 * is declared with new, a call through a ConcurrentQueue<T> reference skips the trimming.
 */
using System.Collections.Concurrent;

namespace NetHelpers
{
    public class FixedSizedConcurrentQueue<T> : ConcurrentQueue<T>
    {
        private readonly object _syncObject = new object();

        public FixedSizedConcurrentQueue(int size)
        {
            Size = size;
        }

        public int Size { get; private set; }

        public new void Enqueue(T obj)
        {
            base.Enqueue(obj);
            lock (_syncObject)
            {
                while (Count > Size)
                {
                    TryDequeue(out _);
                }
            }
        }
    }
}
