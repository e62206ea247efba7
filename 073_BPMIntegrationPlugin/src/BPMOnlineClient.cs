/*
 * Wraps HTTP calls to a remote service: Init runs Auth, which creates the HttpClient, posts
 * credentials as JSON and copies the BPMCSRF cookie value into a default header that every later
 * request sends. The public methods send export models as JSON bodies or read covenantees back,
 * all through PostObjectAsync or GetAsync. Both helpers throw a plain Exception carrying the
 * response body when the status is not a success code. Init must therefore be awaited before any
 * other call.
 */
using Solrovan.Sys;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using BPMIntegrationPlugin.Models;
using Newtonsoft.Json;

namespace BPMIntegrationPlugin
{
    internal class BPMOnlineClient
    {
        private readonly D2LogStream _logStream;
        private readonly IntegrationSettings _integrationSettings;
        /// <summary>
        /// Stays null until Auth runs, so each request method depends on Init having completed
        /// first.
        /// </summary>
        private HttpClient _client;

        public BPMOnlineClient(D2LogStream log_stream, IntegrationSettings integration_settings)
        {
            _logStream = log_stream;
            _integrationSettings = integration_settings;
        }

        /// <summary>
        /// Returns the same instance so construction and login can be chained in one awaited
        /// expression.
        /// </summary>
        public async Task<BPMOnlineClient> Init()
        {
            await Auth();

            return this;
        }

        private async Task Auth()
        {
            _logStream.Info("Try auth",string.Empty);

            // BaseAddress comes from the settings URL; the relative paths used below are resolved
            // against it.
            _client = new HttpClient { BaseAddress = new Uri(_integrationSettings.ConnectionString) };

            var response = await PostObjectAsync(
                "ServiceModel/AuthService.svc/Login",
                new { UserName = _integrationSettings.User, UserPassword = _integrationSettings.Password });

            // Takes the first Set-Cookie value that contains "BPMCSRF=", keeps the text after the
            // first '=' and cuts it at the first ';', e.g. "BPMCSRF=abc; path=/" gives "abc".
            var bpmCookie = response.Headers
                .FirstOrDefault(x => x.Key.Equals("Set-Cookie")).Value.FirstOrDefault(x => x.Contains("BPMCSRF=")).Split('=')[1].Split(';')[0];

            _client.DefaultRequestHeaders.Add("BPMCSRF", bpmCookie);

            _logStream.Info("Success auth", string.Empty);
        }

        public async Task ActualizeMediaplans(List<ExportMediaPlan> mediaplans)
        {
            // The elapsed time covers only serialising, sending and waiting for the response.
            var sw = Stopwatch.StartNew();
            await PostObjectAsync("0/rest/TractMPService/DeleteMediaPlans", new { mediaPlans = mediaplans });

            _logStream.Log("Sync mediaplans", "Mediaplans sended for delete. On bpm side time {0}", sw.Elapsed);
        }

        public async Task SendMediaplans(List<ExportMediaPlan> mediaplans)
        {
            var sw = Stopwatch.StartNew();
            await PostObjectAsync("0/rest/TractMPService/SendMediaPlans", new { mediaPlans = mediaplans });

            _logStream.Log("Sync mediaplans", "Mediaplans sended. On bpm side time {0}", sw.Elapsed);
        }

        public async Task<List<ImportCovenantee>> GetCovenanties()
        {
            // The response is a JSON object whose GetCovenantiesResult property holds the list.
            var covenanties = await GetAsync<GetCovenanteeResponse>("0/rest/TractMPCovenanteeService/GetCovenanties");
            _logStream.Log("Sync covenanties","Imported {0} covenanties",covenanties.GetCovenantiesResult.Count);

            return covenanties.GetCovenantiesResult;
        }

        public async Task SendMediaplanFile(ExportMediaplanFileData mediaplan_file_data)
        {
           await PostObjectAsync("0/rest/TractMPService/SendFiles", new { mediaPlanFile = mediaplan_file_data });
        }

        public async Task SendUsers(List<ExportUser> users)
        {
            await PostObjectAsync("0/rest/TractMPUserService/SendUsers", new { users = users });
        }

        /// <summary>
        /// Serialises the anonymous wrapper object as UTF-8 JSON, so its property names become the
        /// JSON field names the endpoint receives.
        /// </summary>
        private async Task<HttpResponseMessage> PostObjectAsync(string url, object obj)
        {
            var content = new StringContent(JsonConvert.SerializeObject(obj), System.Text.Encoding.UTF8, "application/json");

            var response = await _client.PostAsync(url, content, CancellationToken.None);
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(await response.Content.ReadAsStringAsync());
            }

            return response;
        }

        private async Task<T> GetAsync<T>(string url)
        {
            var response = await _client.GetAsync(url, CancellationToken.None);
            // The body is read before the status check so that an error response's text can become
            // the exception message.
            var json = await response.Content.ReadAsStringAsync();

            if (!response.IsSuccessStatusCode)
            {
                throw new Exception(json);
            }

            return JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// Exists only to match the wrapper shape of the GetCovenanties JSON response.
        /// </summary>
        private class GetCovenanteeResponse
        {
            public List<ImportCovenantee> GetCovenantiesResult { get; set; }
        }
    }
}
