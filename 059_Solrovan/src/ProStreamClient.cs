using System;
using System.Net;
using System.Net.Sockets;
using Solrovan;
using Solrovan.Sys;

namespace Solrovan
{
    /// <summary>
    /// Connects to ProStream and sends data to it
    /// </summary>
    public class ProStreamClient : DataStream
    {
        /// <summary>
        /// TCP client for one host and port; it keeps at most one open socket, created by Connect
        /// and dropped by Disconnect.
        /// </summary>
        private string Host;
        private int Port;
        private Socket ConnSocket;

        public ProStreamClient(string host, int port)
        {
            Host = host;
            Port = port;
        }

        /// <summary>
        /// Connects with ProStream
        /// </summary>
        /// <returns></returns>
        public bool Connect()
        {
            // A live socket is reused, so calling Connect twice does not open a second connection.
            if (IsConnected) {
                return true;
			}
                

            ConnSocket = ConnectSocket();

            return IsConnected;
        }

        /// <summary>
        /// Is connected to ProStream
        /// </summary>
        public bool IsConnected
        {
            // Connected reflects the last socket operation only, so a peer that closed quietly can
            // still read as connected until a send or receive fails.
            get { return (ConnSocket != null && ConnSocket.Connected); }
        }

        /// <summary>
        /// Disconnect from ProStream
        /// </summary>
        public void Disconnect()
        {
            if (ConnSocket == null) {
                return;
			}
                
            // Shutdown before Close lets pending data be sent before the socket is released; the
            // field is then cleared so IsConnected reports false.
            ConnSocket.Shutdown(SocketShutdown.Both);
            ConnSocket.Close();
            ConnSocket = null;
        }

        /// <summary>
        /// Connects with ProStream server
        /// </summary>
        /// <returns></returns>
        private Socket ConnectSocket()
        {
            Socket connectedSocket = null;
            string errorMessage = string.Empty;

            // Try parse host as IP address
            try {
                // IPAddress.Parse throws for a host name, which falls through to the DNS lookup
                // below after the error is logged.
                IPEndPoint ipe = new IPEndPoint(IPAddress.Parse(Host), Port);
                Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                tempSocket.Connect(ipe);

                if (tempSocket.Connected) {
                    connectedSocket = tempSocket;
                }
            }

            catch (Exception exc) {
                // Collect exception messages
                errorMessage += string.Format("ConnectSocket Exception. {0}\n", exc.Message);
            }

            // Check for exceptions
            if (!string.IsNullOrEmpty(errorMessage)) {
                DebugLog.DoDbgLog("ProStreamPlugin", "Connect", errorMessage, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
            }

            // Connection is done
            if (connectedSocket != null) {
                return connectedSocket;
			}

            // Host is also possible to parse as DNS
            IPHostEntry hostInfo = null;

            // Get host related information.
            try {
                // Any lookup failure leaves hostInfo null, which is reported below instead of
                // thrown.
                hostInfo = Dns.GetHostEntry(Host);
            }
                
            catch { }

            // Check for exceptions
            if (hostInfo == null) {
                DebugLog.DoDbgLog("ProStreamPlugin", "Connect", "Can`t resolve a host name or IP address to IPHostEntry instance", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                return null;
            }

            // Look for a correct end point using one of the IP address from the list
            errorMessage = string.Empty;

            // Addresses are tried in the order DNS returns them; the first that connects wins and
            // earlier failures are discarded from the log.
            foreach (IPAddress address in hostInfo.AddressList) {
                IPEndPoint ipe = new IPEndPoint(address, Port);
                Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                // Try connect
                try {
                    tempSocket.Connect(ipe);
                }

                catch (Exception exc) {
                    // Collect exception messages
                    errorMessage += string.Format("ConnectSocket Exception. {0}\n", exc.Message);
                }

                if (tempSocket.Connected) {
                    connectedSocket = tempSocket;
                    errorMessage = string.Empty;
                    break;
                }
            }

            // Write log
            if (!string.IsNullOrEmpty(errorMessage)) {
                DebugLog.DoDbgLog("ProStreamPlugin", "Connect", errorMessage, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
            }
                
            // Null when no address could be connected.
            return connectedSocket;
        }

        /// <summary>
        /// Send metadata to ProStream
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public bool SendData(byte[] buffer)
        {
            if (!IsConnected) {
                return false;
			}
                

            try {
                ConnSocket.Send(buffer);
            }
                
            catch (Exception e) {
                DebugLog.DoDbgLog("ProStreamPlugin", "SendData", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Receive data from ProStream
        /// </summary>
        /// <returns></returns>
        public byte[] ReceiveData()
        {
            // The buffer is always returned, even when not connected or on error, so callers
            // cannot tell an empty read from a failure; at most 1024 bytes are read.
            byte[] buffer = new byte[1024];
            if (!IsConnected) {
                return buffer;
			}
                

            try {
                ConnSocket.Receive(buffer);
            }

            catch (Exception e) {
                DebugLog.DoDbgLog("ProStreamPlugin", "ReceiveData", e.Message, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                return buffer;
            }

            return buffer;
        }
    }
}
