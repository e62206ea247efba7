using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using System.Linq;
using System.Xml.Serialization;

namespace GalroTor.XMLRemoting 
{
    /// <summary>
    /// One background thread goes through the connections in turn. For each one it reads at most
    /// one package, dispatches it, and writes at most one queued package.
    /// </summary>
    public class XmlRemotingHost
    {
        public delegate void HostEventHandler(XElement xmlevent, out bool remove);
        public delegate void RepPackageHandler(ref XElement package);

        public event RepPackageHandler RepPackage;

        public event XmlRemotingHost.HostEventHandler EventReceived;

        /// <summary>
        /// An ASK is answered at once with a REP that carries the same Id back to its Src. A REP is
        /// handed to the sending connection so a waiting SendEvent can pick it up. Every package,
        /// whatever its Type, then reaches EventReceived.
        /// </summary>
        private void OnEventReceived(XElement receivePackage, XmlRemotingTCPConnection sender, out bool remove)
        {
            remove = false;

            var type = receivePackage.Element("Type");
            var src = receivePackage.Element("Src");
            if (type == null || src == null)
                return;

            if (type.Value == "ASK")
            {
                XElement id= receivePackage.Element("Id");
                if (id == null)
                    return;
                int int_id= 0;
                if (!int.TryParse(id.Value, out int_id))
                    return;

                XElement rep = GetREP(int_id, src.Value);
                // Handlers may change or replace the reply before it is sent.
                if (RepPackage != null) RepPackage(ref rep);

                XElement result = null;
                // The reply is sent only if a connection is registered under exactly this name;
                // otherwise it is dropped.
                SendEventToHost("LINKSERVER_HOST", rep, out result);
            }

            if (type.Value == "REP")
            {                
                sender.RepEvent(receivePackage);
            }

            if (EventReceived != null)
                EventReceived(receivePackage, out remove);
        }

        private string hostName;

        internal SortedList<string, XmlRemotingTCPConnection> Connections = new SortedList<string, XmlRemotingTCPConnection>();
             
        public Queue<XElement> ReceivedPackagesQueue = new Queue<XElement>();
        
        private XmlRemotingTCPServer server = null;

        /// <summary>
        /// Renaming the host stops a running listener.
        /// </summary>
        public string HostName { get { return hostName; } set { if (hostName != value) { hostName = value; if (IsStarted) Stop(); } } }
        public bool IsServer { get { return server != null; } }
        /// <summary>
        /// Reflects the listener only, so a client-only host always reports false.
        /// </summary>
        public bool IsStarted { get { return server == null ? false : server.IsStarted; } }

        public XmlRemotingHost(string host_name)
        {
            HostName = host_name;
        }

        public XElement GetREP(int id, string dst)
        {
            return new XElement("root",
                new XElement("Type", "REP"),
                new XElement("Id", new XAttribute("dt", "i4"), id),                
                new XElement("Cmd", "ANSWER"),
                new XElement("Dst", dst),
                new XElement("Src", hostName));
        }

        /// <summary>
        /// Packages on the wire are XML text ended by a single NUL byte, which ReadPackage looks
        /// for.
        /// </summary>
        public static byte[] GetHOSTPackage(string host_name)
        {
            string msg = new XElement("root",
                new XElement("Type", "HOST"),
                new XElement("HOST", host_name)).ToString() + '\0';

             return Encoding.UTF8.GetBytes(msg);
        }
        
        /// <summary>
        /// True while the exchange thread runs. The event is created inside that thread, so just
        /// after Start this can still read false.
        /// </summary>
        public bool IsConnected { get { return shutdownDataExchangeEvent == null ? false : !shutdownDataExchangeEvent.WaitOne(0, true); } }

        public static bool WritePackage(XElement package, Socket client) 
        {
            // Poll timeouts are in microseconds, so 5000 is 5 ms.
            if (client == null || !client.Connected || !client.Poll(5000, SelectMode.SelectWrite)) return false;
            
            byte[] message = Encoding.UTF8.GetBytes(package.ToString() + '\0');

            try {
                client.Send(message);
            }
            catch { return false; }

            return true;
        }

        internal static XElement ReadPackage(XmlRemotingTCPConnection client)
        {
            if (client == null || !client.IsConnected)
                return null;
            return ReadPackage(client.Client, ref client.Buffer);
        }

        private void ConnectCallback(IAsyncResult ar)
        {
            Socket client = (Socket)ar.AsyncState;
        }

