using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonUtils.Collections
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items of first whose key is not the key of any item of second; the two sequences may
        /// hold different types (e.g. compared by Id).
        /// </summary>
        public static IEnumerable<TFirst> Except<TFirst, TSecond, TKey>(this IEnumerable<TFirst> first, IEnumerable<TSecond> second,
            Func<TFirst, TKey> first_key, Func<TSecond, TKey> second_key)
        {
            var keys = new HashSet<TKey>(second.Select(second_key));
            return first.Where(x => !keys.Contains(first_key(x)));
        }
    }
}
