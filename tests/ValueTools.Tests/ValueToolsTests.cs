using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Serialization;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.ViewModel;
using Xunit;

namespace ValueTools.Tests
{
    public class ValueToolsTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "ValueTools.Tests." + Guid.NewGuid().ToString("N"));
        private readonly string _system = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SYSTEM");

        public ValueToolsTests()
        {
            Directory.CreateDirectory(_dir);
            if (Directory.Exists(_system))
                Directory.Delete(_system, true);
        }

        public void Dispose()
        {
            _host.Shutdown();
            Directory.Delete(_dir, true);
            if (Directory.Exists(_system))
                Directory.Delete(_system, true);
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

        private static void WaitFor(Func<bool> done, string what)
        {
            for (int i = 0; i < 100 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
            Assert.True(done(), what);
        }

        /// <summary>
        /// Asks the value server for a value until it holds one with a "value" that passes the check.
        /// </summary>
        private static string ValueAtValueServer(string name, Func<string, bool> check)
        {
            var asker = new Asker();
            var connection = EventManager.Connect(asker, "Asker");
            string value = null;
            WaitFor(() =>
            {
                Send("GET_VALUE:" + name, "ValueServer");
                IEvent answer;
                if (asker.Got.TryTake(out answer, 1000))
                    value = answer.GetValue("value") as string;
                return value != null && check(value);
            }, "value server has no " + name);
            connection.Disconnect();
            return value;
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void XmlWriterWritesValueSetAtValueServerAndRunsItsProgram()
        {
            var file = Path.Combine(_dir, "title.xml");
            var copy = Path.Combine(_dir, "copy.xml");
            _host.Start(new[]
            {
                "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
                "[XmlWriter] Solrovan.Plugins.ValueXMLWriter, SolrovanPlugins033",
                $"SettingItem \"TITLE;{file};UTF-8;cp;%FILE% {copy};/bin;-1;ValueServer\"",
            });
            Assert.Empty(_host.Errors);

            Send("SET_VALUE:TITLE", "ValueServer", e => e.SetValue("TEXT", "News at 9"));

            WaitFor(() => File.Exists(copy) && File.ReadAllText(copy).Contains("News at 9"), "program did not copy the written file");
            var xml = XElement.Parse(File.ReadAllText(file));
            Assert.Equal("News at 9", xml.Elements("value").Single(v => (string)v.Attribute("name") == "TEXT").Value);
        }

        [Fact]
        public void NotifySenderFiresItsEventAndMonitorCapturesIt()
        {
            Directory.CreateDirectory(_system);
            new XElement("NotifySenderSettings", new XElement("Event",
                new XElement("Id", "e1"), new XElement("Name", "Ping"), new XElement("Type", "TEST_PING"),
                new XElement("Sender", "Tester"), new XElement("Receiver", "Nobody"),
                new XElement("Parameters", "<node name=\"event\"><value name=\"Text\" type=\"string\">hello</value></node>"),
                new XElement("ParametersIsChecked", "True"))).Save(Path.Combine(_system, "NotifySenderSettings.xml"));
            _host.Start(new[]
            {
                "[NotifySender] Solrovan.ServicePlugins.NotifySender.NotifySender_Plugin, SolrovanServicePlugins",
                "[NotifyMonitor] Solrovan.ServicePlugins.NotifyMonitor.NotifyMonitor_Plugin, SolrovanServicePlugins",
            });
            Assert.Empty(_host.Errors);

            using (var form = new Form { Size = new System.Drawing.Size(1300, 500) })
            {
                var sender = (Control)_host.Plugins.Single(p => p.UniqueId == "NotifySender").Plugin;
                var monitor = (Control)_host.Plugins.Single(p => p.UniqueId == "NotifyMonitor").Plugin;
                Assert.True(((IWindowPlugin)sender).CreateChildWnd(form));
                Assert.True(((IWindowPlugin)monitor).CreateChildWnd(form));
                ((IWindowPlugin)monitor).SetWindowPosSize(620, 0, 650, 450);
                form.Show();

                ((Button)sender.Controls.Find("SendBtn", true).Single()).PerformClick();

                var grid = (DataGridView)monitor.Controls.Find("MainGrid", true).Single();
                WaitFor(() => grid.RowCount == 1, "monitor shows no notification");
                var row = grid.Rows[0];
                Assert.Equal(("Tester", "Nobody", "TEST_PING"), ((string)row.Cells["Sender"].Value, (string)row.Cells["Receiver"].Value, (string)row.Cells["Type"].Value));
            }
        }

        private void KernelSettings(int port)
        {
            _host.Settings.CreateNode("Global\\ValueRemoteSource", "").SetValue("Port", (long)port);
        }

        private static PropertyTreeNodeContract DataSource(string name, string path, DocumentTypeEnum type, string variable, SelectorTypeEnum selectorType, string selector)
        {
            var ds = new DataSourcePropertyTreeNode(name, null, path)
            {
                SelectedDocumentSource = DocumentSourceEnum.FileSystem,
                SelectedDocumentType = type,
                SelectedEncoding = EncodingEnum.UTF8,
                FrequencyRequest = 1,
                Module = "ValueServer",
            };
            // New nodes are marked inserted, as the settings dialog marks them.
            var v = new VariablePropertyTreeNode(variable, ds) { State = NodeState.Inserted };
            var root = new PropertyTreeNodeContract(ds);
            var vc = new PropertyTreeNodeContract(v);
            root.Childrens.Add(vc);
            vc.Childrens.Add(new PropertyTreeNodeContract(new SelectorPropertyTreeNode("s", selectorType, v, selector) { State = NodeState.Inserted }));
            return root;
        }

        /// <summary>
        /// The service polls its stored sources: an XML file read by XPath (also one in the code
        /// page of its declaration), a text file by a regular expression whose matches are the
        /// value's lines.
        /// </summary>
        [Fact]
        public void RemoteSourcePollsConfiguredFilesAndSetsTheirValues()
        {
            var file = Path.Combine(_dir, "weather.xml");
            File.WriteAllText(file, "<weather><city name=\"Oslo\"><temp>12</temp></city></weather>");
            var text = Path.Combine(_dir, "wind.txt");
            File.WriteAllText(text, "Wind: 12 km/h, gusts 20 km/h");
            // An XML file in the Windows-1251 code page that its declaration names.
            var city = Path.Combine(_dir, "city.xml");
            File.WriteAllText(city, "<?xml version=\"1.0\" encoding=\"windows-1251\"?><city>Минск</city>", System.Text.Encoding.GetEncoding(1251));
            var city_source = DataSource("City", city, DocumentTypeEnum.XML, "CITY", SelectorTypeEnum.XPath, "/city");
            ((DataSourcePropertyTreeNode)city_source.Current).SelectedEncoding = EncodingEnum.Win1251;
            KernelSettings(FreePort());
            new VCSerializer().Serialize(new[] { DataSource("Weather", file, DocumentTypeEnum.XML, "TEMP", SelectorTypeEnum.XPath, "/weather/city/temp"),
                DataSource("Wind", text, DocumentTypeEnum.PlainText, "WIND", SelectorTypeEnum.RegExp, @"\d+ km/h"), city_source },
                _host.Settings.CreateNode("Plugins\\KernelPlugins.VRCServicePlugin", ""));
            _host.Start(new[]
            {
                "load ValueRemoteSourceClient",
                "load ValueRemoteSourceService",
                "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063",
            });
            Assert.Empty(_host.Errors);

            Assert.Equal("12", ValueAtValueServer("TEMP", v => true).Trim());
            Assert.Equal(new[] { "12 km/h", "20 km/h" }, ValueAtValueServer("WIND", v => true).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("Минск", ValueAtValueServer("CITY", v => true).Trim());
            File.WriteAllText(file, "<weather><city name=\"Oslo\"><temp>14</temp></city></weather>");
            ValueAtValueServer("TEMP", v => v.Trim() == "14");
        }
    }
}
