/*
 * Extension methods that add an item to a ThreadSafeList and, when AddCheckEmpty returns true,
 * drain the list through an action on a new task or on the calling thread. The first task variant
 * returns null when it starts none; the second falls back to curent_task, or starts a drain when
 * there is none.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using TORBEVIA.Core;

namespace NetHelpers.Unix
{
    public static class ConcurrentQueueTask
    {
        public static Task AddAndDoAsync<T>(this ThreadSafeList<T> queue, T one, Action<T> action, CancellationToken token)
        {
            if (queue.AddCheckEmpty(one))
                return Task.Factory.StartNew(() =>
                {
                    queue.ProcessItem(action);
                }, token);
            return null;
        }
        public static Task AddAndDoAsync<T>(this ThreadSafeList<T> queue, T one, 
            Action<T> action, Task curent_task, 
            CancellationToken token)
        {
            var res = queue.AddAndDoAsync(one, action, token);
            if (res == null && curent_task == null)
                res = Task.Factory.StartNew(() =>
                {
                    queue.ProcessItem(action);
                }, token);
            return res ?? curent_task;
        }
        public static bool AddAndDo<T>(this ThreadSafeList<T> queue, T one, Action<T> action)
        {
            if (queue.AddCheckEmpty(one))
            {
                queue.ProcessItem(action);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Each item is handed to the action while still at the head and removed afterwards; the
        /// loop ends once PopHead returns true.
        /// </summary>
        public static void ProcessItem<T>(this ThreadSafeList<T> queue, Action<T> action)
        {
            T item;
            while (queue.TryPeekHead(out item))
            {
                action(item);
                if (queue.PopHead(out item)) break;
            }
        }
    }
}
