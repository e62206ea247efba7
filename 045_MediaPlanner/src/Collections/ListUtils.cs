using System;
using System.Collections.Generic;

namespace MediaPlanner.Collections
{
    public delegate TResult Fun<TResult>();
    public delegate TResult Fun<TArg, TResult>(TArg arg);

    public static class ListUtils
    {
        /// <summary>
        /// Walks the whole sequence; an infinite one never returns.
        /// </summary>
        public static int Count<T> (IEnumerable<T> seq)
        {
            int result = 0;
            foreach (var item in seq)
            {
                ++result;
            }
            return result;
        }

        /// <summary>
        /// Return all elements for which the predicate is true.
        /// </summary>
        /// <param name="seq">The input IEnumerable.</param>
        /// <param name="predicate">The predicate to filter elements.</param>
        /// <returns>A new IEnumerable with some filtered elements.</returns>
        public static IEnumerable<T> Filter<T>(IEnumerable<T> seq, Predicate<T> predicate)
        {
            foreach (T item in seq)
            {
                if (predicate(item))
                    yield return item;
            }
        }

        /// <summary>
        /// On no match, result is default(T) and the return is false, so check the return rather
        /// than result.
        /// </summary>
        public static bool Find<T>(IEnumerable<T> seq, Predicate<T> predicate, out T result)
        {
            foreach (T item in seq)
            {
                if (predicate(item))
                {
                    result = item;
                    return true;
                }
            }
            result = default(T);
            return false;
        }
        
        /// <summary>
        /// Lazy: mapper runs only as the result is enumerated, once per pass.
        /// </summary>
        public static IEnumerable<U> Map<T, U>(IEnumerable<T> seq, Fun<T, U> mapper)
        {
            foreach (T item in seq)
            {
                yield return mapper(item);
            }
        }

        /// <summary>
        /// Both bounds are inclusive: startIndex 2, endIndex 4 yields three items. Out-of-range
        /// indexes throw only when enumerated.
        /// </summary>
        public static IEnumerable<T> Range<T>(IList<T> list, int startIndex, int endIndex)
        {
            for (int i = startIndex; i <= endIndex; i++)
            {
                yield return list[i];
            }
        }
        
        /// <summary>
        /// An empty sequence gives true.
        /// </summary>
        public static bool TrueForAll<T>(IEnumerable<T> seq, Predicate<T> predicate)
        {
            foreach (T item in seq)
            {
                if (!predicate(item))
                    return false;
            }
            return true;
        }
        
        public static T[] ToArray<T>(IEnumerable<T> seq)
        {
            List<T> list = new List<T>();
            foreach (T item in seq)
            {
                list.Add(item);
            }
            
            return list.ToArray();
        }

        /// <summary>
        /// Returns the element with maximal value in the list.
        /// </summary>
        /// <typeparam name="T">Any comparable type.</typeparam>
        /// <param name="seq">Any enumerable type.</param>
        /// <returns>Element with maximal value or default(T) if the enumeration is empty.</returns>
        public static T Max<T>(IEnumerable<T> seq) where T  : IComparable<T> 
        {
            return Max(seq, (x, y) => x.CompareTo(y));
        }

        /// <summary>
        /// Returns the element with maximal value in the list defined by the comparer.
        /// </summary>
        /// <typeparam name="T">A comparable type.</typeparam>
        /// <param name="seq">Any non empty enumerable type.</param>
        /// <param name="comparer">A comparer for T.</param>
        /// <returns>Element with maximal value or default(T) if the enumeration is empty.</returns>
        public static T Max<T>(IEnumerable<T> seq, Comparison<T> comparer)
        {
            return Max(seq, (x, y) => comparer(x, y) > 0);
        }

        /// <summary>
        /// Returns default(T) for an empty sequence.
        /// </summary>
        public static T Min<T>(IEnumerable<T> seq) where T : IComparable<T>
        {
            return Min(seq, (x, y) => x.CompareTo(y));
        }

        public static T Min<T>(IEnumerable<T> seq, Comparison<T> comparer)
        {
            // Reuses the private Max with the relation reversed, so the first smallest element
            // wins.
            return Max(seq, (x, y) => comparer(x, y) < 0);
        }

        /// <summary>
        /// Keeps the first element, then replaces it only when relation holds strictly, so ties
        /// keep the earliest element.
        /// </summary>
        private static T Max<T>(IEnumerable<T> seq, Wintellect.PowerCollections.BinaryPredicate<T> relation)
        {
            T result = default(T);
            bool first = true;

            foreach (var item in seq)
            {
                if (first || relation(item, result))
                {
                    result = item;
                    first = false;
                }
            }
            return result;
        }
    }
}
