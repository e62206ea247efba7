using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Threading;
using GalroTor.Connection;

namespace GalroTor.XMLRemoting
{
    /// <summary>
    /// Represents one remote peer. Outgoing packages are queued here and written by the host's
    /// exchange thread. REP packages are held in answerBuffer by Id until SendEvent collects them.
    /// </summary>
    internal class XmlRemotingTCPConnection
    {
        private string hostNameRemote;
        private XmlRemotingHost Host;
        private Queue<XElement> packagesQueue = new Queue<XElement>();

        private string serverHost;
        private int serverPort;

        private SortedList<Int32, XElement> answerBuffer = new SortedList<int, XElement>();

        public Socket Client;
        public byte[] Buffer;

         /// <summary>
         /// Starts signaled and is reset by each WaitOne, so it serializes calls to Connected()
         /// like a lock.
         /// </summary>
         public AutoResetEvent lockConnect = new AutoResetEvent(true);

        public XmlRemotingTCPConnection(XmlRemotingHost host, string remote_host_name, string server_host, int server_port)
        {
            Host = host;
            if (host == null)
                throw (new Exception("In constructor XmlRemotingTCPClient the 'host' parameter set is null")); 
 
            hostNameRemote = remote_host_name;
            serverHost = server_host;
            serverPort = server_port;
        }

        /// <summary>
        /// Returns true at once when the socket is up. Otherwise it opens a TCP connection, sends
        /// HOST with the local name, and requires a HOST reply. Any failure disconnects and returns
        /// false.
        /// </summary>
        public bool Connected()
        {
            
            lockConnect.WaitOne();
            try
            {
                if (serverHost == null || serverPort == 0)
                    return false;

                if (IsConnected)
                {
                    return true;
                }

                bool can_connect = false;
                TcpClient tmp_client = null;
                try
                {
                    tmp_client = new TcpClient(serverHost, serverPort);
                    KeepAliveControl.Set(tmp_client.Client, 5000, 1000);
                    can_connect = tmp_client.Connected;
                }
                catch { can_connect = false; }

                if (!can_connect)
                {
                    Disconnect();
                    return false;
                }

                Client = tmp_client.Client;
                try
                {
                    byte[] PackageHOST = XmlRemotingHost.GetHOSTPackage(Host.HostName);
                    if (Client.Send(PackageHOST) == 0)
                    {
                        Disconnect();
                        return false;
                    }

                    // Read through Buffer, so bytes after the reply stay there for the exchange
                    // loop.
                    XElement response = XmlRemotingHost.ReadPackage(Client, ref Buffer);
                    if (response == null)
                    {
                        Disconnect();
                        return false;
                    }
                    XElement Type = response.Elements("Type").FirstOrDefault();
                    XElement HOST = response.Elements("HOST").FirstOrDefault();
                    if (Type == null || Type.Value != "HOST" || HOST == null)
                    {
                        Disconnect();
                        return false;
                    }
                    // Takes the name the peer reports. The key for this connection in the host's
                    // Connections list does not change.
                    hostNameRemote = HOST.Value;
                }
                catch
                {
                    Disconnect();
                    return false;
                }
            }
            finally
            {
                lockConnect.Set();
            }
            return true;
        }

        public void Disconnect()
        {
            if (IsConnected)
                Client.Close();
            Client = null;
        }

        internal void RepEvent(XElement package)
        {
            if (package == null)
                return;

            var id = package.Element("Id");
            if (id == null)
                return;
            int int_id = 0;
            if (!int.TryParse(id.Value, out int_id))
                return;

            lock (answerBuffer)
            {
                if (answerBuffer.ContainsKey(int_id))
                    answerBuffer[int_id] = package;
                else
                {
                    answerBuffer.Add(int_id, package);
                }
            }            
        }

        /// <summary>
        /// Returns false only when the package is null, no connection can be made, or an ASK lacks
        /// a numeric Id; otherwise it returns true. For an ASK it polls every 100 ms for a REP with
        /// the same Id and gives up after 30 polls, about 3 s, leaving result null.
        /// </summary>
        public bool SendEvent(XElement package, out XElement result)
        {            
            result = null;

            if (package == null)
                return false;

            if (!IsConnected && !Connected())
                return false;

            lock (packagesQueue)
                packagesQueue.Enqueue(package);

            // Every package must have a Type element.
            if (package.Element("Type").Value == "ASK")
            { 
                var id = package.Element("Id");
                if (id == null)
                    return false;
                int int_id = 0;
                if (!int.TryParse(id.Value, out int_id))
                    return false;

                int wait_answer =30;
                while (Client != null && Client.Connected)
                {
                    Thread.Sleep(100);
                    if (--wait_answer == 0)
                        return true;

                    // The unlocked count check skips taking the lock while nothing has arrived.
                    if (answerBuffer.Count == 0)
                        continue;

                    lock (answerBuffer)
                    {
                        if (answerBuffer.ContainsKey(int_id))
                        {
                            result = answerBuffer[int_id];
                            answerBuffer.Remove(int_id);
                            break;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The count check is unlocked, but the dequeue itself is locked against the enqueue in
        /// SendEvent.
        /// </summary>
        internal XElement GetNextPackageToSending()
        {
            if (packagesQueue.Count == 0)
                return null;

            lock (packagesQueue)
                return packagesQueue.Dequeue();
        }

        public string HostNameRemote
        {
            get { return hostNameRemote; }
        }

        public bool IsConnected { get { return Client != null ? Client.Connected : false; } }
    }


}
