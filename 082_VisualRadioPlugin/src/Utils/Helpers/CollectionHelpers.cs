using System;
using System.Collections.Generic;

namespace VisualRadioPlugin.Utils.Helpers
{
    /// <summary>
    /// List helpers of the plug-in: a random item (default when the list is empty or null), and
    /// whether a collection is empty.
    /// </summary>
    public static class CollectionHelpers
    {
        private static readonly Random SharedRandom = new Random();

        public static T GetRandomOrDefault<T>(this IList<T> items, Random random = null)
        {
            if (items == null || items.Count == 0)
                return default(T);

            lock (SharedRandom)
                return items[(random ?? SharedRandom).Next(items.Count)];
        }

        public static bool IsEmpty<T>(this IReadOnlyCollection<T> items)
        {
            return items == null || items.Count == 0;
        }
    }
}
