using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using Host;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Events;
using Solrovan.Plugins;
using StateTree.StateTreeSpace;
using StateTree.WMISpace;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// A MainMenu extender of the test assembly, for the host's extension points.
    /// </summary>
    [Extender("MainMenu")]
    public class TestMenu : IBasePlugin, IActionExtender, IAction, IActionDescription
    {
        public static int Runs;
        public void SetSite(IPluginSite site) { }
        public void Shutdown() { }
        public IEnumerable<IAction> GetActionsFor(object target) { return new IAction[] { this }; }
        public IActionDescription Info => this;
        public bool CanDo(object target, object arguments) { return true; }
        public void Do(object target, object arguments) { Runs++; }
        public string UID => "TestMenu.Run";
        public string Title => "Run";
        public string Description => "Counts its runs";
    }

    [Extender("MainMenu")]
    [DependsFrom(typeof(TestMenu))]
    public class DependentMenu : TestMenu
    {
    }

    [Extender("MainMenu")]
    [DependsFrom(typeof(HostTests))]
    public class OrphanMenu : TestMenu
    {
    }

    /// <summary>
    /// A plug-in that puts a node into the host's state tree as it starts.
    /// </summary>
    public class TreePlugin : IBasePlugin
    {
        public void SetSite(IPluginSite site)
        {
            var root = (IStateTreeSpace)SolrovanEnvironment.PluginManagerImpl.ServiceProviderInstance.GetService(typeof(IStateTreeSpace));
            root.CreateSpace("Studio").CreateObject("Mic");
        }
        public void Shutdown() { }
    }

    public interface IReleases { }

    /// <summary>
    /// A shared export whose dispose throws, as 072's release tracker does after its database
    /// cycle failed.
    /// </summary>
    [Exporting(typeof(IReleases), CreationPolicy.Shared)]
    public class FailedReleases : IReleases, IDisposable
    {
        public void Dispose() { throw new AggregateException(new InvalidOperationException("database cycle failed")); }
    }

    public class HostTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// An end point of the test's own that keeps what it is sent.
        /// </summary>
        private class Asker : IEventEndPoint
        {
            public readonly BlockingCollection<IEvent> Got = new BlockingCollection<IEvent>();
            public string EventEndPointName => "Asker";
            public bool OnAcceptEvent(IEvent evt) { return true; }
            public IEvent OnEvent(IEvent incoming) { Got.Add(incoming); return null; }

            public IEvent Next()
            {
                IEvent evt;
                Assert.True(Got.TryTake(out evt, 5000), "no event");
                return evt;
            }
        }

        private static void Send(string type, string receiver, Action<IEvent> fill = null)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = type;
            evt.Receiver = receiver;
            evt.Sender = "Asker";
            fill?.Invoke(evt);
            Assert.True(EventManager.FireEvent(evt));
        }

        [Fact]
        public void ConfigStartsPluginsInOrderAndReportsARejectedLine()
        {
            _host.Start(new[]
            {
                "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                "log true",
                "[Other] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                "log maybe",
                "# ProStream needs its site before ConfigFinished",
                "[ProStream] Solrovan.ProStreamPlugin, Solrovan059",
                "ip 127.0.0.1",
                "port " + FreePort(),
                "[Missing] No.Such.Plugin, SolrovanPlugins063",
            });

            Assert.Equal(new[] { "ValueServer", "Other", "ProStream" }, _host.Plugins.Select(p => p.UniqueId));
            Assert.Equal(2, _host.Errors.Count);
            Assert.Contains("Other: config line rejected: log maybe", _host.Errors);
            Assert.Contains(_host.Errors, e => e.StartsWith("Missing: type No.Such.Plugin"));

            _host.Shutdown();
            Assert.Equal(2, _host.Errors.Count);
            Assert.Empty(_host.Plugins);
        }

        [Fact]
        public void MainMenuActionIsOfferedAndRuns()
        {
            _host.Start(new[] { "load Host.Tests" });

            var actions = _host.Actions["MainMenu"];
            Assert.Equal(2, actions.Count);
            Assert.Contains(_host.Errors, e => e.Contains("OrphanMenu not created"));
            int before = TestMenu.Runs;
            actions[0].Do(null, null);
            Assert.Equal(before + 1, TestMenu.Runs);
        }

        [Fact]
        public void ValueServerStoresAnswersAndListsValues()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063" });
            var asker = new Asker();
            var connection = EventManager.Connect(asker, "Asker");

            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "News at 9"));
            Send("GET_VALUE:TITLE", "ValueServer");
            var answer = asker.Next();
            Assert.Equal(("SET_VALUE:TITLE", "News at 9", "ValueServer"), (answer.Type, answer.GetValue("TEXT"), answer.Sender));

            Send("GET_INFO", "ValueServer");
            var info = asker.Next();
            Assert.Equal("SET_INFO", info.Type);
            Assert.Contains("TITLE", info.OfType<IValueContainer>().Select(v => v.GetValue("ValueId")));

            Send("SET_VALUE_OPTIONS", "ValueServer", e => { e.SetValue("ValueId", "TITLE"); e.SetValue("StoreValue", 0); });
            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "Weather"));
            Send("GET_VALUE:TITLE", "ValueServer");
            answer = asker.Next();
            Assert.Equal(("SET_VALUE:TITLE", null), (answer.Type, answer.GetValue("TEXT")));
            connection.Disconnect();
        }

        [Fact]
        public void ValueServerListsOnlyTheValuesThatHoldTheInfoCondition()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063" });
            var asker = new Asker();
            var connection = EventManager.Connect(asker, "Asker");

            Send("SET_VALUE:ROUTE", "ValueServer", e => e.CreateNode("NODE1").CreateNode("TTNODE12").SetValue("TEST", "HELLO_12!"));
            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "News at 9"));
            Send("GET_INFO", "ValueServer", e => e.SetValue("Condition", "NODE1\\TTNODE12"));

            var info = asker.Next();
            Assert.Equal(new object[] { "ROUTE" }, info.OfType<IValueContainer>().Select(v => v.GetValue("ValueId")));
            connection.Disconnect();
        }

        /// <summary>
        /// WMI as the mirror meets it: every call succeeds and the classes made are heard.
        /// </summary>
        private class WmiRecorder : IWmiHelper
        {
            public readonly BlockingCollection<string> Classes = new BlockingCollection<string>();
            public bool AddClass(string scope, string className) { Classes.Add(className); return true; }
            public bool NamespaceExists(string rootNamespace, string nameSpace) => false;
            public bool ClassExists(string scope, string className) => false;
            public bool VariableExists(string scope, string className, string variable) => false;
            public bool AddNamespace(string rootNamespace, string nameSpace) => true;
            public bool DeleteNamespace(string rootNamespace, string nameSpace) => true;
            public bool DeleteClass(string scope, string className) => true;
            public bool AddVariable(string scope, string className, string variable, System.Management.CimType cimType) => true;
            public bool RenameVariable(string scope, string className, string oldName, string newName) => true;
            public bool DeleteVariable(string scope, string className, string variable) => true;
            public bool UpdateVariableValue(string scope, string className, WmiVariable wmiVariable) => true;
            public bool InsertRow(string scope, string className, List<WmiVariable> row) => true;
            public bool UpdateRow(string scope, string className, List<WmiVariable> row) => true;
            public List<string> GetAllQualifiers(string scope, string className) => new List<string>();
            public bool DeleteRowsByCondition(string scope, string className, WmiCondition condition) => true;
            public bool DeleteRowOfValues(string scope, string className, string rowKey) => true;
            public bool ClearAllRows(string scope, string className) => true;
            public bool ClearAllVariables(string scope, string className) => true;
        }

        [Fact]
        public void StateTreeNodeMadeAsAPluginStartsReachesTheWmiMirror()
        {
            var wmi = new WmiRecorder();
            _host.StateTree.WmiHelper = wmi;
            _host.Settings.Node("Plugins\\MainMenu.WmiStateTreeExtender").SetValue("IsActive", true);
            _host.Start(new[] { "load StateTree", "[Tree] Host.Tests.TreePlugin, Host.Tests" });

            Assert.True(wmi.Classes.TryTake(out var made, 5000), "no WMI class made");
            Assert.EndsWith("Mic", made);
        }

        [Fact]
        public void SettingsAreSavedWhenASharedExportFailsToDispose()
        {
            var file = Path.Combine(Path.GetTempPath(), "Host.Tests." + Guid.NewGuid() + ".settings.xml");
            using (var host = new PluginHost())
            {
                host.Start(new[] { "settings " + file, "load Host.Tests" });
                host.CompositeImport(typeof(IReleases));
            }
            Assert.True(File.Exists(file));
            File.Delete(file);
        }

        private static void PlayerPlays(string artist, string title, MediaType type)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "NOTIFY";
            evt.Sender = "PLAYER1";
            evt.Receiver = "ProStream";
            var progress = evt.CreateNode("PROGRESS");
            progress.SetValue("ELEMS", 1);
            var elem = progress.CreateNode("ELEM_0");
            elem.SetValue("NAME", title);
            elem.SetValue("ARTIST", artist);
            elem.SetValue("ELEM_TYPE", (int)type);
            Assert.True(EventManager.FireEvent(evt));
        }

        [Fact]
        public void ProStreamPushesNowPlayingToOmnia()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + port, "player PLAYER1", "metadata_elems MUSIC", "type omnia" });

            PlayerPlays("Jingle", "Station ID", MediaType.eJingles);
            PlayerPlays("Artist A", "Song B", MediaType.eMusic);

            var accept = listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000));
            string xml;
            using (var client = accept.Result)
                xml = new StreamReader(client.GetStream(), Encoding.UTF8).ReadToEnd();
            listener.Stop();
            Assert.Contains("<ARTIST><![CDATA[Artist A]]></ARTIST><TITLE><![CDATA[Song B]]></TITLE>", xml);
        }

        [Fact]
        public void ProStreamServesNowPlayingToSound4()
        {
            int port = FreePort();
            _host.Start(new[] { "[ProStream] Solrovan.ProStreamPlugin, Solrovan059", "ip 127.0.0.1", "port " + port, "player PLAYER1", "metadata_elems MUSIC", "type sound4" });

            PlayerPlays("Artist A", "Song B", MediaType.eMusic);
            string xml = null;
            for (int i = 0; i < 50 && (xml == null || !xml.Contains("Song B")); i++)
            {
                Thread.Sleep(100);
                xml = new WebClient().DownloadString($"http://127.0.0.1:{port}/metadata");
            }
            Assert.Contains("<TITLE><![CDATA[Song B]]></TITLE>", xml);
        }
    }
}
