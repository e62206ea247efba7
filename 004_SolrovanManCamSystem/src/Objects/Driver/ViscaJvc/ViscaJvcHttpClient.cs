/*
 * Sends JSON commands to a camera's HTTP API with Digest authentication and returns the parsed
 * response. PostSyncRequest wraps the real work so that any exception is logged and turned into a
 * failed response. The inner method first makes sure a session ID exists, fetching one from the
 * Set-Cookie header of GET /api.php when none is cached, then posts
 * {"Request":{"Command","SessionID", optional "Params"}} to /cgi-bin/api.cgi and reads Result,
 * Requested and Data from the "Response" object. The session ID is shared across calls and is
 * cleared when the camera answers "SessionError", so the next call fetches a new one. Calls block
 * on the async HttpClient tasks.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using D3API.Common.Helpers;
using Solrovan.Sys;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    public class ViscaJvcHttpClient
    {
        private readonly HttpClient _client;
        /// <summary>
        /// Cached session ID, null until first fetched or after a SessionError; volatile so a reset
        /// by one caller is visible to others.
        /// </summary>
        private volatile string _sessionId;

        public ViscaJvcHttpClient(string address, string port, string user_name, string password)
        {
            // Process-wide ServicePointManager setting: POST bodies are sent without first waiting
            // for an HTTP 100-Continue reply.
            ServicePointManager.Expect100Continue = false;

            Uri uriBaseAddress = new Uri(string.Format("http://{0}:{1}", address, port));

            // To deal with Digest Authentication
            CredentialCache cc = new CredentialCache
            {
                {
                    uriBaseAddress,
                    "Digest",
                    new NetworkCredential(user_name, password, "KY-PZ100")
                }
            };

            // The handler answers Digest challenges for the base address from the credential
            // cache.
            HttpClientHandler hch = new HttpClientHandler { Credentials = cc };

            // Requests time out after 5 seconds; the resulting exception is caught in
            // PostSyncRequest.
            _client = new HttpClient(hch) 
            { 
                BaseAddress = uriBaseAddress, 
                Timeout = TimeSpan.FromSeconds(5)
            };
        }

        /// <summary>
        /// Any exception from the request is logged with its expanded details and returned as
        /// IsSuccess = false, with no Result or Data.
        /// </summary>
        public ViscaJvcCommandResponse PostSyncRequest(ViscaJvcCommandRequest request)
        {
            try
            {
                return PostSyncRequestUnsafe(request);
            }
            catch (Exception ex)
            {
                string strDebugLog = string.Format(
                    "Failed to POST command '{0}' to '{1}' - Exception details: {2}",
                    request.Command,
                    _client.BaseAddress,
                    ExceptionToStringExpander.GetExpandedException(ex));
                DebugLog.DoDbgLog("ViscaJvcHttpClient", "ViscaJvcHttpClient", strDebugLog, EVT_LOG_TYPE.Fault);

                return new ViscaJvcCommandResponse() { IsSuccess = false };
            }
        }

        private ViscaJvcCommandResponse PostSyncRequestUnsafe(ViscaJvcCommandRequest request)
        {
            ViscaJvcCommandResponse apiParsedReturnResponse = new ViscaJvcCommandResponse();

            // Uses the cached ID when set, otherwise blocks on GetSessionIdAsync, which stores a
            // new ID in _sessionId; without an ID the command is not sent.
            if (string.IsNullOrEmpty(_sessionId ?? GetSessionIdAsync().Result))
            {
                apiParsedReturnResponse.IsSuccess = false;
                apiParsedReturnResponse.Error = "Failed to get SessionId";
                return apiParsedReturnResponse;
            }

            JObject innerContent = new JObject { { "Command", request.Command }, { "SessionID", _sessionId } };

            if (request.Params != null)
            {
                innerContent.Add("Params", request.Params);
            }

            JObject paramsJsonInObject = new JObject { { "Request", innerContent } };

            string strContent = paramsJsonInObject.ToString(Formatting.None);

            StringContent content = new StringContent(strContent);

            // Submit the POST Request
            string strApiReturnResponse = _client.PostAsync("/cgi-bin/api.cgi", content).Result.Content.ReadAsStringAsync().Result;

            JObject apiReturnResponse;

            try
            {
                // Yes, this looks strange but it was hard to get this working
                if (request.Command == "GetCamStatusMinimum")
                {
                    // Like 
                    // {"Response":{"Result":"Success","Requested":"GetCamStatusMinimum","Data":{"Power":"On",
                    //     "Shutter":1863,"WhiteBalance":23816,
                    // }} <<FAILS

                    StringBuilder str = new StringBuilder(strApiReturnResponse);
                    // Turns the last comma into '}' so that a reply ending in a trailing comma, as
                    // in the comment above, gets its Data object closed before parsing.
                    int iLastComma = strApiReturnResponse.LastIndexOf(',');
                    str[iLastComma] = '}';

                    apiReturnResponse = JObject.Parse(str.ToString());
                }
                else
                {
                    apiReturnResponse = JObject.Parse(strApiReturnResponse);
                }
            }
            catch (JsonReaderException)
            {
                // If the patched status text is not valid JSON, the unpatched reply is parsed
                // instead; for other commands, and when that second parse also fails, the
                // exception reaches PostSyncRequest.
                if (request.Command == "GetCamStatusMinimum")
                {
                    apiReturnResponse = JObject.Parse(strApiReturnResponse);
                }
                else
                {
                    throw;
                }
            }

            apiParsedReturnResponse.Result = (string)apiReturnResponse["Response"]["Result"];
            apiParsedReturnResponse.Requested = (string)apiReturnResponse["Response"]["Requested"];
            // Data is null when the key is absent or its value is not a JSON object.
            apiParsedReturnResponse.Data = apiReturnResponse["Response"]["Data"] as JObject;
            apiParsedReturnResponse.IsSuccess = apiParsedReturnResponse.Result == "Success";

            if (!apiParsedReturnResponse.IsSuccess)
            {
                string strDebugLog = string.Format(
                    "Failed to POST command '{0}' to '{1}' - returned result '{2}'",
                    request.Command,
                    _client.BaseAddress,
                    apiParsedReturnResponse.Result);

                DebugLog.DoDbgLog("ViscaJvcHttpClient", "ViscaJvcHttpClient", strDebugLog, EVT_LOG_TYPE.Fault);
            }

            if (apiParsedReturnResponse.Result == "SessionError")
            {
                // Clearing the ID makes the next request fetch a fresh session.
                _sessionId = null;
            }

            return apiParsedReturnResponse;
        }

        /// <summary>
        /// Returns the cached ID, or requests /api.php and takes the first Set-Cookie value
        /// beginning "SESSIONID=", matched without regard to case. Splitting on '=' must give
        /// exactly two parts with a non-empty second part, e.g. "SessionID=abc123" yields "abc123";
        /// otherwise null is returned and nothing is cached.
        /// </summary>
        private async Task<string> GetSessionIdAsync()
        {
            if (!string.IsNullOrEmpty(_sessionId))
            {
                return _sessionId;
            }

            HttpResponseMessage getASessionIdResponse = await _client.GetAsync("/api.php");

            KeyValuePair<string, System.Collections.Generic.IEnumerable<string>> keyValuePair = getASessionIdResponse.Headers.ToList()
                .FirstOrDefault(x => x.Key.ToUpper() == "SET-COOKIE");

            if (keyValuePair.Value == null)
            {
                // no cookies, 
                return null;
            }

            string strStartWithSessionId = keyValuePair.Value.FirstOrDefault(x => x.ToUpper().StartsWith("SESSIONID="));

            if (strStartWithSessionId == null)
            {
                // no session id found
                return null;
            }

            string[] strKeyValueSet = strStartWithSessionId.Split('=');

            if (strKeyValueSet.Length != 2 || string.IsNullOrEmpty(strKeyValueSet[1]))
            {
                // no session id found
                return null;
            }

            _sessionId = strKeyValueSet[1];

            return _sessionId;
        }

        public void Dispose()
        {
            // Disposing the HttpClient also disposes the handler it was created with.
            _client?.Dispose();
        }
    }
}
