/*
 * Wraps a TCP connection to one host and port, and reports incoming bytes and errors through
 * events instead of throwing. Connect first treats the host as a literal IP address. It then falls
 * back to DNS and tries each resolved address, with each attempt limited to one second. Once
 * connected, a single asynchronous receive loop runs on the socket. Each completed read raises
 * OnReceiveData with a copy of the bytes and starts the next read, until the peer closes or a read
 * fails. SendData queues asynchronous sends, and their completion is checked in a callback.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Linq;

namespace Solrovan.ManCamSystem.Driver.Objects
{
    public class SocketClient
    {
        #region event handler definitions
        public delegate void ErrorMessage(String msg);
        public delegate void ReceiveData(byte[] msg);
        #endregion


        #region events for error messages and receiving data from the server
        /// <summary>
        /// Raised from asynchronous callbacks on pool threads as well as from the caller's thread,
        /// so handlers must not assume which thread they run on.
        /// </summary>
        public event ErrorMessage OnErrorMessage;
        /// <summary>
        /// Raised inside the lock on SocketSyncObject with a new array sized to exactly the bytes
        /// read, so a handler may keep it after the receive buffer is cleared.
        /// </summary>
        public event ReceiveData OnReceiveData;
        #endregion

        #region private variables
        private String Host;
        private Int32 Port;
        /// <summary>
        /// Taken only by the receive callback while it ends a read and hands the data on.
        /// </summary>
        private object SocketSyncObject = new object();
        /// <summary>
        /// Replaced on each Connect call and set to null by Disconnect; IsConnected and SendData
        /// read it.
        /// </summary>
        private Socket ConnSocket = null;
        #endregion

        #region constructor
        public SocketClient(String host, Int32 port)
        {
            Host = host;
            Port = port;
        }
        #endregion

        #region connection methods
        /// <summary>
        /// Returns false without starting a receive when no address accepted the connection;
        /// otherwise it starts the receive loop on the new socket.
        /// </summary>
        public bool Connect()
        {
            ConnSocket = ConnectSocket();
            if (ConnSocket == null)
            {
                // could not connect to the server
                return false;
            }

            if (IsConnected)
            {
                try
                {
                    // begin looking for data
                    StateObject oStat = new StateObject();
                    // The state object carries its own socket, so the callback keeps working with
                    // the socket it started on even after ConnSocket is replaced or set to null.
                    oStat.WorkSocket = ConnSocket;

                    ConnSocket.BeginReceive(oStat.Buffer, 0, StateObject.BufferSize, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallback), oStat);
                }
                catch (Exception E)
                {
                    if (OnErrorMessage != null)
                        OnErrorMessage($"BeginReceive Exception. {E.Message}");
                }

            }

            return IsConnected;
        }

        public bool IsConnected
        {
            get
            {
                // Socket.Connected reflects the state as of the last I/O operation, so this can
                // stay true after the peer has gone until a send or receive notices.
                return (ConnSocket != null) && (ConnSocket.Connected);
            }
        }

        public void Disconnect()
        {
            if (ConnSocket != null)
            {
                try
                {
                    // Shutdown before Close signals the peer. A socket already closed by the
                    // receive loop throws ObjectDisposedException, which is ignored so that Close
                    // and the reset below still run.
                    ConnSocket.Shutdown(SocketShutdown.Both);
                }
                catch (ObjectDisposedException)
                {
                    // the receive loop already closed this socket
                }
                ConnSocket.Close();
                ConnSocket = null;
            }
        }
        #endregion


        #region SocketClient methods

        /// <summary>
        /// Waits up to timeout for the connect to finish. On timeout or failure it closes the
        /// socket, so the caller cannot reuse it. EndConnect completes the asynchronous operation
        /// only on success.
        /// </summary>
        public bool Connect(Socket socket, EndPoint endpoint, TimeSpan timeout)
        {
            IAsyncResult result = socket.BeginConnect(endpoint, null, null);
            if (result.AsyncWaitHandle.WaitOne(timeout, true) && socket.Connected)
            {
                socket.EndConnect(result);
                return true;
            }
            else
            {
                socket.Close();
                return false;
            }
        }

        /// <summary>
        /// Returns a connected socket or null. A host name makes IPAddress.Parse throw
        /// FormatException; the message is reported before the DNS path is tried. A literal address
        /// that parses but does not connect also falls through to DNS.
        /// </summary>
        private Socket ConnectSocket()
        {
            Socket connectedSocket = null;
            String msg = String.Empty;

            // try IP first
            try
            {
                // IP address in dotted quad
                IPEndPoint ipe = new IPEndPoint(IPAddress.Parse(Host), Port);
                Socket ipSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                if (Connect(ipSocket, ipe, TimeSpan.FromMilliseconds(1000)))
                {
                    connectedSocket = ipSocket;
                }
            }
            catch (Exception E)
            {
                msg += String.Format("ConnectSocket Exception. {0}\n", E.Message);
            }

            // send error messages
            if ((!String.IsNullOrEmpty(msg)) && (OnErrorMessage != null))
                OnErrorMessage(msg);

            if (connectedSocket != null)
            {
                return connectedSocket;
            }
            else
            {
                // try hostname
                IPHostEntry hostEntry = null;

                try
                {
                    // Resolution errors are swallowed, so a null entry below is the only sign of
                    // failure.
                    hostEntry = Dns.GetHostEntry(Host);
                }
                catch { }

                if (hostEntry == null)
                {
                    OnErrorMessage?.Invoke("Can`t resolve a host name or IP address to IPHostEntry instance");
                    return null;
                }

                msg = String.Empty;

                // Addresses are tried in the order DNS returned them. The first that connects
                // wins, and msg is cleared so earlier per-address errors are not reported.
                foreach (IPAddress address in hostEntry.AddressList)
                {
                    IPEndPoint ipe = new IPEndPoint(address, Port);
                    Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    try
                    {
                        Connect(tempSocket, ipe, TimeSpan.FromMilliseconds(1000));
                    }
                    catch (Exception E)
                    {
                        msg += String.Format("ConnectSocket Exception. {0}\n", E.Message);
                    }

                    // Checked on the socket itself because Connect closes a socket that failed,
                    // which leaves Connected false.
                    if (tempSocket.Connected)
                    {
                        connectedSocket = tempSocket;
                        msg = String.Empty;
                        break;
                    }
                }

                // send error messages
                if ((!String.IsNullOrEmpty(msg)) && (OnErrorMessage != null))
                    OnErrorMessage(msg);

                return connectedSocket;
            }
        }
        #endregion

        #region Async Methods
        //Send data to the server
        public bool SendData(byte[] buffer)
        {
            return SendData(buffer, buffer.Length);
        }
        /// <summary>
        /// Sends the first length bytes of buffer. The result only says whether the send was queued
        /// without a socket error; the byte count actually sent is checked later in
        /// EndSendAsyncCallback.
        /// </summary>
        public bool SendData(byte[] buffer, int length)
        {
            if (!IsConnected)
            {
                // we are not connected
                return false;
            }

            // Begin sending the data to the remote device using an async send.
            SocketError err;

            try
            {
                // The out SocketError overload reports immediate failures in err instead of
                // throwing. The socket is passed as state so the callback ends the send on the
                // same socket.
                ConnSocket.BeginSend(buffer, 0, length, SocketFlags.None, out err, new AsyncCallback(EndSendAsyncCallback), ConnSocket);
            }
            catch (Exception E)
            {
                if (OnErrorMessage != null)
                    OnErrorMessage(String .Format( "BeginSend Exception. {0}",E.Message));

                return false;
            }

            return err == SocketError.Success;
        }

        private void EndSendAsyncCallback(IAsyncResult ar)
        {
            // Get the socket that handles the client request.
            Socket handler = (Socket)ar.AsyncState;
            if (handler == null)
                return;

            try
            {
                // Complete sending the data to the remote device.
                int bytesSent = handler.EndSend(ar);
                if (bytesSent <= 0)
                {
                    if (OnErrorMessage != null)
                        OnErrorMessage($"The size of the message sent was {bytesSent} bytes");
                }
            }
            catch (Exception E)
            {
                if (OnErrorMessage != null)
                    OnErrorMessage($"EndSend Exception. {E.Message}");
            }
        }

        // State object for reading client data asynchronously
        class StateObject
        {
            // Client  socket.
            public Socket WorkSocket = null;
            // Size of receive buffer.
            public const int BufferSize = 1024;
            // Receive buffer.
            public byte[] Buffer = new byte[BufferSize];
        }

        /// <summary>
        /// A failed EndReceive leaves bytesRead at 0. A zero read means the peer closed. In both
        /// cases the socket is closed and the loop ends, because no new BeginReceive is issued. For
        /// example, a 300-byte read hands a 300-byte array to OnReceiveData, zeroes all 1024 buffer
        /// bytes, and waits for the next read.
        /// </summary>
        private void ReceiveAsyncCallback(IAsyncResult ar)
        {
            // Retrieve the state object and the handler socket
            // from the asynchronous state object.
            StateObject oStateObject = (StateObject)ar.AsyncState;
            Socket handler = oStateObject.WorkSocket;
            if (handler == null)
                return;

            lock (SocketSyncObject)
            {
                // Read data from the client socket. 
                int bytesRead = 0;

                try
                {
                    // After Disconnect closes the socket, the pending read completes here with
                    // ObjectDisposedException, which is reported and then ends the loop.
                    bytesRead = handler.EndReceive(ar);
                }
                catch (Exception E)
                {
                    if (OnErrorMessage != null)
                        OnErrorMessage(String.Format("EndReceive Exception. {0}", E.Message));
                }

                if (bytesRead <= 0)
                {
                    handler.Close();
                    return;
                }

                if (OnReceiveData != null)
                    OnReceiveData(oStateObject.Buffer.Take(bytesRead).ToArray());

                // clear the buffer
                Array.Clear(oStateObject.Buffer, 0, oStateObject.Buffer.Length);

            }

            // begin another read
            try
            {
                // Re-armed outside the lock, reusing the same state object and buffer.
                handler.BeginReceive(oStateObject.Buffer, 0, StateObject.BufferSize, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallback), oStateObject);
            }
            catch (Exception E)
            {
                if (OnErrorMessage != null)
                    OnErrorMessage($"BeginReceive Exception. {E.Message}");
            }
        }

        #endregion

    }
}
