using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using NetHelpers.Compile;
using NetHelpers.Serialization;
using NJM.Model;
using Solrovan.Plugins;
using Solrovan.Plugins.ScheduledTasks;
using Xunit;

namespace NetHelpers.Tests
{
    public interface ICalc
    {
        int Add(int a, int b);
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct Header
    {
        public short Kind;
        public int Length;
    }

    [DataContract]
    public class Item
    {
        [DataMember] public string Name;
    }

    public class Settings
    {
        public string Name { get; set; }
        public int Level { get; set; }
    }

    /// <summary>
    /// A stream that gives at most one byte a read, as a network stream may.
    /// </summary>
    public class TrickleStream : MemoryStream
    {
        public TrickleStream(byte[] bytes) : base(bytes) { }
        public override int Read(byte[] buffer, int offset, int count) { return base.Read(buffer, offset, Math.Min(count, 1)); }
    }

    public class NetHelpers043Tests
    {
        /// <summary>
        /// The title the host gives the SQL action is its LocalizedDisplayName's text in 002's
        /// resources.
        /// </summary>
        [Fact]
        public void LocalizedDisplayNameReadsItsResources()
        {
            Assert.Equal("SQL", new SolrovanComponentInfo(typeof(SQLAction), true, 1).Title);
        }

        /// <summary>
        /// An enum member's display name is its EnumDisplayName text in 041's resources, or its
        /// name where it has none.
        /// </summary>
        [Fact]
        public void EnumDisplayNameGivesResourceText()
        {
            Assert.Equal("Weekly interval", ActivityIntervalType.WeeklyInterval.GetDisplayName());
            Assert.Equal("None", DayOfWeekFlags.None.GetDisplayName());
            Assert.Equal("Monday, Tuesday", (DayOfWeekFlags.Monday | DayOfWeekFlags.Tuesday).GetDisplayName());
        }

        [Fact]
        public void InlineCompilerImplementsInterfaceFromSnippet()
        {
            var calc = new InlineCompiler().CreateImplementation<ICalc>("return a * 10 + b;");
            Assert.Equal(42, calc.Add(4, 2));
            // A snippet that only draws warnings compiles.
            calc = new InlineCompiler().CreateImplementation<ICalc>("int unused = 0; return a + b;");
            Assert.Equal(6, calc.Add(4, 2));
        }

        /// <summary>
        /// Two threads compile different snippets on one compiler: the second starts while the
        /// first compiles and ends after it. Each snippet's type is cached under its own code.
        /// </summary>
        [Fact]
        public void InlineCompilerUsedByTwoThreadsCachesEachSnippetUnderItsOwnCode()
        {
            var compiler = new InlineCompiler();
            var first_compiled = new ManualResetEventSlim();
            var second_compiled = new ManualResetEventSlim();
            Thread first = new Thread(() => compiler.CreateImplementation<ICalc>("return a - b;"));
            Thread second = new Thread(() => compiler.CreateImplementation<ICalc>("return a * b;"));
            // Runs as each compiled snippet's assembly loads, before the compiler caches its type.
            AssemblyLoadEventHandler hold = (s, e) =>
            {
                if (e.LoadedAssembly.IsDynamic || !e.LoadedAssembly.GetExportedTypes().Any(t => t.Namespace == "InlineCompiler"))
                {
                    return;
                }
                if (Thread.CurrentThread == first)
                {
                    first_compiled.Set();
                    second_compiled.Wait();
                }
                else if (Thread.CurrentThread == second)
                {
                    second_compiled.Set();
                    first.Join();
                }
            };
            AppDomain.CurrentDomain.AssemblyLoad += hold;
            try
            {
                first.Start();
                first_compiled.Wait();
                second.Start();
                second.Join();
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyLoad -= hold;
            }

            Assert.Equal(2, new InlineCompiler().CreateImplementation<ICalc>("return a - b;").Add(4, 2));
            Assert.Equal(8, new InlineCompiler().CreateImplementation<ICalc>("return a * b;").Add(4, 2));
        }

        [Fact]
        public void CopyFromWritesTheSourcesValuesIntoTheDestination()
        {
            var source = new Settings { Name = "jingle", Level = 1 };
            var dst = new Settings { Name = "spot", Level = 2 };
            CopyFromHelper<Settings>.CopyFrom(source, dst);
            Assert.Equal("jingle", dst.Name);
            Assert.Equal(1, dst.Level);
            Assert.Equal("jingle", source.Name);
        }

        [Fact]
        public void StructHelperRoundTrip()
        {
            var bytes = StructHelper.StructToByte(new Header { Kind = 7, Length = 1000 });
            Assert.Equal(6, bytes.Length);
            var back = StructHelper.ByteToStruct<Header>(bytes);
            Assert.Equal(7, back.Kind);
            Assert.Equal(1000, back.Length);
            // A stream that gives the struct in pieces still gives it whole.
            Assert.Equal(1000, new TrickleStream(bytes).ReadStruct<Header>().Length);
        }

        [Fact]
        public void DataContractRoundTripThroughString()
        {
            var text = SerializationHelper.SerializeDataContractToString(new Item { Name = "jingle" });
            var back = (Item)SerializationHelper.DeserializeDataContractFromString(typeof(Item), text);
            Assert.Equal("jingle", back.Name);
        }

        [Fact]
        public void EventsProxyDeliversEventsInOrder()
        {
            var proxy = EventsProxy.GetInstance();
            var got = new List<int>();
            var done = new ManualResetEventSlim();
            List<IEventsQueue> handlers = null;
            proxy.AddReferenceHandler<int>(ref handlers, (s, e) => { got.Add(e); if (e == 3) done.Set(); });
            proxy.CallReferenceHandlers(handlers, this, 1);
            proxy.CallReferenceHandlers(handlers, this, 2);
            proxy.CallReferenceHandlers(handlers, this, 3);
            Assert.True(done.Wait(5000));
            EventsProxy.ReleaseInstance();
            Assert.Equal(new[] { 1, 2, 3 }, got);
        }

        [Fact]
        public void EventsProxyGoesOnAfterAHandlerThrows()
        {
            var proxy = EventsProxy.GetInstance();
            var got = new List<int>();
            var done = new ManualResetEventSlim();
            List<IEventsQueue> handlers = null;
            proxy.AddReferenceHandler<int>(ref handlers, (s, e) => throw new InvalidOperationException());
            proxy.AddReferenceHandler<int>(ref handlers, (s, e) => { got.Add(e); if (e == 2) done.Set(); });
            proxy.CallReferenceHandlers(handlers, this, 1);
            proxy.CallReferenceHandlers(handlers, this, 2);
            Assert.True(done.Wait(5000));
            EventsProxy.ReleaseInstance();
            Assert.Equal(new[] { 1, 2 }, got);
        }
    }
}
