// Stand-in for the XML-RPC client library XmlRpcApi that 004's Skylark driver uses (not in the
// tree, not served): a working XML-RPC client over HTTP (POST of a methodCall to
// http://host:port/RPC2), with the calls the driver makes.
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;

namespace XmlRpcApi
{
    public class XmlRpcClient
    {
        private readonly HttpClient _http;
        private string _lastXml = string.Empty;
        private XmlRpcValue _lastResult;

        public XmlRpcClient(string host, int port)
        {
            _http = new HttpClient { BaseAddress = new Uri($"http://{host}:{port}") };
        }

        /// <summary>
        /// Calls a method; the array places of params are its parameters. A timeout below zero
        /// waits as long as the HTTP client does. False when the call fails or the server answers
        /// with a fault.
        /// </summary>
        public bool execute(string method, int timeout_seconds, XmlRpcValue parameters)
        {
            _lastXml = string.Empty;
            _lastResult = null;
            try
            {
                var call = new XDocument(new XElement("methodCall",
                    new XElement("methodName", method),
                    new XElement("params", parameters.AsParams().Select(p => new XElement("param", p.ToXml())))));
                var content = new StringContent(call.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                var send = _http.PostAsync("/RPC2", content);
                if (timeout_seconds >= 0 ? !send.Wait(TimeSpan.FromSeconds(timeout_seconds)) : !send.Wait(-1))
                    return false;
                var response = send.Result;
                if (!response.IsSuccessStatusCode)
                    return false;
                var reply = XDocument.Parse(response.Content.ReadAsStringAsync().Result);
                var root = reply.Root;
                if (root == null || root.Element("fault") != null)
                    return false;
                var value = root.Element("params")?.Element("param")?.Element("value");
                if (value != null)
                {
                    _lastXml = value.ToString(SaveOptions.DisableFormatting);
                    _lastResult = XmlRpcValue.FromXml(value);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The XML of the last call's result value ("" when there is none).
        /// </summary>
        public string getXml()
        {
            return _lastXml;
        }

        /// <summary>
        /// The last call's result, or null.
        /// </summary>
        public XmlRpcValue getResult()
        {
            return _lastResult;
        }

        public void close()
        {
            _http.Dispose();
        }
    }
}
