using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading;
using CommonHandlers.EmailSender;
using D3API.Common.ValueContainer;
using D3API.Common.WCF;
using Host;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Serialization;
using Solrovan.Sys;
using Solrovan.ValueSafe;
using TaskProgress;
using Xunit;
using Assert = Xunit.Assert;

namespace Core.Tests
{
    public class CoreJobsTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        [Fact]
        public void EndPointReceivesAnEventAnotherSends()
        {
            var received = new ManualResetEventSlim();
            IEvent got = null;
            var receiver = new DelegateEventReceiver(e => { got = e; received.Set(); return null; }, "RX");
            receiver.Subscribe("PING", null, null, null);

            var evt = EventManager.CreateDigiEvent();
            evt.Type = "PING";
            evt.Sender = "TX";
            evt.CreateNode("BODY").SetValue("N", 5);
            Assert.True(EventManager.FireEvent(evt));

            Assert.True(received.Wait(5000));
            Assert.Equal(5, got.FindNode("BODY").GetValue("N"));
        }

        [DataContract]
        public class Sample
        {
            [DataMember] public string Name;
            [DataMember] public int Count;
        }

        [Fact]
        public void SettingsWrittenToAValueContainerReadBack()
        {
            var node = new ValueNode("settings");
            new VCSerializer().Serialize(new Sample { Name = "a", Count = 3 }, node.CreateNode("obj"));
            node.SetValue("Port", "8080");

            var back = new VCSerializer().Deserialize<Sample>(node.FindNode("obj"));
            int port = 0;
            Assert.True(VCLoader.Load(node, "Port", ref port));
            Assert.Equal(("a", 3, 8080), (back.Name, back.Count, port));
            Assert.False(VCLoader.Load(node, "Missing", ref port));
        }

        [Serializable]
        public class NameList
        {
            public List<string> Names { get; set; }
        }

        private class ItemList : ValueNode, IValueContainer2
        {
            public readonly List<object> Items = new List<object>();
            public ItemList() : base("list") { }
            IValueContainer IValueContainer.CreateNode(string path, string name_for_user) { return this; }
            public void AddValue(string name, object value) { Items.Add(value); }
            public IValueContainer2 AddNode(string name) { return new ItemList(); }
        }

        [Fact]
        public void ListWithAnEmptyEntryIsSavedWithItsOtherEntries()
        {
            var list = new ItemList();
            var serialize = typeof(VCSerializer).Assembly.GetType("Solrovan.Serialization.VCSerializer2").GetMethod("Serialize");
            serialize.Invoke(null, new object[] { new NameList { Names = new List<string> { "a", null, "b" } }, list });
            Assert.Equal(new object[] { "a", "b" }, list.Items);
        }

        [Fact]
        public void SafeValueContainerKeepsItsTreeInAFile()
        {
            var file = Path.GetTempFileName();
            var safe = new SafeValueContainerRoot(file);
            safe.CreateNode("A").SetValue("B", "text");
            safe.Save();
            safe.RemoveFromSaver();

            var again = new SafeValueContainerRoot(file);
            Assert.Equal("text", again.FindNode("A").GetValue("B"));
            again.RemoveFromSaver();
        }

        [Fact]
        public void SaverKeepsSavingAfterAFileItCannotWrite()
        {
            var unwritable = new SafeValueContainerRoot(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "missing-folder.state"));
            var file = Path.GetTempFileName();
            var safe = new SafeValueContainerRoot(file);
            unwritable.SetValue("A", "lost");
            safe.SetValue("A", "kept");
            for (int i = 0; i < 100 && safe.Dirty; i++)
                Thread.Sleep(100);
            safe.RemoveFromSaver();
            unwritable.RemoveFromSaver();

