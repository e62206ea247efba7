using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BPMIntegrationPlugin;
using Host;
using Solrovan.Actions;
using Xunit;

namespace MediaPlannerAddOns.Tests
{
    /// <summary>
    /// 073's BPM integration, the scheduled-task action of samples/scheduled-tasks.cfg, against a
    /// BPM service of the test's own on 127.0.0.1. Without SQL Server the media planner's database
    /// gives it no users, covenantees or media plans.
    /// </summary>
    public class BpmActionTests : IDisposable
    {
        private static readonly string Samples = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "samples"));
        private readonly PluginHost _host = new PluginHost();
        private readonly HttpListener _bpm = new HttpListener();
        private readonly List<string> _requests = new List<string>();
        private readonly IntegrationSettings _settings;

        public BpmActionTests()
        {
            _host.Start(File.ReadAllLines(Path.Combine(Samples, "scheduled-tasks.cfg")));
            Assert.Empty(_host.Errors);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            _bpm.Prefixes.Add(url);
            _bpm.Start();
            Task.Run(() => Serve());
            var action = (IActionWithArgs)_host.Actions["ScheduledTasks"].Single(a => a.Info.UID == "BPMIntegrationAction");
            _settings = (IntegrationSettings)action.CreateArgObject();
            _settings.ConnectionString = url;
            _settings.Password = "p1";
        }

        public void Dispose()
        {
            _bpm.Close();
            _host.Shutdown();
        }

        /// <summary>
        /// Signs in Supervisor with p1 only (the CSRF token in a cookie); answers the covenantees'
        /// GET with one covenantee, every other POST with "{}".
        /// </summary>
        private void Serve()
        {
            while (_bpm.IsListening)
            {
                var context = _bpm.GetContext();
                var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                lock (_requests)
                    _requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["BPMCSRF"] + " " + body);
                var answer = "{}";
                if (context.Request.Url.AbsolutePath.EndsWith("/Login"))
                {
                    if (body.Contains("\"UserPassword\":\"p1\""))
                        context.Response.AppendHeader("Set-Cookie", "BPMCSRF=tok123; path=/");
                    else
                    {
                        context.Response.StatusCode = 401;
                        answer = "Wrong user name or password";
                    }
                }
                else if (context.Request.HttpMethod == "GET")
                    answer = "{\"GetCovenantiesResult\":[{\"Id\":\"7f1c\",\"Name\":\"Radio Ads\",\"ResponsibleManagerId\":3,\"LegalPersons\":[{\"Name\":\"Radio Ads Ltd\"}]}]}";
                var bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private Exception Run()
        {
            var action = _host.Actions["ScheduledTasks"].Single(a => a.Info.UID == "BPMIntegrationAction");
            // On a thread of its own, as the scheduler runs its steps.
            var run = Task.Run(() => action.Do(null, _settings));
            Assert.True(((IAsyncResult)run).AsyncWaitHandle.WaitOne(30000));
            return run.Exception?.GetBaseException();
        }

        [Fact]
        public void TheActionSignsInAndSendsUsersCovenanteesAndMediaPlansWithItsToken()
        {
            Assert.Null(Run());

            Assert.Equal(new[]
            {
                "POST /ServiceModel/AuthService.svc/Login  {\"UserName\":\"Supervisor\",\"UserPassword\":\"p1\"}",
                "POST /0/rest/TractMPUserService/SendUsers tok123 {\"users\":[]}",
                "GET /0/rest/TractMPCovenanteeService/GetCovenanties tok123 ",
                "POST /0/rest/TractMPService/DeleteMediaPlans tok123 {\"mediaPlans\":[]}",
            }, _requests);
        }

        [Fact]
        public void AWrongPasswordIsRefusedAndNothingIsSent()
        {
            _settings.Password = "wrong";

            Assert.Equal("Wrong user name or password", Run().Message);
            Assert.Single(_requests);
        }
    }
}
