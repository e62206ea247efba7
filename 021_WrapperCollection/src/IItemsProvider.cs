/*
 * Supplies keys sorted by a property and direction, then values for a batch of keys.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace WrapperCollection
{
    public interface IItemsProvider<TKey, TValue>
    {
        IEnumerable<TKey> GetKeys(string propName, ListSortDirection order);

        TValue[] GetData(TKey[] key);
    }
}