            var again = new SafeValueContainerRoot(file);
            Assert.Equal("kept", again.GetValue("A"));
            again.RemoveFromSaver();
        }

        [Fact]
        public void ChangesAreSavedOnceTheirFileCanBeWritten()
        {
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            var file = Path.Combine(folder, "late-folder.state");
            var safe = new SafeValueContainerRoot(file);
            safe.SetValue("A", "kept");
            Assert.ThrowsAny<IOException>(() => safe.Save());
            Directory.CreateDirectory(folder);
            for (int i = 0; i < 100 && safe.Dirty; i++)
                Thread.Sleep(100);
            safe.RemoveFromSaver();

            var again = new SafeValueContainerRoot(file);
            Assert.Equal("kept", again.GetValue("A"));
            again.RemoveFromSaver();
        }

        [ServiceContract]
        public interface IEcho
        {
            [OperationContract] string Echo(string text);
        }

        public class EchoService : IEcho
        {
            public string Echo(string text) { return text; }
        }

        [Fact]
        public void HostsOpenAgainAfterTheyWereClosed()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string uri = string.Format("net.tcp://127.0.0.1:{0}/", ((IPEndPoint)l.LocalEndpoint).Port);
            l.Stop();
            HostsManager.AppendEndPoint<NetTcpBinding>(uri, "echo", typeof(EchoService), typeof(IEcho), false, set_binding_method: b => b.Security.Mode = SecurityMode.None);
            try
            {
                HostsManager.OpenAll();
                HostsManager.CloseAll();
                HostsManager.OpenAll();
                var echo = ClientHost.CreateChannel<IEcho, NetTcpBinding>(uri, "echo", null, b => b.Security.Mode = SecurityMode.None);
                Assert.Equal("back", echo.Echo("back"));
                ((IClientChannel)echo).Close();
            }
            finally
            {
                HostsManager.ClearAll();
            }
        }

        [Fact]
        public void ExportedSingletonIsImportedOnceAndExportedOnlyOnce()
        {
            var composition = new CompositionManager();
            var export = new Exporting(typeof(ISampleExportInterface), CreationPolicy.Singleton);
            composition.AddExport(export, typeof(SampleSingletonExport));

            var first = composition.Import(typeof(ISampleExportInterface));
            Assert.IsType<SampleSingletonExport>(first);
            Assert.Same(first, composition.Import(typeof(ISampleExportInterface)));
            Assert.Null(composition.Import(typeof(IDisposable)));
            Assert.Throws<DigiAssException>(() => composition.AddExport(export, typeof(SampleSingletonExport)));
        }

        [Fact]
        public void ProgressPassesThroughTheProxyAndCancelStopsOnce()
        {
            var progress = new TaskProgressImpl();
            var proxy = new ProgressCallbackProxy(progress) { From = 10, To = 30, Position = 20 };
            int cancels = 0;
            proxy.Cancellable = new CancellableImpl(() => cancels++);

            Assert.Equal(50.0, progress.Percent());
            Assert.False(progress.IsCancelled());
            Assert.True(proxy.Cancel());
            proxy.Cancel();
            Assert.True(progress.IsCancelled());
            Assert.Equal(1, cancels);
        }

        public class Calculator
        {
            public int Add(int a, int b) { return a + b; }
        }

        [Fact]
        public void RemoteMethodCallReturnsItsResult()
        {
            var calculator = new Calculator();
            var callee = new EvtMethodCaller("CALLEE");
            callee.ExtEvtHandler = e => callee.DoRetCall(e, id => id == "calc" ? calculator : null);
            callee.Subscribe(EvtMethodCaller.EvtName, "CALLEE", null, null);

            var caller = new EvtMethodCaller("CALLER");
            Assert.Equal(5, caller.ResultMethod("CALLEE", "calc", "Add", 2, 3));
        }

        public class Playlist
        {
            public List<string> Items { get; } = new List<string> { "a", "b" };
        }

        [Fact]
        public void RemovedAndReplacedItemsOfACollectionAreRemovedOnTheRemoteSide()
        {
            var remote = new Playlist();
            var receiver = new EvtMethodCaller(EvtMethodCaller.NameNotify);
            receiver.ExtEvtHandler = e => { lock (remote) receiver.ProcessEvent(e, id => id == "list" ? remote : null); return null; };
            receiver.Subscribe(EvtMethodCaller.EvtName, EvtMethodCaller.NameNotify, null, null);

            var sender = new EvtMethodCaller("SOURCE");
            var local = new ObservableCollection<string> { "a", "b" };
            local.CollectionChanged += (s, e) => sender.OnCollectionChanged(s, sender.TranslateToCollectionChangedExtended(e, "list", "Items"));
            local.Remove("a");
            local[0] = "c";

            SpinWait.SpinUntil(() => { lock (remote) return remote.Items.SequenceEqual(local) || remote.Items.Count > 2; }, 5000);
            Assert.Equal(new[] { "c" }, remote.Items);
        }

        [TestClass]
        public class SelfTests
        {
            public static int Runs;
            [TestMethod] public void Passes() { Runs++; }
        }

        [TestClass]
        public class FailingSelfTests
        {
            [TestMethod] public void Fails() { throw new InvalidOperationException("broken"); }
        }

        [Fact]
        public void SelfTestRunnerRunsATestClassAndReportsTheResult()
        {
            var executor = new TestExecutor();
            bool? result = null;
            var done = new ManualResetEventSlim();
            executor.Completed += ok => { result = ok; done.Set(); };

            executor.AddTestClass(new SelfTests());
            executor.Start();
            Assert.True(done.Wait(10000));
            Assert.True(result);
            Assert.Equal(1, SelfTests.Runs);

            done.Reset();
            executor.AddTestClass(new FailingSelfTests());
            executor.Start();
            Assert.True(done.Wait(10000));
            Assert.False(result);
            executor.Dispose();
        }

        [Fact]
        public void TranslatorPicksTheTextOfTheCulture()
        {
            var culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru-RU");
                Assert.Equal("Да", TextTranslator.TranslateKey("Да-=-Yes"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                Assert.Equal("Yes", TextTranslator.TranslateKey("Да-=-Yes{{tail"));
                Assert.Equal("as is", TextTranslator.TranslateKey("Z_as is"));
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void MailGoesToTheSmtpServerOfTheSharedSettings()
        {
            var smtp = new SmtpListener();
            var node = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings().CreateNode("SMTP_SERVER_PARAMS", "");
            node.SetValue("SmtpServerAddress", "127.0.0.1");
            node.SetValue("SmtpServerPort", smtp.Port);
            node.SetValue("MailFrom", "host@example.org");
            node.SetValue("EnableNotification", true);

            SolrovanEnvironment.EmailSenderImpl.SendBlocking("one@example.org; two@example.org", "Task done", "Body text", null, CancellationToken.None);

            Assert.True(smtp.Done.Wait(10000));
            Assert.Contains(smtp.Lines, l => l.StartsWith("RCPT TO:<two@example.org>"));
            Assert.Contains(smtp.Lines, l => l == "Subject: Task done");
        }
    }
}
