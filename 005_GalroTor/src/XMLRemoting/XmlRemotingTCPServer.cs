/*
 * Listens on a TCP address and port and turns each peer that introduces itself with a HOST package
 * into a connection stored in the owning host's Connections table. Start runs the accept loop on a
 * background thread. The loop binds a TcpListener, applies keep-alive timing to the listening and
 * accepted sockets, and reads one XML package per client. It then answers with this host's own
 * HOST package and stores a connection keyed by the peer's announced name, replacing any earlier
 * one. The loop runs until its shutdown event is signalled.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace GalroTor.XMLRemoting
{
    internal class XmlRemotingTCPServer
    {
        /// <summary>
        /// Host must be non-null; server_host and server_port are only stored here and are read
        /// once Start's thread begins.
        /// </summary>
        public XmlRemotingTCPServer(XmlRemotingHost host, string server_host, int server_port)
        {
            this.Host = host;
            if (host == null) { throw new System.Exception("In constructor XmlRemotingTCPServer the 'host' parameter set is null"); }

            this.serverHost = server_host;
            this.serverPort = server_port;
        }

        /// <summary>
        /// Matches the native keep-alive argument: three 32-bit fields in declaration order, so
        /// Marshal.SizeOf gives 12 bytes.
        /// </summary>
        private struct tcp_keepalive
        {
            public uint onoff;
            public uint keepalivetime;
            public uint keepaliveinterval;
        }
        private const int BytesPerLong = 4;
        private const int BitsPerByte = 8;
        /// <summary>
        /// Builds the same 12-byte layout by hand, with the on/off flag 0 when either time or
        /// interval is 0, and applies it; unlike Start it does not enable the KeepAlive socket
        /// option first, and any exception yields false.
        /// </summary>
        bool SetKeepAlive(Socket sock, ulong time, ulong interval)
        {
            try
            {
                byte[] inOptionValues = new byte[12];
                ulong[] vals = new ulong[3];
                if ((time == 0) || (interval == 0))
                {
                    vals[0] = 0;
                }
                else
                {
                    vals[0] = 1;
                }
                vals[1] = time;
                vals[2] = interval;

                for (int i = 0; i < vals.Length; i++)
                {
                    inOptionValues[(i * 4) + 3] = (byte)((vals[i] >> (BytesPerLong - 1) * BitsPerByte) & 0xff);
                    inOptionValues[(i * 4) + 2] = (byte)((vals[i] >> (BytesPerLong - 2) * BitsPerByte) & 0xff);
                    inOptionValues[(i * 4) + 1] = (byte)((vals[i] >> (BytesPerLong - 3) * BitsPerByte) & 0xff);
                    inOptionValues[(i * 4) + 0] = (byte)((vals[i] >> (BytesPerLong - 4) * BitsPerByte) & 0xff);
                }
                byte[] outOptionValues = BitConverter.GetBytes(0);
                sock.IOControl(IOControlCode.KeepAliveValues, inOptionValues, outOptionValues);
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Starts the listener thread and marks the server started without waiting for the bind;
        /// the shutdown event exists only once the thread runs.
        /// </summary>
        internal void Start()
        {
            threadDataExchange = new System.Threading.Thread(
                    new ThreadStart(
                        () =>
                        {
                            //Событие остановки обменной нити
                            shutdownDataExchangeEvent =
                                new System.Threading.ManualResetEvent(false);

                            Socket serverSocket = null;

                            // An empty host string passes this check and listens on all
                            // interfaces; only null or port 0 ends the thread here.
                            if (serverHost == null || serverPort == 0) { return; }

                            IPAddress ipAddress = IPAddress.Any;
                            // A string that is not a literal IP address, such as a host name,
                            // falls back to IPAddress.Any instead of failing.
                            if (!string.IsNullOrEmpty(serverHost))
                            {
                                try { ipAddress = IPAddress.Parse(serverHost); }
                                catch { ipAddress = IPAddress.Any; }
                            }

                            System.Net.Sockets.TcpListener listener = 
                                new System.Net.Sockets.TcpListener(ipAddress, serverPort);
                            listener.Start();

                            serverSocket = listener.Server;

                            // Keep-alive on, with time 1 and interval 10, shared by the listening
                            // socket and every accepted socket.
                            tcp_keepalive arg = new tcp_keepalive();
                            uint on = 1;
                            uint keepAliveTime = 1;
                            uint keepAliveInterval = 10;
                            arg.keepaliveinterval = keepAliveInterval;
                            arg.keepalivetime = keepAliveTime;
                            arg.onoff = on;

                            int size = Marshal.SizeOf(arg);
                            byte[] intBuffer = new byte[size];

                            // The struct is copied through unmanaged memory into a managed byte
                            // array in the machine's native byte order, and the unmanaged block is
                            // freed right after.
                            IntPtr ptr = Marshal.AllocHGlobal(size);
                            Marshal.StructureToPtr(arg, ptr, true);
                            Marshal.Copy(ptr, intBuffer, 0, size);
                            Marshal.FreeHGlobal(ptr);

                            byte[] outOptionValues = BitConverter.GetBytes(0);

                            serverSocket.SetSocketOption(SocketOptionLevel.Socket,
                                SocketOptionName.KeepAlive, true);
                            serverSocket.IOControl(IOControlCode.KeepAliveValues, intBuffer, outOptionValues);

                            //Ожидание подключений
                            while (!
                                shutdownDataExchangeEvent.WaitOne(0, true))
                            {
                                Socket handler = null;
                                try
                                {
                                // Accept blocks, so the shutdown event is only checked between
                                // clients.
                                handler = serverSocket.Accept();

                                handler.SetSocketOption(SocketOptionLevel.Socket, 
                                    SocketOptionName.DontLinger, true);
                                handler.SetSocketOption(SocketOptionLevel.Socket,
                                    SocketOptionName.KeepAlive, true);
                                handler.IOControl(IOControlCode.KeepAliveValues, intBuffer, outOptionValues);

                                byte[] buffer = null;

                                // Whatever ReadPackage leaves in buffer is handed to the
                                // connection below; a null package drops the client.
                                XElement el = XmlRemotingHost.ReadPackage(handler, ref buffer);
                                if (el == null) { handler.Close(); continue; }

                                XElement typeElement = el.Elements(XName.Get("Type")).FirstOrDefault();
                                if (typeElement == null) { handler.Close(); continue; }

                                // Only a Type of HOST, with a HOST child naming the peer, leads to
                                // a connection.
                                if (typeElement.Value == "HOST") //Получен пакет НОST для связи с данным хостом
                                {
                                    XElement hostElement = el.Elements(XName.Get("HOST")).FirstOrDefault();
                                    if (hostElement == null) { handler.Close(); continue; }

                                    //Отправляем ответный пакет HOST
                                    byte[] request =
                                        XmlRemotingHost.GetHOSTPackage(Host.HostName);
                                    // Poll waits up to 5000 microseconds for the socket to be
                                    // writable; if it is not, or Send reports zero bytes, the
                                    // client is closed.
                                    if (!handler.Poll(5000, System.Net.Sockets.SelectMode.SelectWrite) ||
                                        handler.Send(request) == 0)
                                    {
                                        handler.Close();
                                        continue;
                                    }

                                    XmlRemotingTCPConnection conn =
                                        new XmlRemotingTCPConnection(
                                            Host, hostElement.Value, null, 0);

                                    conn.Buffer = buffer;
                                    conn.Client = handler;

                                    // The check, disconnect and add run under one lock on the
                                    // dictionary; a peer reconnecting under an existing name has
                                    // its old connection disconnected and replaced, so each name
                                    // maps to one connection.
                                    lock (Host.Connections)
                                    {
                                        if (Host.Connections.ContainsKey(hostElement.Value))
                                        {
                                            Host.Connections[hostElement.Value].Disconnect();
                                            Host.Connections.Remove(hostElement.Value);
                                        }

                                        Host.Connections.Add(hostElement.Value, conn);
                                    }

                                }
                                }
                                catch (SocketException)
                                {
                                    // A socket error while handling one client closes that client
                                    // and the loop goes on accepting.
                                    if (handler != null) { handler.Close(); }
                                }
                            }
                        }
                        ));


            threadDataExchange.IsBackground = true;
            threadDataExchange.Start();

            isStarted = true;
        }

        /// <summary>
        /// Only clears the flag read by IsStarted.
        /// </summary>
        internal void Stop()
        {
            isStarted = false;
        }

        public bool IsStarted { get => isStarted;}

        private XmlRemotingHost Host;
        private string serverHost;
        private int serverPort;
        private bool isStarted;

        private System.Threading.Thread threadDataExchange;
        /// <summary>
        /// Created inside the listener thread; the accept loop ends once it is set.
        /// </summary>
        private System.Threading.ManualResetEvent shutdownDataExchangeEvent;
    }



}
