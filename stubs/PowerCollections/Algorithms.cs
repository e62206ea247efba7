// Stand-in for Wintellect.PowerCollections.Algorithms (PowerCollections is not served): the static
// helpers the program calls, written from its callers.
using System;
using System.Collections.Generic;

namespace Wintellect.PowerCollections
{
    public static class Algorithms
    {
        /// <summary>Each item of source converted, as the sequence is read.</summary>
        public static IEnumerable<TDest> Convert<TSource, TDest>(IEnumerable<TSource> source, Converter<TSource, TDest> converter)
        {
            foreach (TSource item in source)
                yield return converter(item);
        }

        /// <summary>The items of collection in a new array, in their order.</summary>
        public static T[] ToArray<T>(IEnumerable<T> collection)
        {
            return new List<T>(collection).ToArray();
        }
    }
}
