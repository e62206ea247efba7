/*
 * Adds sequence helpers. IndexWhere returns the zero-based position of the first item that
 * satisfies the predicate, or -1, and ToListCast avoids a copy when the source already is a
 * List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace NetHelpers
{
    public static class EnumerableExtensions
    {
        public static int IndexWhere<T> (this IEnumerable<T> source, Func<T, bool> predicate)
        {
            if (source == null || predicate == null)
            {
                throw new ArgumentNullException();
            }

            var index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        public static List<T> ToListCast<T> (this IEnumerable<T> source)
        {
            // When source is already a List<T>, the same instance comes back, so changes made
            // through the result also change the caller's list.
            return source as List<T> ?? new List<T>(source);
        }

        public static List<T> ToListCast<T> (this IEnumerable source)
        {
            // Only the runtime type is checked and no items are converted, so an ArrayList fails
            // here even if every item is a T.
            if (!(source is IEnumerable<T>))
            {
                throw new InvalidCastException("Can not cast to IEnumerable<T>)");
            }
            return ((IEnumerable<T>) source).ToListCast();
        }
    }
}
