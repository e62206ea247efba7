using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using StateTree.SaymonSpace.BL;
using StateTree.StateTreeSpace;
using Xunit;

namespace KernelServices.Tests
{
    public class StateTreeTests
    {
        /// <summary>
        /// A subscriber of the test's own that writes down what it hears.
        /// </summary>
        private class Recorder : IStateTreeSubscriber
        {
            public readonly List<string> Heard = new List<string>();
            public void OnCreate(IStateTreeNode node) { Heard.Add("create " + node.ID); }
            public void OnRename(string old_name, IStateTreeNode node) { Heard.Add("rename " + old_name + " " + node.ID); }
            public void OnDelete(IStateTreeNode node) { Heard.Add("delete " + node.ID); }
            public void OnValueChanged(object old_value, IStateTreeNode node) { Heard.Add("value " + node.ID + " " + old_value + "->" + ((IStateTreeValue)node).Value); }
            public void OnObjectChanged(IStateTreeNode node) { Heard.Add("object " + node.ID); }
            public void Close() { }
        }

        [Fact]
        public void SubscriberOfTheRootHearsChangesBelowIt()
        {
            var root = new StateTreeSpace("root");
            var recorder = new Recorder();
            root.Attach(recorder);

            var level = root.CreateSpace("studio").CreateObject("player").CreateProperty("level", StateTreeVariableType.Int);
            level.Value = 5;
            level.Value = 7;
            root.PauseNotification();
            level.Value = 9;

            Assert.Equal(new[] { "create studio", "create player", "create level", "value level ->5", "value level 5->7" }, recorder.Heard);
            Assert.Same(level, root.Find("studio/player/level", StateTreeNodeType.NodeValue));
        }

        [Fact]
        public async Task SaymonProxyCreatesAMissingObjectUnderItsParent()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var requests = new List<string>();
            var server = Task.Run(async () =>
            {
                // The children of p1 are none, so the proxy posts the new object.
                foreach (var answer in new[] { "[]", "{\"id\":\"42\",\"name\":\"Studio\"}" })
                {
                    using (var client = await listener.AcceptTcpClientAsync())
                    {
                        var stream = client.GetStream();
                        var buffer = new byte[8192];
                        var text = new StringBuilder();
                        while (!text.ToString().Contains("\r\n\r\n") || (text.ToString().StartsWith("POST") && !text.ToString().TrimEnd().EndsWith("}")))
                            text.Append(Encoding.UTF8.GetString(buffer, 0, await stream.ReadAsync(buffer, 0, buffer.Length)));
                        requests.Add(text.ToString());
                        var body = Encoding.UTF8.GetBytes(answer);
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nConnection: close\r\nContent-Length: " + body.Length + "\r\n\r\n");
                        await stream.WriteAsync(head, 0, head.Length);
                        await stream.WriteAsync(body, 0, body.Length);
                    }
                }
            });

            using (var proxy = new SaymonApiProxy())
            {
                proxy.Init("http://127.0.0.1:" + port, "token1");
                var id = await proxy.GetObjectIdAsync("p1", "Studio", "class7");

                Assert.Equal("42", id);
            }
            await server;
            listener.Stop();
            Assert.StartsWith("GET /node/api/objects/p1/children?auth-token=token1 ", requests[0]);
            Assert.StartsWith("POST /node/api/objects?auth-token=token1 ", requests[1]);
            Assert.Contains("\"parent_id\": \"p1\"", requests[1]);
        }
    }
}
