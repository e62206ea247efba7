using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using MdbHistoryBrowser.Models;
using MdbTasks.Tests;
using WrapperCollection;
using Xunit;

namespace PrismExtender.Tests
{
    public class WrapperCollectionTests
    {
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

        /// <summary>
        /// 076's history provider over a database of the test's own: group k of PH_HISTORY is
        /// by user N((k * 7) % 95). Asked for the groups in user order, the paged collection
        /// loads only the page of the row it is asked for.
        /// </summary>
        [Fact]
        public void LoadsOnlyTheAskedPageInPropertyOrder()
        {
            Func<int, string> user = k => "N" + ((k * 7) % 95).ToString("00");
            var asked = new ConcurrentQueue<int[]>();
            Func<string, TdsPeer.Result> answer = sql =>
            {
                var result = new TdsPeer.Result { Names = new[] { "GroupID", "UserName" }, Types = new[] { typeof(int), typeof(string) } };
                if (sql.Contains("SELECT GroupID FROM PH_HISTORY") && sql.Contains("ORDER BY UserName DESC"))
                    foreach (var k in Enumerable.Range(0, 95).OrderByDescending(user))
                        result.Rows.Add(new object[] { k, null });
                if (sql.Contains("WHERE GroupID IN"))
                {
                    // The keys are the call's int parameters @keys1, @keys2...: status 0, type INTN(4), length 4.
                    var keys = Regex.Matches(sql, "(?s)@keys(\\d+)\u2600\u0404(.)").Cast<Match>()
                        .OrderBy(m => int.Parse(m.Groups[1].Value)).Select(m => (int)m.Groups[2].Value[0]).ToArray();
                    asked.Enqueue(keys);
                    foreach (var k in keys)
                        result.Rows.Add(new object[] { k, user(k) });
                }
                return result;
            };
            var old = SynchronizationContext.Current;
            var gui = new PumpContext();
            SynchronizationContext.SetSynchronizationContext(gui);
            try
            {
                using (var db = new TdsPeer(answer))
                {
                    var provider = new PhHistoryProvider("Data Source=127.0.0.1," + db.Port + ";Initial Catalog=MDB;User ID=t;Password=t;Pooling=false;Connect Timeout=5");
                    var coll = new ASyncWrapperCollection<int, PH_HISTORY_GROUP>(provider, 10, 4);

                    var sorted = coll.Sort("UserName", ListSortDirection.Descending);
                    gui.PumpUntil(() => sorted.IsCompleted);
                    Assert.Equal(95, coll.Count);

                    // index 25 is in the middle of page 2, so no neighbour page is asked for
                    DataWrapper<int, PH_HISTORY_GROUP> item = null;
                    gui.PumpUntil(() => (item = coll[25]) != null);
                    item.PropertyChanged += (s, e) => { };
                    gui.PumpUntil(() => item.Data != null);

                    Assert.Equal("N69", item.Data.PhItems["UserName"].SystemValue);
                    int[] keys;
                    Assert.True(asked.TryDequeue(out keys));
                    Assert.Equal(Enumerable.Range(20, 10).Select(i => coll.FindKeyFromIndex(i)), keys);
                    Assert.True(asked.IsEmpty);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }
    }
}