        /// <summary>
        /// Collects bytes in buffer until a NUL arrives, parses the text before it, and leaves any
        /// bytes after it in buffer for the next call. Returns null when nothing arrived, the
        /// socket closed, or the text is not XML.
        /// </summary>
        public static XElement ReadPackage(Socket client, ref byte[] buffer)
        {
            if (!client.Connected)
                return null;

            // Bytes left over from the previous call may already hold data, so the initial wait is
            // skipped.
            if (buffer == null || buffer.Length == 0)
                if (!client.Poll(5000, SelectMode.SelectRead))
                    return null;

            int rec_count = 0;
            bool finish_receive = false;
            try {
                if (buffer != null)
                {
                    int k = Array.IndexOf(buffer, (byte)0);
                    finish_receive = k >= 0;
                    rec_count = finish_receive ? k + 1 : buffer.Length;
                }

                while (!finish_receive && client.Poll(5000, SelectMode.SelectRead))
                {
                    bool error = client.Poll(0, SelectMode.SelectError);
                    // A socket that polls readable with nothing available has been closed by the
                    // peer.
                    bool connected = client.Connected && client.Available != 0;
                    if (error || !connected)
                    {
                        client.Close();
                        break;
                    }                    

                    int old_size = buffer == null ? 0 : buffer.Length;
                    int new_size = client.Available;

                    if (new_size != 0)
                    {
                        if (buffer == null)
                            buffer = new byte[new_size];
                        else
                            Array.Resize(ref buffer, buffer.Length + new_size);

                        client.Receive(buffer, old_size, new_size, SocketFlags.None);

                        // Scanning resumes at rec_count so earlier bytes are not checked again. If
                        // the NUL is at index 9, rec_count becomes 10.
                        int i = rec_count;
                        for (; i < buffer.Length; i++)
                            if (buffer[i] == 0)
                            {
                                finish_receive = true;
                                break;
                            }
                        rec_count = finish_receive ? i + 1 : i;

                        if (finish_receive)
                            break;
                    }
                }
            }
            catch { return null; }

            if (!finish_receive) return null;
            try
            {
                // rec_count - 1 leaves out the NUL.
                string s = Encoding.UTF8.GetString(buffer, 0, rec_count - 1);
                return XElement.Parse(s);
            }
            catch
            {
                return null;
            }
            finally
            {
                // Keeps only the unread tail. With a 25-byte buffer and rec_count 10, len is 16,
                // clamped to 15, and bytes 10 to 24 move to the front.
                if (buffer.Length == rec_count) buffer = new byte[0];
                else
                {
                    int len = buffer.Length-rec_count + 1;
                    if (buffer.Length - rec_count < len)
                        len = buffer.Length - rec_count;

                    if (len > 0)
                    {
                        byte[] newbuffer = new byte[len];
                        Array.Copy(buffer, rec_count, newbuffer, 0, len);
                        buffer = newbuffer;
                    }
                    else
                        buffer = new byte[0];
                }
            }
        }

        /// <summary>
        /// Client-only start: no listener is created.
        /// </summary>
        public void Start(bool stop_if_not_connected)
        {
            Start(null, 0, stop_if_not_connected);
        }

