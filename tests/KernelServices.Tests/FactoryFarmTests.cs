using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using Host;
using Solrovan.Plugins;
using Xunit;

namespace KernelServices.Tests
{
    [DataContract]
    public class Clip
    {
        [DataMember] public string Name { get; set; }
    }

    [DataContract]
    public class ClipState
    {
        [DataMember] public string Status { get; set; }
    }

    [DataContract]
    public class ClipFactorySettings
    {
        [DataMember] public int Limit { get; set; }
    }

    [DataContract]
    public class ClipFactoryState
    {
        [DataMember] public int Count { get; set; }
    }

    /// <summary>
    /// A factory of the test's own at the FactoryFarm extension point: keeps clips by id and
    /// tells of each new one.
    /// </summary>
    [Extender("FactoryFarm")]
    public class ClipFactory : IManagedFactoryAdv<Clip, ClipState, ClipFactorySettings, ClipFactoryState>
    {
        private readonly Dictionary<string, Clip> _clips = new Dictionary<string, Clip>();

        public string UID => "Clips";
        public IEnumerable<Type> KnownTypes => new[] { typeof(Clip), typeof(ClipState), typeof(ClipFactorySettings), typeof(ClipFactoryState) };

        public string CreateObject(Clip settings)
        {
            var id = "clip" + (_clips.Count + 1);
            _clips[id] = settings;
            ObjectChanged?.Invoke(id, new ClipState { Status = "created " + settings.Name });
            return id;
        }

        public IEnumerable<string> GetObjectIds() => _clips.Keys.ToList();
        public Clip GetSettings(string uid) => _clips.TryGetValue(uid, out var clip) ? clip : null;
        public bool TuneObject(string uid, Clip settings) => false;
        public bool DeleteObject(string uid) => _clips.Remove(uid);
        public ClipState GetObjState(string uid) => null;
        public ClipFactoryState FactoryState => new ClipFactoryState { Count = _clips.Count };
        public ClipFactorySettings FactorySettings { get; set; }
        public event Action<string, ClipState> ObjectChanged;
        public event Action<ClipFactoryState> FactoryChanged;
    }

    public class FactoryFarmTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public FactoryFarmTests()
        {
            _host.Start(new[] { "load KernelServices.Tests" }.Concat(File.ReadAllLines(Sample)));
        }

        /// <summary>
        /// samples/kernel.cfg
        /// </summary>
        public static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples", "kernel.cfg");

        public void Dispose()
        {
            _host.Shutdown();
        }

        [Fact]
        public void RemoteFactoryUsesTheFarmsFactoryOverTheBus()
        {
            Assert.Empty(_host.Errors);
            using (var remote = new RemoteFactoryAdv<Clip, ClipState, ClipFactorySettings, ClipFactoryState> { FactoryId = "Clips" })
            {
                var changed = new ManualResetEventSlim();
                string changed_id = null, status = null;
                remote.ObjectChanged += (id, state) => { changed_id = id; status = state.Status; changed.Set(); };

                var created = remote.CreateObject(new Clip { Name = "Jingle" });

                Assert.Equal("clip1", created);
                Assert.Equal(new[] { "clip1" }, remote.GetObjectIds());
                Assert.Equal("Jingle", remote.GetSettings("clip1").Name);
                Assert.Equal(1, remote.FactoryState.Count);
                Assert.True(changed.Wait(5000));
                Assert.Equal("clip1", changed_id);
                Assert.Equal("created Jingle", status);
            }
        }

        [Fact]
        public void RemoteFactoryGivesNullWhenTheCreateFails()
        {
            var remote = new RemoteFactory<Clip> { FactoryId = "NoSuchFactory" };

            Assert.Null(remote.CreateObject(new Clip { Name = "Jingle" }));
        }
    }
}
