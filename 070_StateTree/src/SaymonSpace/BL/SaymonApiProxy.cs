/*
 * Wraps an HTTP client for a remote object API that authenticates with a token carried in each
 * query string. Init must run first: it stores the base URI and token and builds the client. Until
 * it succeeds, both request methods return false or null without making any network call.
 * PostObjectDataAsync sends a JSON body to one object's stat endpoint, while GetObjectIdAsync
 * looks up a child by name under a parent and creates it when absent. All requests share one
 * cancellation source that Dispose cancels. Each failure is logged and turned into false or null
 * rather than thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using StateTree.StateTreeSpace;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net;
using Newtonsoft.Json.Linq;
using D3API.Common.Helpers;
using Solrovan.Sys;
using Newtonsoft.Json;
using System.Threading;

namespace StateTree.SaymonSpace.BL
{
    public class SaymonApiProxy : IDisposable
    {
        /// <summary>
        /// Set only by Init: true after a call with a non-empty URI and token, false after a call
        /// missing either.
        /// </summary>
        public bool Inited { get; private set; }

        private string _uri;
        private string _authToken;

        private HttpClient _httpClient = null;
        /// <summary>
        /// One token source shared by every request, so cancelling it in Dispose aborts all calls
        /// still pending.
        /// </summary>
        private CancellationTokenSource _cts = new CancellationTokenSource();

        /// <summary>
        /// With an empty URI or token the method only clears Inited, leaving any earlier client,
        /// URI and token in their fields. Otherwise it disposes the previous client before a new
        /// one replaces it. The Uri constructor throws for a malformed URI, and that exception
        /// reaches the caller before Inited is set.
        /// </summary>
        public void Init(string uri, string auth_token)
        {
            if (string.IsNullOrEmpty(uri) || string.IsNullOrEmpty(auth_token))
            {
                Inited = false;
                return;
            }

            this._uri = uri;
            this._authToken = auth_token;

            if (_httpClient != null)
                _httpClient.Dispose();

            _httpClient = new HttpClient
            {
                BaseAddress = new Uri(_uri)
            };
            Inited = true;
        }

        /// <summary>
        /// Json.NET fills Id and Name from the response objects, matching property names without
        /// regard to case and ignoring other fields.
        /// </summary>
        private class SaymonObjectDecs
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Sends data unchanged as a UTF-8 JSON body. Only status 200 counts as success. Any other
        /// code returns false, including other 2xx codes, and so do exceptions and cancellation by
        /// Dispose, which are logged.
        /// </summary>
        public async Task<bool> PostObjectDataAsync(string object_id, string data)
        {
            if (false == Inited)
                return false;

            try
            {
                // The leading slash makes the path resolve from the host root of BaseAddress, so
                // any path segment in the URI given to Init is dropped.
                string requestUri = string.Format(@"/node/api/objects/{0}/stat?auth-token={1}", object_id, this._authToken);

                HttpContent queryContent = new StringContent(data, System.Text.Encoding.UTF8, "application/json");

                using (HttpResponseMessage result = await _httpClient.PostAsync(requestUri, queryContent, _cts.Token))
                {
                    return (result.StatusCode == System.Net.HttpStatusCode.OK);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("SaymonManager", "PostObjectDataAsync", ExceptionToStringExpander.GetExpandedException(ex), EVT_LOG_TYPE.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Works as get-or-create. It lists the parent's children and returns the Id of the first
        /// whose Name equals object_name, compared case-sensitively. Only when none matches does it
        /// POST a new object with that name, parent and class, returning the Id from the reply. A
        /// non-200 status on either request is logged with the token replaced by *** and yields
        /// null.
        /// </summary>
        public async Task<string> GetObjectIdAsync(string parent_id, string object_name, string class_id)
        {
            if (false == Inited)
                return null;

            try
            {
                string requestUri = string.Format(@"/node/api/objects/{0}/children?auth-token={1}", parent_id, this._authToken);

                using (HttpResponseMessage result = await _httpClient.GetAsync(requestUri, _cts.Token))
                {
                    if (result.StatusCode != HttpStatusCode.OK)
                    {
                        DebugLog.DoDbgLog("SaymonManager", "GetObjectIdAsync", string.Format("Failed to get data. StatusCode: {0}, url: {1}", result.StatusCode, requestUri.Replace(this._authToken, "***")), EVT_LOG_TYPE.ERROR);
                        return null;
                    }

                    List<SaymonObjectDecs> lstSaymonObjects = JsonConvert.DeserializeObject<List<SaymonObjectDecs>>(await result.Content.ReadAsStringAsync());
                    
                    SaymonObjectDecs objSaymon = lstSaymonObjects.FirstOrDefault(x => x.Name == object_name);
                    if (objSaymon != null)
                        return objSaymon.Id;
                    
                }

                // Reached only when no child carries the name, so a later call with the same name
                // reuses the object created here instead of posting a second one.
                requestUri = string.Format(@"/node/api/objects?auth-token={0}", this._authToken);

                JObject jObject = new JObject(
                    new JProperty("name", object_name),
                    new JProperty("parent_id", parent_id),
                    new JProperty("class_id", class_id)
                    );

                HttpContent queryContent = new StringContent(jObject.ToString(), System.Text.Encoding.UTF8, "application/json");

                using (HttpResponseMessage result = await _httpClient.PostAsync(requestUri, queryContent, _cts.Token))
                {
                    if (result.StatusCode != HttpStatusCode.OK)
                    {
                        DebugLog.DoDbgLog("SaymonManager", "GetObjectIdAsync", string.Format("Failed to post data. StatusCode: {0}, url: {1}", result.StatusCode, requestUri.Replace(this._authToken, "***")), EVT_LOG_TYPE.ERROR);
                        return null;
                    }

                    var resContent = await result.Content.ReadAsStringAsync();
                    SaymonObjectDecs obj = JsonConvert.DeserializeObject<SaymonObjectDecs>(resContent);
                    return (obj != null ? obj.Id : null);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("SaymonManager", "GetObjectIdAsync", ExceptionToStringExpander.GetExpandedException(ex), EVT_LOG_TYPE.ERROR);
                return null;
            }
        }

        /// <summary>
        /// Cancels in-flight requests before disposing, and nulls both fields so a second Dispose
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_cts != null)
            {
                _cts.Cancel();
                _cts.Dispose();
                _cts = null;
            }

            if (_httpClient != null)
            {
                _httpClient.Dispose();
                _httpClient = null;
            }
        }
    }
}
