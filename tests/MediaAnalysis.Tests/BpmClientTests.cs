using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using BPMIntegrationPlugin;
using BPMIntegrationPlugin.Models;
using Host;
using Solrovan.Sys;
using Xunit;

namespace MediaAnalysis.Tests
{
    /// <summary>
    /// The BPM integration's CRM client (073) against a CRM of the test's own on 127.0.0.1.
    /// </summary>
    public class BpmClientTests : System.IDisposable
    {
        // The host sets the log facade the client writes to.
        private readonly PluginHost _host = new PluginHost();

        public void Dispose()
        {
            _host.Shutdown();
        }

        [Fact]
        public void ClientSignsInSendsUsersWithItsTokenAndReadsCovenantees()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var crm = new HttpListener();
            crm.Prefixes.Add("http://127.0.0.1:" + port + "/");
            crm.Start();
            var requests = new List<string>();
            var server = Task.Run(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    var context = crm.GetContext();
                    var body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    requests.Add(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + context.Request.Headers["BPMCSRF"] + " " + body);
                    var answer = "{}";
                    if (context.Request.Url.AbsolutePath.EndsWith("/Login"))
                        context.Response.AppendHeader("Set-Cookie", "BPMCSRF=tok123; path=/");
                    else if (context.Request.HttpMethod == "GET")
                        answer = "{\"GetCovenantiesResult\":[{\"Id\":\"7f1c\",\"Name\":\"Radio Ads\",\"ResponsibleManagerId\":3,\"LegalPersons\":[{\"Name\":\"Radio Ads Ltd\"}]}]}";
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
            });
            var settings = new IntegrationSettings { ConnectionString = "http://127.0.0.1:" + port + "/", User = "u1", Password = "p1" };

            var client = new BPMOnlineClient(new D2LogStream(DebugLog.Implementation, "BPMIntegrationPlugin"), settings).Init().Result;
            client.SendUsers(new List<ExportUser> { new ExportUser { Id = 5, Name = "Manager" } }).Wait();
            var covenantees = client.GetCovenanties().Result;

            Assert.True(server.Wait(10000));
            crm.Stop();
            Assert.Equal("POST /ServiceModel/AuthService.svc/Login  {\"UserName\":\"u1\",\"UserPassword\":\"p1\"}", requests[0]);
            Assert.Equal("POST /0/rest/TractMPUserService/SendUsers tok123 {\"users\":[{\"Id\":5,\"Name\":\"Manager\"}]}", requests[1]);
            Assert.Equal("Radio Ads Ltd", Assert.Single(Assert.Single(covenantees).LegalPersons).Name);
        }
    }
}
