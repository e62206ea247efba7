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
using Newtonsoft.Json.Linq;
using StateTree.SaymonSpace;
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

        private static PluginHost StartHost(string root_url, Action<StateTreeSpace> tree = null)
        {
            var host = new PluginHost();
            tree?.Invoke(host.StateTree.Root);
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
        /// A SAYMON server: no object has children yet, a new object gets its parent's id and its
        /// name as id ("root1.Studio"), and each request is written down as "METHOD path-and-query body".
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
                        : context.Request.Url.AbsolutePath == "/node/api/objects" ? new JObject(new JProperty("id", JObject.Parse(body)["parent_id"] + "." + JObject.Parse(body)["name"]), new JProperty("name", JObject.Parse(body)["name"])).ToString() : "{}";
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
            // In the tree before the connector's first round, which could read the Level before its value is set.
            using (var host = StartHost(root_url, root => root.CreateSpace("Studio").CreateObject("Player").CreateProperty("Level", StateTreeVariableType.Int).Value = 5))
            {

                string stat = null, request;
                var seen = new StringBuilder();
                while (stat == null && requests.TryTake(out request, 10000))
                {
                    seen.AppendLine(request);
                    if (request.StartsWith("POST /node/api/objects/root1.Studio.OnAir/stat"))
                        stat = request;
                }

                // IntegrationConfig.json maps \Studio\Player to \Studio\OnAir.
                Assert.True(stat != null, seen.ToString());
                Assert.Contains("GET /node/api/objects/root1/children?auth-token=token1", seen.ToString());
                Assert.Contains("\"parent_id\": \"root1.Studio\"", seen.ToString());
                Assert.Equal("POST /node/api/objects/root1.Studio.OnAir/stat?auth-token=token1 [{\"Level\":5}]", stat);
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
        /// IntegrationConfig.json beside StateTree.dll, where the connector reads it, with maps added
        /// that take a table of the host's tree each way: an object a channel with its rows merged
        /// (MapToProps), a Rows object under each channel with its rows (MapToItems), nothing (Skip).
        /// </summary>
        [Fact]
        public void TableRowsBecomeTheObjectsThatTheirMapSays()
        {
            var config = Path.Combine(Path.GetDirectoryName(typeof(SaymonStateTreeExtender).Assembly.Location), "PluginConfigs", "SaymonConfig", "IntegrationConfig.json");
            var shipped = File.ReadAllText(config);
            var maps = JObject.Parse(shipped);
            ((JObject)maps["Maps"]).Merge(JObject.Parse(@"{
                ""\\Studio\\Meters"": { ""Type"": ""MapToProps"", ""DstPath"": ""\\Meters"", ""PropName"": ""Channel"" },
                ""\\Studio\\Peaks"": { ""Type"": ""MapToItems"", ""DstPath"": ""\\Peaks"", ""PropName"": ""Channel"", ""ChildClassName"": ""Rows"" },
                ""\\Studio\\Hidden"": { ""Type"": ""Skip"" } }"));
            File.WriteAllText(config, maps.ToString());
            var requests = new BlockingCollection<string>();
            var stats = new List<string>();
            string root_url, request;
            try
            {
                using (var listener = Server(requests, out root_url))
                using (var host = StartHost(root_url, root =>
                {
                    foreach (var name in new[] { "Meters", "Peaks", "Hidden" })
                    {
                        var table = root.CreateSpace("Studio").CreateMatrix(name);
                        table.AddColumn("Channel", StateTreeVariableType.String);
                        table.AddColumn("Level", StateTreeVariableType.Int);
                        table.AddColumn("Peak", StateTreeVariableType.Int);
                        table.SetValue("1", new Dictionary<string, object> { { "Channel", "L" }, { "Level", 5 } });
                        table.SetValue("2", new Dictionary<string, object> { { "Channel", "R" }, { "Level", 7 } });
                        table.SetValue("3", new Dictionary<string, object> { { "Channel", "L" }, { "Peak", 9 } });
                    }
                }))
                    // The connector's first round posts all four; the next ones send nothing new (a fifth ends the wait).
                    while (stats.Count < 5 && requests.TryTake(out request, stats.Count == 0 ? 10000 : 3000))
                        if (request.Contains("/stat?"))
                            stats.Add(request);
            }
            finally
            {
                File.WriteAllText(config, shipped);
            }

            Assert.Equal(new[]
            {
                @"POST /node/api/objects/root1.Meters.L/stat?auth-token=token1 [{""Channel"":""L"",""Level"":5,""Peak"":9}]",
                @"POST /node/api/objects/root1.Meters.R/stat?auth-token=token1 [{""Channel"":""R"",""Level"":7,""Peak"":null}]",
                @"POST /node/api/objects/root1.Peaks.L.Rows/stat?auth-token=token1 [{""Channel"":""L"",""Level"":5,""Peak"":null},{""Channel"":""L"",""Level"":null,""Peak"":9}]",
                @"POST /node/api/objects/root1.Peaks.R.Rows/stat?auth-token=token1 [{""Channel"":""R"",""Level"":7,""Peak"":null}]",
            }, stats.OrderBy(r => r));
        }
    }
}
