using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Host;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Serialization;
using ValueRemoteSource.Client.Model;
using ValueRemoteSource.Client.ViewModel;
using Xunit;

namespace ValueTools.Tests
{
    public class UrlDataSourceTests
    {
        /// <summary>
        /// A data source whose document is a URL: the service reads it over HTTP and sets the
        /// value its XPath selects at the value server.
        /// </summary>
        [Fact]
        public void UrlSourceIsReadOverHttpAndItsValueSet()
        {
            int FreePort()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                var free = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                return free;
            }
            int port = FreePort(), wcf_port = FreePort();
            var web = new HttpListener();
            web.Prefixes.Add($"http://127.0.0.1:{port}/");
            web.Start();
            web.BeginGetContext(Serve, web);

            using (var host = new PluginHost())
            {
                var got = new BlockingCollection<IEvent>();
                var writes = new DelegateEventReceiver(e => { got.Add(e); return null; }, "TEST");
                writes.Subscribe("SET_VALUE", "ValueServer", null, null);
                host.Settings.CreateNode("Global\\ValueRemoteSource", "").SetValue("Port", (long)wcf_port);
                var ds = new DataSourcePropertyTreeNode("Weather", null, $"http://127.0.0.1:{port}/weather.xml")
                {
                    SelectedDocumentSource = DocumentSourceEnum.URL,
                    SelectedDocumentType = DocumentTypeEnum.XML,
                    SelectedEncoding = EncodingEnum.UTF8,
                    FrequencyRequest = 1,
                    Module = "ValueServer",
                };
                var v = new VariablePropertyTreeNode("TEMP", ds) { State = NodeState.Inserted };
                var root = new PropertyTreeNodeContract(ds);
                var vc = new PropertyTreeNodeContract(v);
                root.Childrens.Add(vc);
                vc.Childrens.Add(new PropertyTreeNodeContract(new SelectorPropertyTreeNode("s", SelectorTypeEnum.XPath, v, "/weather/temp") { State = NodeState.Inserted }));
                new VCSerializer().Serialize(new[] { root }, host.Settings.CreateNode("Plugins\\KernelPlugins.VRCServicePlugin", ""));
                host.Start(new[] { "load ValueRemoteSourceClient", "load ValueRemoteSourceService", "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063" });
                Assert.Empty(host.Errors);

                IEvent set;
                do
                    Assert.True(got.TryTake(out set, 15000), "no SET_VALUE");
                while (set.Type != "SET_VALUE:TEMP");
                Assert.Equal("7", ((string)set.GetValue("value")).Trim());
                writes.Disconnect();
            }
            web.Stop();
        }

        private static void Serve(IAsyncResult ar)
        {
            var web = (HttpListener)ar.AsyncState;
            HttpListenerContext context;
            try
            {
                context = web.EndGetContext(ar);
            }
            catch (Exception)
            {
                return;
            }
            web.BeginGetContext(Serve, web);
            var body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath == "/weather.xml" ? "<weather><temp>7</temp></weather>" : "");
            context.Response.StatusCode = body.Length > 0 ? 200 : 404;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
