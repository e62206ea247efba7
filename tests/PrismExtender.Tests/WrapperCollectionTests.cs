using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using WrapperCollection;
using Xunit;

namespace PrismExtender.Tests
{
    public class WrapperCollectionTests
    {
        public class Item
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// The caller's side, as 076's PhHistoryProvider: keys sorted by a property, data by key.
        /// </summary>
        class Provider : IItemsProvider<int, Item>
        {
            public readonly Dictionary<int, Item> Items = new Dictionary<int, Item>();
            public readonly ConcurrentQueue<int[]> Requests = new ConcurrentQueue<int[]>();

            public IEnumerable<int> GetKeys(string propName, ListSortDirection order)
            {
                var prop = typeof(Item).GetProperty(propName);
                var keys = Items.Keys.OrderBy(k => prop.GetValue(Items[k]));
                return order == ListSortDirection.Ascending ? keys : keys.Reverse();
            }

            public Item[] GetData(int[] keys)
            {
                Requests.Enqueue(keys);
                return keys.Select(k => Items[k]).ToArray();
            }
        }

        /// <summary>
        /// The GUI thread: continuations posted here run when the test pumps them.
        /// </summary>
        class PumpContext : SynchronizationContext
        {
            readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _queue.Add(() => d(state));
            }

            public void PumpUntil(Func<bool> done)
            {
                var sw = Stopwatch.StartNew();
                while (!done())
                {
                    Assert.True(sw.Elapsed < TimeSpan.FromSeconds(10), "timed out");
                    Action a;
                    if (_queue.TryTake(out a, 50))
                        a();
                }
            }
        }

        [Fact]
        public void LoadsOnlyTheAskedPageInPropertyOrder()
        {
            var old = SynchronizationContext.Current;
            var gui = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(gui);
            try
            {
                var provider = new Provider();
                // keys 0..94 with names in another order: key k is named N((k * 7) % 95)
                for (int k = 0; k < 95; k++)
                    provider.Items[k] = new Item { Name = "N" + ((k * 7) % 95).ToString("00") };
                var coll = new ASyncWrapperCollection<int, Item>(provider, 10, 4);

                var sorted = coll.Sort("Name", ListSortDirection.Descending);
                gui.PumpUntil(() => sorted.IsCompleted);
                Assert.Equal(95, coll.Count);

                // index 25 is in the middle of page 2, so no neighbour page is asked for
                DataWrapper<int, Item> item = null;
                gui.PumpUntil(() => (item = coll[25]) != null);
                item.PropertyChanged += (s, e) => { };
                gui.PumpUntil(() => item.Data != null);

                Assert.Equal("N69", item.Data.Name);
                int[] asked;
                Assert.True(provider.Requests.TryDequeue(out asked));
                Assert.Equal(Enumerable.Range(20, 10).Select(i => coll.FindKeyFromIndex(i)), asked);
                Assert.True(provider.Requests.IsEmpty);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }
    }
}
