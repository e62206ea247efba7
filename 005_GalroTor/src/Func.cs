using GalroTor.Connection;
using System;
using System.Text;
using System.Xml.Linq;
using System.IO;
using System.Runtime.InteropServices;
using GalroTor.XMLRemoting;
using System.Xml.Serialization;

namespace GalroTor
{
    /// <summary>
    /// All state is static, so the process holds one client host and one server connection, and
    /// every public method shares them.
    /// </summary>
    public class Func
    {
        /// <summary>
        ///Test method
        /// </summary>
        /// <param name="a">first number</param>
        /// <param name="b">second number</param>
        /// <returns>maximum of inputed numbers</returns>
        public static int TestMethod(int a, int b)
        {
            if (a > b)
                return a;
            else
                return b;
        }

        /// <summary>
        ///TestGetString need for test pascal calling methods
        ///(there is difference between string types) 
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string TestGetString(string value)
        {
            return (value + " (TestGetString method)");
        }

        /// <summary>
        /// Every send from this class uses this value as the Dst of the package.
        /// </summary>
        private static string plugin_host_address = "LinkServerPlug-Plugin";
       
        /// <summary>
        /// Callback method for async call with result
        /// </summary>
        /// <param name="result">Result of operation is in xml format</param>
        public delegate void CallbackEvent([MarshalAs(UnmanagedType.BStr)] string result);

        private static XmlRemotingHost clientHost = null;
        private static string _server_host_name = null;
        private static string _client_host_name = null;
        private static string _host = null;
        private static int _port = 0;
        private static CallbackEvent _callback_event_method = null;
        /// <summary>
        /// The path is relative, so the log lands in the process's current working directory.
        /// </summary>
        private static String _logFileName = @".\GalroTor.log";

