/*
 * Sends JSON commands to a camera over HTTP with Digest authentication and turns each reply into a
 * ViscaJvcCommandResponse. A session id is read from a cookie set by a GET and cached in a field.
 * Every command body carries that id, and a session-error result clears it so the next call
 * fetches a new one. PostSyncRequest is the only public entry point; it blocks on the async calls
 * and turns any exception into a failed response. Warnings are logged only when the device config
 * enables error logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Solrovan.Sys;
using D3API.Common.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public class ViscaJvcHttpClient : IDisposable
    {
        private readonly IDebugLog _logger;
        private readonly HttpClient _client;
        private volatile string _sessionId;
        private readonly bool _errorLog;

        public ViscaJvcHttpClient(DeviceConfig config, string user_name, string password, IDebugLog logger)
        {
            _logger = logger;
            _errorLog = config.ErrorLog;
            // This is a process-wide setting, so it turns off the Expect: 100-continue handshake
            // for every HTTP request in the process, not only for this camera.
            ServicePointManager.Expect100Continue = false;
            Uri baseAddress = new Uri($"http://{config.IpAddress}:{config.Port}");
            // The Digest credentials are registered only for the base address, with a fixed string
            // passed as the credential's domain.
            CredentialCache credentials = new CredentialCache
            {
                { baseAddress, "Digest", new NetworkCredential(user_name, password, "KY-PZ100") }
            };
            HttpClientHandler handler = new HttpClientHandler
            {
                Credentials = credentials
            };
            // With a five-second timeout, a camera that does not answer shows up as an exception,
            // which PostSyncRequest turns into a failed response.
            _client = new HttpClient(handler)
            {
                BaseAddress = baseAddress,
                Timeout = TimeSpan.FromSeconds(5)
            };
        }

        public ViscaJvcCommandResponse PostSyncRequest(ViscaJvcCommandRequest request)
        {
            try
            {
                return PostSyncRequestUnsafe(request);
            }
            catch (Exception ex)
            {
                LogWarning($"Failed to POST command '{request.Command}' to '{_client.BaseAddress}' - Exception details: {ExceptionToStringExpander.GetExpandedException(ex)}");
                return new ViscaJvcCommandResponse { IsSuccess = false };
            }
        }

        private ViscaJvcCommandResponse PostSyncRequestUnsafe(ViscaJvcCommandRequest request)
        {
            ViscaJvcCommandResponse response = new ViscaJvcCommandResponse();
            // When no id is cached, the session GET runs first and, if it succeeds, stores the id
            // in _sessionId; the body built below reads that field directly.
            if (string.IsNullOrEmpty(_sessionId ?? GetSessionIdAsync().Result))
            {
                response.IsSuccess = false;
                response.Error = "Failed to get SessionId";
                return response;
            }

            JObject requestData = new JObject
            {
                {"Command", request.Command},
                {"SessionID", _sessionId}
            };
            if (request.Params != null)
            {
                requestData.Add("Params", request.Params);
            }
            JObject body = new JObject
            {
                {"Request", requestData}
            };

            StringContent content = new StringContent(body.ToString(Formatting.None));
            // The HTTP status code is not checked; whatever body comes back is parsed.
            string responseStr = _client.PostAsync("/cgi-bin/api.cgi", content).Result.Content.ReadAsStringAsync().Result;

            JObject data;
            try
            {
                if (request.Command == ViscaJvcCommands.GET_CAM_STATUS_MINIMUM_COMMAND)
                {
                    //camera answer ends with a trailing comma instead of a closing brace
                    StringBuilder builder = new StringBuilder(responseStr);
                    // Replaces the last comma with a closing brace; for example, a reply of
                    // {"A":{"B":1}, becomes {"A":{"B":1}}.
                    builder[responseStr.LastIndexOf(',')] = '}';
                    data = JObject.Parse(builder.ToString());
                }
                else
                {
                    data = JObject.Parse(responseStr);
                }
            }
            catch (JsonReaderException)
            {
                if (request.Command == ViscaJvcCommands.GET_CAM_STATUS_MINIMUM_COMMAND)
                {
                    // If the patched text is not valid JSON, the unaltered text is parsed instead.
                    // This happens, for example, when the reply was already well formed and its
                    // last comma sat between two members.
                    data = JObject.Parse(responseStr);
                }
                else
                {
                    throw;
                }
            }

            // A reply without a Response object makes these lookups throw, and PostSyncRequest
            // reports that as a failure. Data is null when it is absent or is not an object.
            response.Result = (string)data["Response"]["Result"];
            response.Requested = (string)data["Response"]["Requested"];
            response.Data = data["Response"]["Data"] as JObject;

            response.IsSuccess = response.Result == RequestResults.SUCCESS;
            if (!response.IsSuccess)
            {
                LogWarning($"Failed to POST command '{request.Command}' to '{_client.BaseAddress}' - returned result '{response.Result}'");
            }

            if (response.Result == RequestResults.SESSION_ERROR)
            {
                // The current call still returns its failure; only the next call fetches a new id.
                _sessionId = null;
            }

            return response;
        }

        private async Task<string> GetSessionIdAsync()
        {
            if (!string.IsNullOrEmpty(_sessionId))
            {
                return _sessionId;
            }

            HttpResponseMessage httpResponse = await _client.GetAsync("/api.php");
            // Header names are compared in upper case, so any casing of Set-Cookie matches.
            KeyValuePair<string, IEnumerable<string>> cookieHeader = httpResponse.Headers.ToList()
                .FirstOrDefault(x => x.Key.ToUpper() == "SET-COOKIE");
            if (cookieHeader.Value == null)
            {
                return null;
            }

            string sessionCookie = cookieHeader.Value.FirstOrDefault(x => x.ToUpper().StartsWith("SESSIONID="));
            if (sessionCookie == null)
            {
                return null;
            }

            // Takes the text before the first ';' and splits it on '='; for example,
            // "SessionID=ab12; path=/" gives "ab12". A value that contains another '=' splits into
            // more than two parts and is rejected.
            string[] parts = sessionCookie.Split(';')[0].Trim().Split('=');
            if (parts.Length != 2 || string.IsNullOrEmpty(parts[1]))
            {
                return null;
            }

            _sessionId = parts[1];
            return _sessionId;
        }

        private void LogWarning(string message)
        {
            if (_errorLog)
            {
                _logger.DoDbgLog("ViscaJvcHttpClient", "ViscaJvcHttpClient", message, EVT_LOG_TYPE.Warning);
            }
        }

        public void Dispose()
        {
            _client?.Dispose();
        }
    }
}
