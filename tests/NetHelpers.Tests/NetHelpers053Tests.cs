using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using NetHelpers.ParserMachine;
using NetHelpers.Unix;
using TORBEVIA.Core;
using Xunit;
using Machine = NetHelpers.ParserMachine.ParserMachine;

namespace NetHelpers.Tests
{
    public class NetHelpers053Tests
    {
        [Fact]
        public void QueueFunctionExecutorRunsQueuedCallbacksByPriority()
        {
            var order = new List<string>();
            var started = new ManualResetEventSlim();
            var gate = new ManualResetEventSlim();
            var done = new ManualResetEventSlim();
            using (var executor = new QueueFunctionExecutor("test"))
            {
                executor.Add(() => { started.Set(); gate.Wait(); return true; });
                Assert.True(started.Wait(5000));
                executor.Add(() => { order.Add("low"); done.Set(); return true; }, ActionPriority.Lowest);
                executor.Add(() => { order.Add("normal"); return true; });
                executor.Add(() => { order.Add("high"); return true; }, ActionPriority.Highest);
                gate.Set();
                Assert.True(done.Wait(5000));
            }
            Assert.Equal(new[] { "high", "normal", "low" }, order);
        }

        [Fact]
        public void QueueFunctionExecutorGoesOnAfterACallbackReportsFailure()
        {
            var done = new ManualResetEventSlim();
            using (var executor = new QueueFunctionExecutor("test-false"))
            {
                executor.Add(() => false);
                executor.Add(() => { done.Set(); return true; });
                Assert.True(done.Wait(5000));
            }
        }

        [Fact]
        public void ExecutorPoolSharesByNameAndDisposesOnLastRelease()
        {
            var pool = QueueFunctionExecutorPool.QueueFunctionExecutor;
            var first = pool.GetFunctionExecutor("pool-test");
            Assert.Same(first, pool.GetFunctionExecutor("pool-test"));
            pool.ReleaseFunctionExecutor("pool-test");
            Assert.False(first.IsDisposed);
            pool.ReleaseFunctionExecutor("pool-test");
            Assert.True(first.IsDisposed);
        }

        [Fact]
        public void SafeTimerCallbacksDoNotOverlap()
        {
            int inside = 0, overlaps = 0, runs = 0;
            using (var timer = new SafeTimer(_ =>
            {
                if (Interlocked.Increment(ref inside) > 1) Interlocked.Increment(ref overlaps);
                Thread.Sleep(30);
                Interlocked.Decrement(ref inside);
                Interlocked.Increment(ref runs);
            }))
            {
                timer.Start(0, 5);
                Assert.True(SpinWait.SpinUntil(() => Volatile.Read(ref runs) >= 3, 10000));
                timer.Stop();
            }
            Assert.Equal(0, overlaps);
        }

        [Fact]
        public void SafeTimerCanBeDisposedInItsOwnCallback()
        {
            var done = new ManualResetEventSlim();
            SafeTimer timer = null;
            timer = new SafeTimer(_ => { timer.Dispose(); done.Set(); });
            timer.Start(10, 1000);
            Assert.True(done.Wait(5000));
            Assert.False(timer.Start(10, 1000));
        }

        [Fact]
        public void ParserMachinePushesPopsAndStopsAtTerminator()
        {
            var top = new State("Top");
            var paren = new State("Paren");
            var end = new State("End", terminator: true);
            top.Runs.Add(new Run(@"\(", paren, on_stack: true));
            top.Runs.Add(new Run(";", end));
            paren.Runs.Add(new Run(@"\(", paren, on_stack: true));
            paren.Runs.Add(new Run(@"\)", null));
            var machine = new Machine(new StateMap(top));
            var entered = new List<string>();
            machine.EnterDelegate = s => entered.Add(s.Entered.Name + "@" + s.Pos);

            machine.Parse("x(a(b))y;z");

            Assert.Equal(new[] { "Top@0", "Paren@1", "Paren@3", "End@8" }, entered);
            Assert.True(machine.HasStopped);
            Assert.Equal(9, machine.Pos);
        }

        [Fact]
        public void AddAndDoLetsTheFirstAdderDrainLaterItems()
        {
            var list = new ThreadSafeList<int>();
            var seen = new List<int>();
            bool? inner = null;
            Action<int> action = null;
            action = i =>
            {
                seen.Add(i);
                if (i == 1) inner = list.AddAndDo(2, action);
            };

            Assert.True(list.AddAndDo(1, action));
            Assert.False(inner);
            Assert.Equal(new[] { 1, 2 }, seen);
        }

        [Fact]
        public void DbgLockIsReentrantAndExcludesOtherThreads()
        {
            var obj = new object();
            bool OtherThreadCanLock()
            {
                var taken = false;
                var thread = new Thread(() => { taken = Monitor.TryEnter(obj); if (taken) Monitor.Exit(obj); });
                thread.Start();
                thread.Join();
                return taken;
            }
            using (new DbgLock(obj))
            using (new DbgLock(obj, lockTimeOut: 1))
                Assert.False(OtherThreadCanLock());
            Assert.True(OtherThreadCanLock());
        }

        [Fact]
        public void FilesAreEqualComparesContent()
        {
            var a = Path.GetTempFileName();
            var b = Path.GetTempFileName();
            var c = Path.GetTempFileName();
            File.WriteAllText(a, "same");
            File.WriteAllText(b, "same");
            File.WriteAllText(c, "other");
            Assert.True(FileSystem.FilesAreEqual(a, b));
            Assert.False(FileSystem.FilesAreEqual(a, c));
            File.Delete(a); File.Delete(b); File.Delete(c);
        }

        [Fact]
        public void BitConverterExWritesAndReadsBigEndian()
        {
            var bytes = BitConverterEx.GetBytes(0x01020304, false);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, bytes);
            Assert.Equal(0x01020304, BitConverterEx.ToInt32(bytes, 0, false));
            Assert.Equal(new byte[] { 0xAB, 0xCD }, BitConverterEx.GetBytes((ushort)0xABCD, false));
        }
    }
}