        public void Start(string server_host, int server_port, bool stop_if_not_connected)
        {
            // Without a host name there is nothing to announce in the HOST handshake, so the host
            // is stopped.
            if (hostName == null)
            {
                Stop();
                return;
            }

            if (server_host != null && server_port > 0)
            {
                if (server == null)
                    server = new XmlRemotingTCPServer(this, server_host, server_port);

                server.Start();
            }
            else
                server = null;

            // The loop ends when shutdownDataExchangeEvent is set. On exit the thread stops the
            // listener, then disconnects and clears every connection.
            threadDataExchange = new Thread(() =>
            {                
                shutdownDataExchangeEvent = new ManualResetEvent(false);

                // A snapshot lets socket I/O run without holding the Connections lock. The array
                // is reallocated only when the count changes.
                XmlRemotingTCPConnection[] ConnectionsArray = null; // copy for thread safe
                while (!shutdownDataExchangeEvent.WaitOne(0, true))
                {
                    lock (Connections)
                    {
                        if (ConnectionsArray == null || Connections.Count != ConnectionsArray.Length)
                            ConnectionsArray = new XmlRemotingTCPConnection[Connections.Count];
                        Connections.Values.CopyTo(ConnectionsArray, 0);
                    }
                    foreach (XmlRemotingTCPConnection con in ConnectionsArray)
                    {                        
                        // A 5 ms pause per connection keeps the loop from spinning.
                        Thread.Sleep(5);
                        // Connected() tries to reconnect, so a dropped connection is retried on
                        // every pass unless stop_if_not_connected ends the thread.
                        if ((!con.IsConnected && !con.Connected()) || con.Client == null)
                        {
                            // Stop sets the event; break leaves this pass, and the while condition
                            // then exits.
                            if (stop_if_not_connected)
                            {
                                Stop();
                                break;
                            }

                            continue;
                        }

                        // Checks for a socket error, waiting up to 10 ms.
                        if (con.Client.Poll(10000,SelectMode.SelectError))
                        {
                            con.Client.Close();
                            continue;
                        }
                        
                        XElement recv_package = ReadPackage(con);
                        
                        if (recv_package != null)
                        {
                            // Handlers run while this lock is held. A removal takes out this
                            // package and keeps the order of the others.
                            lock (ReceivedPackagesQueue)
                            {
                                
                                ReceivedPackagesQueue.Enqueue(recv_package);
                                bool remove;
                                OnEventReceived(recv_package, con, out remove);

                                if (remove)
                                {
                                    int n = ReceivedPackagesQueue.Count;
                                    bool removed = false;
                                    for (int k = 0; k < n; k++)
                                    {
                                        XElement p = ReceivedPackagesQueue.Dequeue();
                                        if (!removed && ReferenceEquals(p, recv_package))
                                            removed = true;
                                        else
                                            ReceivedPackagesQueue.Enqueue(p);
                                    }
                                }
                            }                            
                        }

                        // At most one outgoing package per connection per pass.
                        XElement send_package = con.GetNextPackageToSending();
                        if (send_package != null)
                            if (!WritePackage(send_package, con.Client))
                            {
                                if (stop_if_not_connected) Stop();
                            }
                    }
                }

                if (server != null)
                    server.Stop();
                server = null;

                lock (Connections)
                {
                    foreach (XmlRemotingTCPConnection c in Connections.Values)
                        c.Disconnect();
                }
                Connections.Clear();
            });
            threadDataExchange.IsBackground = true;
            threadDataExchange.Start();

        }

        /// <summary>
        /// Signals the exchange thread and waits up to 10 s for it to finish.
        /// </summary>
        public void Stop()
        {
            if (shutdownDataExchangeEvent != null)
                shutdownDataExchangeEvent.Set();
            if (threadDataExchange != null)
                threadDataExchange.Join(10000);
        }

        private Thread threadDataExchange; // thread exchanging ReceivedPackagesQueue and SendingPackagesQueue
        private ManualResetEvent shutdownDataExchangeEvent;

        public void AppendConnectionToHost(string remote_host_name, string host, int port)
        {
            XmlRemotingTCPConnection client = new XmlRemotingTCPConnection(this, remote_host_name, host, port);
            AppendConnectionToHost(client);
        }

        /// <summary>
        /// A live connection already registered under the name wins, and the new one is
        /// disconnected. A dead one is replaced.
        /// </summary>
        internal void AppendConnectionToHost(XmlRemotingTCPConnection client)
        {
            {
                if (client == null)
                    return;

                lock (Connections)
                {
                    if (Connections.ContainsKey(client.HostNameRemote))
                    {
                        if (Connections[client.HostNameRemote].IsConnected)
                        {
                            client.Disconnect();

                            return;
                        }
                        else
                            Connections.Remove(client.HostNameRemote);
                    }

                    Connections.Add(client.HostNameRemote, client);
                }
            }
        }

        public bool RemoveConnectionToHost(string host_name)
        { 
            lock (Connections)
            {
                if (!Connections.ContainsKey(host_name))
                    return false;

                Connections[host_name].Disconnect();

                return Connections.Remove(host_name);
            }
        }

        /// <summary>
        /// Called by Command methods
        /// </summary>
        /// <param name="package"></param>
        public void SendBroadcastEvent(XElement package)
        {
            XElement result = null;

            XmlRemotingTCPConnection[] ConnectionsArray = null; // copy for thread safe
            lock (Connections)
            {
                ConnectionsArray = new XmlRemotingTCPConnection[Connections.Count];
                Connections.Values.CopyTo(ConnectionsArray, 0);
            }
            if (ConnectionsArray == null) return;
            foreach (XmlRemotingTCPConnection cm in ConnectionsArray)
            {
                cm.SendEvent(package, out result);
            }

        }

        /// <summary>
        /// For an ASK package this blocks while the connection waits for the reply.
        /// </summary>
        public bool SendEventToHost(string remote_host_name, XElement package, out XElement result)
        {
            result = null;

            XmlRemotingTCPConnection con = null;
            lock (Connections)
            {
                if (!Connections.ContainsKey(remote_host_name))
                    return false;

                con = Connections[remote_host_name];
            }
            if (con == null)
                return false;
            
            return con.SendEvent(package, out result);
        }
    }
}
