/*
 * Moves one element of a list by a single position and offers range-checked and null-tolerant
 * lookups. Each move first asks its matching Can check. A missing item, null item or null list
 * therefore leaves the list unchanged and returns the item as given. Otherwise the item is removed
 * and reinserted at the neighbouring index.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CommonUtils.Collections {
    public static class ListExtensions {

        public static bool CanMoveItemDown<T>(this IList<T> collection, T item) {
            if (item == null || collection == null || !collection.Contains(item))
                return false;
            // Down means toward index 0, so the first element can't move; with duplicates, IndexOf
            // picks the first match.
            return collection.IndexOf(item) > 0;
        }

        public static bool CanMoveItemUp<T>(this IList<T> collection, T item) {
            if (item == null || collection == null || !collection.Contains(item))
                return false;
            return collection.IndexOf(item) + 1 < collection.Count;
        }

        public static T MoveItemDown<T>(this IList<T> collection, T item) {
            if (!collection.CanMoveItemDown(item))
                return item;

            int old_index = collection.IndexOf(item);
            collection.RemoveAt(old_index);
            // Removing first shifts later items left, so old_index - 1 is the slot before; for
            // [a,b,c], moving b gives [b,a,c].
            collection.Insert(old_index - 1, item);

            return item;
        }

        public static T MoveItemUp<T>(this IList<T> collection, T item) {
            if (!collection.CanMoveItemUp(item))
                return item;

            int old_index = collection.IndexOf(item);
            collection.RemoveAt(old_index);
            collection.Insert(old_index + 1, item);

            return item;
        }

        public static bool TryGetByIndex<TItem>(this IReadOnlyList<TItem> items, int index, out TItem value) {
            // An out-of-range index yields default and false instead of throwing.
            if (index < 0 || index >= items.Count) {
                value = default(TItem);
                return false;
            }
            value = items[index];
            return true;
        }

        public static bool SafeSequenceEqual<T>(this IReadOnlyList<T> list1, IReadOnlyList<T> list2, IEqualityComparer<T> comparer) {
            if (ReferenceEquals(list1, list2)) {
                return true;
            }
            if (list1 == null || list2 == null) {
                return false;
            }
            return list1.SequenceEqual(list2, comparer);
        }
    }
}
