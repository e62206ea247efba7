using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using Solrovan.Sys;

namespace Solrovan
{
    /// <summary>
    /// Defines a Http request handler.
    /// </summary>
    public class Handler
    {
        /// <summary>Gets or sets the method.</summary>
        /// <value>The method.</value>
        public string Method { get; set; }

        /// <summary>Gets or sets the path.</summary>
        /// <value>The path.</value>
        public string Path { get; set; }

        /// <summary>Gets or sets the http handler.</summary>
        /// <value>The http handler.</value>
        public Func<HttpListenerContext, System.Threading.Tasks.Task> HttpHandler { get; set; }
    }

    /// <summary>
    /// Represents the webserver that serves metadata to ProStream
    /// </summary>
    public class ProStreamServer : DataStream, IDisposable
    {
        #region Members

        private HttpListener Listener;

        private Thread ServerThread;

        private CancellationTokenSource Cts = new CancellationTokenSource(); 

        /// <summary>
        /// All handler of the webserver
        /// </summary>
        private List<Handler> Handlers = new List<Handler>();

        #endregion

        /// <summary>
        /// Creates a new ProStreamServer instance.
        /// </summary>
        public ProStreamServer(string host, int port)
        {
            Listener = new HttpListener();
            // The prefix is built from the configured address, so requests must use that host name
            // or address to match.
            Listener.Prefixes.Add(string.Format("http://{0}:{1}/", host, port));
            // The listener starts in the constructor, so a prefix or permission failure throws
            // while the plugin is being activated.
            Listener.Start();

            RegisterHandlers();

            ServerThread = new Thread(DoRequestHandler);
            ServerThread.Start(); 
        }

        /// <summary>Adds all handlers to the handler list.</summary>
        private void RegisterHandlers() 
        {
            // Metadata.xml
            AddHandler("GET", "/metadata", async (ctx) =>
                {
                    HttpListenerResponse response = ctx.Response;

                    byte[] buffer = Encoding.UTF8.GetBytes(GetMetadata().ToString());
                    response.ContentType = "text/xml";
                    response.ContentEncoding = Encoding.UTF8;
                    response.ContentLength64 = buffer.Length;

                    await response.OutputStream.WriteAsync(buffer, 0, buffer.Length);
                }
            );
        }

        private void AddHandler(string method, string path, Func<HttpListenerContext, System.Threading.Tasks.Task> action)
        {
            Handlers.Add(new Handler()
                {
                    Method = method,
                    Path = path,
                    HttpHandler = action
                }
            );
        }

        /// <summary>Runs whole time in a separate thread.</summary> 
        private void DoRequestHandler()
        {
            CancellationToken token = Cts.Token;

            while (!token.IsCancellationRequested)
            {
                try
                {
                    // Each pass serves exactly one request; blocking on it keeps requests handled
                    // one at a time.
                    HandleIncomingConnections().GetAwaiter().GetResult();
                }

                catch (Exception exc)
                {
                    DebugLog.DoDbgLog("ProStreamPlugin", "DoRequestHandler", exc.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                }
            }
        }

        /// <summary>Handles the incoming http request.</summary>
        /// <returns>The incoming connections.</returns>
        public async System.Threading.Tasks.Task HandleIncomingConnections()
        {
            HttpListenerContext ctx = await Listener.GetContextAsync();
            HttpListenerRequest req = ctx.Request;

            try
            {

            // Every matching handler runs; a request that matches none gets no body written by
            // this code.
            for (int i = 0; i < Handlers.Count; i++)
            {
                Handler handler = Handlers[i];

                if (handler.Method != req.HttpMethod) {
                    continue;
				}

                // The path match is exact and case-sensitive, so "/metadata/" or "/Metadata" does
                // not match.
                if (handler.Path != req.Url.AbsolutePath) {
                    continue;
				}

                await handler.HttpHandler(ctx);
            }
            }
            finally
            {
                ctx.Response.Close();
            }
        }

        /// <summary>Releases all resource used by the <see cref="ProStreamServer"/> object.</summary>
        /// <remarks>Call <see cref="Dispose"/> when you are finished using the
        /// <see cref="ProStreamServer"/>. The <see cref="Dispose"/> method leaves the
        /// <see cref="ProStreamServer"/> in an unusable state. After calling
        /// <see cref="Dispose"/>, you must release all references to the
        /// <see cref="ProStreamServer"/> so the garbage collector can reclaim the memory that the
        /// <see cref="ProStreamServer"/> was occupying.</remarks>
        public void Dispose()
        {
            // Cancel first so the loop exits once Stop makes the pending wait fail; Join waits at
            // most one second.
            Cts.Cancel(); 
            Listener.Stop();
            ServerThread.Join(1000); 
        }
    }
}
