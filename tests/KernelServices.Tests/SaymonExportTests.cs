using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Host;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using StateTree.SaymonSpace;
using StateTree.SaymonSpace.BL.Configs;
using StateTree.SaymonSpace.BL.States;
using StateTree.StateTreeSpace;
using Xunit;

namespace KernelServices.Tests
{
    /// <summary>
    /// The SAYMON connector (070) as samples/kernel.cfg loads it, with its settings in the host's
    /// settings file, pushing the host's state tree to a SAYMON server of the test's own.
    /// </summary>
    public class SaymonExportTests
    {
        private const string SettingsNode = "Plugins\\MainMenu.SaymonStateTreeExtender";

        private static PluginHost StartHost(string root_url)
        {
            var host = new PluginHost();
            var settings = host.Settings.Node(SettingsNode);
            settings.SetValue("RootUrl", root_url);
            settings.SetValue("AuthToken", "token1");
            settings.SetValue("ObjectId", "root1");
            settings.SetValue("NestedObjectClassId", "class7");
            host.Start(File.ReadAllLines(FactoryFarmTests.Sample));
            Assert.Empty(host.Errors);
            return host;
        }

        /// <summary>
        /// A SAYMON server: no object has children yet, a new object gets the id "id-" + its name,
        /// and each request is written down as "METHOD path-and-query body".
        /// </summary>
        private static HttpListener Server(BlockingCollection<string> requests, out string root_url)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            root_url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add(root_url);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    requests.Add(context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + body);
                    string answer = context.Request.HttpMethod == "GET" ? "[]"
                        : context.Request.Url.AbsolutePath == "/node/api/objects" ? new JObject(new JProperty("id", "id-" + JObject.Parse(body)["name"]), new JProperty("name", JObject.Parse(body)["name"])).ToString() : "{}";
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void ValueSetInTheHostsTreeIsPostedUnderItsMappedObject()
        {
            var requests = new BlockingCollection<string>();
            string root_url;
            using (var listener = Server(requests, out root_url))
            using (var host = StartHost(root_url))
            {
                host.StateTree.Root.CreateSpace("Studio").CreateObject("Player").CreateProperty("Level", StateTreeVariableType.Int).Value = 5;

                string stat = null, request;
                var seen = new StringBuilder();
                while (stat == null && requests.TryTake(out request, 10000))
                {
                    seen.AppendLine(request);
                    if (request.StartsWith("POST /node/api/objects/id-OnAir/stat"))
                        stat = request;
                }

                // IntegrationConfig.json maps \Studio\Player to \Studio\OnAir.
                Assert.True(stat != null, seen.ToString());
                Assert.Contains("GET /node/api/objects/root1/children?auth-token=token1", seen.ToString());
                Assert.Contains("\"parent_id\": \"id-Studio\"", seen.ToString());
                Assert.Equal("POST /node/api/objects/id-OnAir/stat?auth-token=token1 [{\"Level\":5}]", stat);
            }
        }

        [Fact]
        public void EmptyAuthTokenIsRefusedAndTheSettingsStayAsTheyWere()
        {
            using (var host = StartHost("http://127.0.0.1:9/"))
            {
                var action = host.Actions["MainMenu"].OfType<SaymonSettingsAction>().Single();
                string refused = null;
                int step = 0;
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible);
                        if (form == null)
                            return;
                        var button = form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).OfType<Button>();
                        if (step == 0 && form.Text == action.Info.Title)
                        {
                            action.AuthToken = "";
                            form.BeginInvoke(new Action(button.Single(b => b.Text == "OK").PerformClick));
                            step++;
                        }
                        else if (step == 1 && form.GetType().Name == "MessageBoxForm")
                        {
                            refused = (string)form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
                            form.Close();
                            step++;
                        }
                        else if (step == 2 && form.Text == action.Info.Title)
                        {
                            button.Single(b => b.Text == "Cancel").PerformClick();
                            step++;
                        }
                    };
                    timer.Start();
                    action.Do(null, null);
                }

                Assert.Equal("Auth Token cannot be empty", refused);
                Assert.Equal("token1", host.Settings.Node(SettingsNode).GetValue("AuthToken"));
                Assert.Equal("token1", action.AuthToken);
            }
        }

        [Fact]
        public void SettingsAcceptedInTheDialogAreKeptAndTheConnectorSendsWithThem()
        {
            var requests = new BlockingCollection<string>();
            string root_url;
            using (var listener = Server(requests, out root_url))
            using (var host = StartHost(root_url))
            {
                var action = host.Actions["MainMenu"].OfType<SaymonSettingsAction>().Single();
                using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
                {
                    timer.Tick += (s, e) =>
                    {
                        var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == action.Info.Title);
                        if (form == null)
                            return;
                        timer.Stop();
                        action.AuthToken = "token2";
                        form.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    };
                    timer.Start();
                    action.Do(null, null);
                }

                Assert.Equal("token2", host.Settings.Node(SettingsNode).GetValue("AuthToken"));
                host.StateTree.Root.CreateSpace("Studio").CreateObject("Player").CreateProperty("Level", StateTreeVariableType.Int).Value = 5;
                string request;
                bool sent = false;
                while (!sent && requests.TryTake(out request, 10000))
                    sent = request.Contains("auth-token=token2");
                Assert.True(sent);
            }
        }

        /// <summary>
        /// The map of IntegrationConfig.json, given by the test.
        /// </summary>
        private class Map : SaymonObjectConfigManager
        {
            public Map(string json) : base(JsonConvert.DeserializeObject<SaymonConfig>(json))
            {
            }
        }

        private static IEnumerable<string> WithData(SaymonObject parent, string path)
        {
            return parent.Children.Values.OrderBy(o => o.Name).SelectMany(o => (o.Data == null ? new string[0] : new[] { path + "\\" + o.Name + "=" + o.Data.ToString(Formatting.None) })
                .Concat(WithData(o, path + "\\" + o.Name)));
        }

        [Theory]
        [InlineData("MapToProps", @"\Meters\L=[{""Channel"":""L"",""Level"":5,""Peak"":9}] \Meters\R=[{""Channel"":""R"",""Level"":7}]")]
        [InlineData("MapToItems", @"\Meters\L\Rows=[{""Channel"":""L"",""Level"":5},{""Channel"":""L"",""Peak"":9}] \Meters\R\Rows=[{""Channel"":""R"",""Level"":7}]")]
        [InlineData("Skip", "")]
        public void TableRowsBecomeTheObjectsThatTheirMapSays(string type, string objects)
        {
            var manager = new SaymonObjectStateManager(new Map(@"{ ""Maps"": { ""\\Studio\\Meters"": { ""Type"": """ + type + @""", ""DstPath"": ""\\Meters"", ""PropName"": ""Channel"", ""ChildClassName"": ""Rows"" } } }"));
            manager.Init("root1", "class7");
            manager.UpdateData(@"\Studio\Meters", JArray.Parse(@"[{""Channel"":""L"",""Level"":5},{""Channel"":""R"",""Level"":7},{""Channel"":""L"",""Peak"":9}]"));

            Assert.Equal(objects, string.Join(" ", WithData(manager.RootObject, "")));
        }
    }
}
