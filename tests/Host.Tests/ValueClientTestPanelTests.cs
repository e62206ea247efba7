using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Host;
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Xunit;

namespace Host.Tests
{
    /// <summary>
    /// 063: the value server's test panel, on a tab as the host shows it (samples/host.cfg).
    /// </summary>
    public class ValueClientTestPanelTests : IDisposable
    {
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        private class Listener : IEventEndPoint
        {
            public readonly BlockingCollection<IEvent> Heard = new BlockingCollection<IEvent>();
            public string EventEndPointName => "Listener";
            public bool OnAcceptEvent(IEvent evt) => true;
            public IEvent OnEvent(IEvent incoming) { Heard.Add(incoming); return null; }

            public IEvent Next()
            {
                Assert.True(Heard.TryTake(out IEvent evt, 5000), "nothing heard");
                return evt;
            }
        }

        [Fact]
        public void ButtonsStoreTheSampleTreeAndAskTheServerForAValueAndItsList()
        {
            _host.Start(new[] { "[ValueServer] Solrovan.Plugins.ValueServer, SolrovanPlugins063", "[ValueClientTest] Solrovan.Plugins.ValueClientTest, SolrovanPlugins063" });
            Assert.Empty(_host.Errors);
            var listener = new Listener();
            var connection = EventManager.Connect(listener, "Listener");
            connection.Subscribe("SET_VALUE:PLAYER1", null, "ValueServer");
            connection.Subscribe("SET_INFO", null, "ValueServer");
            using (var form = new Form())
            {
                var panel = (Control)_host.Plugins.Single(p => p.UniqueId == "ValueClientTest").Plugin;
                Assert.True(((IWindowPlugin)panel).CreateChildWnd(form));
                form.Show();

                ((Button)panel.Controls["btnGetValue"]).PerformClick();
                var answer = listener.Next();
                Assert.Equal(("SET_VALUE:PLAYER1", "ValueClientTest"), (answer.Type, answer.Receiver));
                var ask = EventManager.CreateDigiEvent();
                ask.Type = "GET_VALUE:172.22.0.2";
                ask.Receiver = "ValueServer";
                ask.Sender = "Listener";
                Assert.True(EventManager.FireEvent(ask));
                Assert.Equal("HELLO_12!", listener.Next().FindNode(@"NODE1\NODE12").GetValue("TEST"));

                ((Button)panel.Controls["btnGetInfo"]).PerformClick();
                var info = listener.Next();
                Assert.Equal(("SET_INFO", "ValueClientTest"), (info.Type, info.Receiver));
            }
            connection.Disconnect();
        }
    }
}