        /// <summary>
        /// Append string to log file
        /// </summary>
        /// <param name="message">text to append</param>
        private static void AppendToLog(string message)
        {
            // Logging must never throw into callers, so every failure is swallowed and the message
            // is lost. Disposing the writer also closes fileStream, which makes the second Dispose
            // in finally a no-op.
            FileStream fileStream = null;
            try
            {
                if (!File.Exists(_logFileName))
                {
                    fileStream = new FileStream(_logFileName, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
                }
                else
                {
                    fileStream = new FileStream(_logFileName, FileMode.Append, FileAccess.Write, FileShare.Read);
                }
                using (StreamWriter m_streamWriter = new StreamWriter(fileStream))
                {
                    m_streamWriter.WriteLine(string.Format("{0} @ {1}", DateTime.Now, message));
                }
            }
            catch { }
            finally
            {
                if (fileStream != null)
                    fileStream.Dispose();
            }
        }

        /// <summary>
        /// Internal initialization of client connection
        /// </summary>
        /// <param name="client_host_name">Client host name</param>
        private static void initialize(string client_host_name)
        {
            // The name is stored even when the host already exists, so sendEvent can pass it back
            // in here. Start(false) runs only the client exchange thread, with no listener, and
            // that thread keeps running when a connection drops.
            _client_host_name = client_host_name;

            // The handler is attached only when the host is created, so repeated calls never
            // attach it twice.
            if (clientHost == null)
            {
                clientHost = new XmlRemotingHost(_client_host_name);

                clientHost.EventReceived += new XmlRemotingHost.HostEventHandler(clientHost_EventReceived);
            }

            // IsConnected means the exchange thread is running, not that a socket is open. After
            // Deinitialize, this restarts the thread and registers the server connection again.
            if (!clientHost.IsConnected)
            {
                clientHost.Start(false);

                // A port of 0 counts as unset. Unless all three values are set, no connection is
                // added and every send fails.
                if (_server_host_name != null && _host != null && _port != 0)
                    clientHost.AppendConnectionToHost(_server_host_name, _host, _port);
            }

            AppendToLog(string.Format("[initialize] Client host \"{0}\" connect.", client_host_name));
        }

        /// <summary>
        /// Returns ARGS/value_name, or null when the event, ARGS or the child is missing.
        /// </summary>
        private static XElement GetValue(XElement xEventData, string value_name)
        {
            if (xEventData == null) return null;

            XElement xElementARGS = xEventData.Element("ARGS");

            if (xElementARGS == null) return null;
            
            return xElementARGS.Element(value_name);
        }

        /// <summary>
        /// Client callback method
        /// Processing incoming event
        /// </summary>
        /// <param name="xmlevent"></param>
        /// <param name="remove"></param>
        private static void clientHost_EventReceived(XElement xmlevent, out bool remove)
        {
            // While the progress form is subscribed, its handler runs after this one, and the
            // caller sees the value of remove set by the last handler.
            remove = false;

            AppendToLog(String.Format("[EventReceived] {0}", xmlevent.ToString()));

            var cmd = xmlevent.Element("Cmd");
            var type = xmlevent.Element("Type");
            var src = xmlevent.Element("Src");

            // Packages missing Cmd, Type or Src are dropped without reaching the callback.
            if (cmd == null || src == null || type == null) return;

            XElement xevent = null;
            string valid_xml;
            if (_callback_event_method != null)
            {
                // Only IDS and OPEN reach the callback, passed as the unescaped payload element.
                // Any other command is dropped here.
                switch (cmd.Value)
                {
                    case "IDS":
                        xevent = GetValue(xmlevent, "NEWDBIDS");
                        break;
                    case "OPEN":
                        xevent = GetValue(xmlevent, "ELEMENTS");
                        break;
                }

                if (xevent == null) 
                    return;

                valid_xml = GetXML(Convert.ToString(xevent.ToString()));
                _callback_event_method(valid_xml);
            }
            else 
                AppendToLog("[EventReceived] WARNING! Callback method is not set.");
        }

        /// <summary>
        /// Reverses the escaping done in sendEvent. "&amp;amp;" is replaced last so an escaped
        /// entity loses only one level: "&amp;amp;lt;" becomes "&amp;lt;", not "&lt;". The spelling
        /// "&amp;quote;" must match what sendEvent writes.
        /// </summary>
        private static string GetXML(string data)
        {
            StringBuilder sb = new StringBuilder(data);
            sb.Replace("&lt;", "<");
            sb.Replace("&gt;", ">");
            sb.Replace("&quote;", "\"");
            sb.Replace("&amp;", "&");
            return sb.ToString();
        }

        /// <summary>
        /// Send event to Solrovan host
        /// </summary>
        /// <param name="command">Event code (e.g: IDS for add new external ID XML structure)</param>
        /// <param name="dst">Receiver name (linkServerHostName e.g.: LDHostName:1@Server -> LDHostName:1 or Plugin-PlugName)</param>
        /// <param name="result">XML result from destination app</param>
        /// <param name="error">Error indicator</param>
        /// <returns></returns>
        private static XmlRemotingHost sendEvent(string command, string dst, string root_elements, bool wait_ask, out XElement result, out bool error)
        {
            // Starts as failure so every early return reports an error.
            error = true;
            result = null;

            // Stays null until Initialize has run, and until then nothing is sent and null is
            // returned.
            if (_server_host_name == null)
                return null;

            // Restarts the exchange thread if Deinitialize stopped it.
            initialize(_client_host_name);            

            if (root_elements != null)
            {
                // The input is XML as given, its entities kept, so the receiver's one unescaping
                // gives it back. The ELEMENTS tags are stripped because the package below adds its
                // own ELEMENTS wrapper.
                StringBuilder sb = new StringBuilder(root_elements);
                sb.Replace("<ELEMENTS>", string.Empty);
                sb.Replace("<ELEMENTS/>", string.Empty);
                sb.Replace("<ELEMENTS />", string.Empty);
                sb.Replace("</ELEMENTS>", string.Empty);
                // "&" must be escaped before the other characters, or the "&" inside "&lt;" would
                // be escaped again: "a<b" becomes "a&lt;b". LINQ to XML escapes this text once
                // more when the package is written.
                sb.Replace("&", "&amp;");
                sb.Replace("<", "&lt;");
                sb.Replace(">", "&gt;");
                sb.Replace("\"", "&quote;");

                root_elements = sb.ToString();
            }
            
            XElement xelm = null;

            // ASK packages always carry Id 1, and the connection waits for a REP with that Id. EVT
            // packages carry no Id and are not waited for.
            if (wait_ask)
            { 
                xelm = new XElement("root",
                            new XElement("Id", new XAttribute("dt", "i4"), 1),                            
                            new XElement("Type", "ASK"),
                            new XElement("Cmd", command),
                            new XElement("Dst", dst),
                            new XElement("Src", _client_host_name),
                            new XElement("ARGS", new XElement("ELEMENTS", root_elements != null ? root_elements : string.Empty)));
            }
            else
            {
                xelm = new XElement("root",
                            new XElement("Type", "EVT"),
                            new XElement("Cmd", command),
                            new XElement("Dst", dst),
                            new XElement("Src", _client_host_name),
                            new XElement("ARGS", new XElement("ELEMENTS", root_elements != null ? root_elements : string.Empty)));
            }

            // Returns false when no connection is registered under _server_host_name or that
            // connection cannot connect.
            error = !clientHost.SendEventToHost(_server_host_name, xelm, out result);
            if (!error)
                AppendToLog(string.Format("[sendEvent] Event sended CMD: {0}, DST: {1}, MSG: {2} ", command, dst, xelm.ToString()));
            else
                AppendToLog(string.Format("WARNING! Event not sended CMD: {0}, DST: {1}, MSG: {2} ", command, dst, xelm.ToString()));

            // Even when the package was queued, the call reports failure once the exchange thread
            // has stopped.
            if (!clientHost.IsConnected)
            {
                error = true;
                return null;
            }

            return clientHost;
        }

        /// <summary>
        /// Basic initialization for Solrovan connection
        /// </summary>
        /// <param name="server_host_name">Server host name</param>
        /// <param name="client_host_name">Client host name</param>
        /// <param name="host">IP-address</param>
        /// <param name="port"></param>
        /// <param name="callback_event_method">Callback method for async call with result</param>
        public static void Initialize(string server_host_name, string client_host_name, string host, int port, CallbackEvent callback_event_method)
        {
            // These must be stored before initialize runs, because it uses them to add the server
            // connection.
            _server_host_name = server_host_name;
            _host = host;
            _port = port;
            _callback_event_method = callback_event_method;

            AppendToLog(string.Format("[Initialize] server: {0}, client: {1}, host: {2}:{3}, callback method: {4}",
                                                   server_host_name, client_host_name, host, port, callback_event_method != null));
            initialize(client_host_name);
        }

        /// <summary>
        /// Disconnect from Solrovan
        /// </summary>
        public static void Deinitialize()
        {
            AppendToLog("[Deinitialize]");
            // The host object is kept, so a later send or Initialize restarts it.
            if (clientHost != null && clientHost.IsConnected)
                clientHost.Stop();
        }

        /// <summary>
        /// Caller function of sendEvent
        /// </summary>
        /// <param name="command">Event code (e.g: IDS for add new external ID XML structure)</param>
        /// <param name="root_elements">XML string format</param>
        public static void SendEvent(string command, string root_elements)
        {
            SendEvent(command, root_elements, false);
        }

        /// <summary>
        /// Caller function of sendEvent
        /// </summary>
        /// <param name="command">Event code (e.g: IDS for add new external ID XML structure)</param>
        /// <param name="root_elements">XML string format</param>
        /// <param name="wait_ask">Wait for answer from destination host</param>
        public static bool SendEvent(string command, string root_elements, bool wait_ask)
        {            
            XElement result = null;
            bool error = false;

            SendEvent(command, root_elements, wait_ask, out result, out error);

            // When waiting, success means a reply with a non-empty Type arrived within the wait.
            // The send error flag is not checked in this case.
            if (wait_ask)
            {
                if (result == null)
                    return false;

                var type = result.Element("Type");
                if (type == null)
                    return false;

                return !string.IsNullOrEmpty(type.Value) ? true : false;
            }
            else
                return !error;
        }

        /// <summary>
        /// Caller function of sendEvent
        /// </summary>
        /// <param name="command">Event code (e.g: IDS for add new external ID XML structure)</param>
        /// <param name="root_elements">XML string format</param>
        /// <param name="wait_ask">Wait for answer from destination host</param>
        /// <param name="result">XML result of processing</param>
        /// <param name="error">error mark</param>
        public static void SendEvent(string command, string root_elements, bool wait_ask, out XElement result, out bool error)
        {
            sendEvent(command, plugin_host_address, root_elements, wait_ask, out result, out error);
        }        

        /// <summary>
        /// Send command to Solrovan and wait for answer
        /// </summary>
        /// <param name="command">Event code (e.g: IDS for add new external ID XML structure)</param>
        /// <param name="wait_time">Wait for answer time (milisec)</param>
        public static string SendEventWaitAnswer(string command, int wait_time)
        {
            XElement result = null;
            bool error = false;

            // Sent as EVT, so the connection does not wait; the dialog collects the reply instead.
            XmlRemotingHost clientHost = sendEvent(command, plugin_host_address, null, false, out result, out error);
            
            if (clientHost == null)
                return null;

            if (error)
                return null;

            // The dialog closes on the first package of any kind that arrives while it is open,
            // which need not be the answer to this command.
            frmProcessing frm = new frmProcessing(clientHost, "");
            // Cancel comes from the dialog's Cancel button.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                return null;

            XElement elements;

            if (frm.Result != null)
                elements = GetValue(frm.Result, "ELEMENTS");
            else return null;

            if (elements == null) return null;

            // Same unescaping as GetXML. The returned text includes the ELEMENTS tags themselves.
            StringBuilder sb = new StringBuilder(Convert.ToString(elements.ToString()));
            sb.Replace("&lt;", "<");
            sb.Replace("&gt;", ">");
            sb.Replace("&quote;", "\"");
            sb.Replace("&amp;", "&");
            
            return sb.ToString();
        }

        /// <summary>
        /// Send XML data to Solrovan
        /// </summary>
        /// <param name="value">XML data</param>
        public static bool SaveInSolrovan(string value)
        {            
            // Null is refused here, whereas SendEvent sends an empty ELEMENTS for null.
            if (value == null)
                return false;

            XElement result = null;
            bool error = false;

            sendEvent("SAVE", plugin_host_address, value, true, out result, out error);

            if (error)
                return false;

            // A wait that ended without a reply counts as success here, while SendEvent with
            // wait_ask returns false in the same case.
            if (result == null)
                return true;

            var type = result.Element("Type");
            if (type == null)
               return false;

            return !string.IsNullOrEmpty(type.Value) ? true : false;
        }
    }
}
