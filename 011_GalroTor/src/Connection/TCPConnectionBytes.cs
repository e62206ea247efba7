using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Solrovan.Events;
using System.Threading;

namespace GalroTor.Connection
{
    public interface ITCPConnection
    {
        bool Connect();
        void Disconnect();

        // Sends message to the socket
        bool SendEvent(byte[] to);

        // Sends message to the socket and waiting for echo
        bool SendEvent(byte[] to, out byte[] answer);

        Socket Client { get; }
        String Host { get; set; }
        int Port { get; set; }
        bool IsConnected { get; }
    }

    /// <summary>
    /// Base TCP link: one socket with a receive loop and a send path that share
    /// SocketAsyncEventArgs. Subclasses must override OnReceive.
    /// </summary>
    public class TCPConnectionBytes : ITCPConnection
    {
        #region Attributes

        private Socket client;
        /// <summary>
        /// Starts signalled so the first Connect or Disconnect can enter; each one sets it again
        /// when done.
        /// </summary>
        private AutoResetEvent lockConnect = new AutoResetEvent(true);
        private SocketAsyncEventArgs completeArgsReceive, completeArgsSend;
        private List<byte> receiveBuffer = new List<byte>();
        /// <summary>
        /// Starts signalled; a send waits on it and each completed send or receive sets it, so
        /// sends are paced by completions.
        /// </summary>
        private AutoResetEvent eventSync = new AutoResetEvent(true);

        #endregion Attributes

        #region Events

        public delegate void DataHandler(byte[] buffer);

        public delegate void СonnectedHandler();

        public delegate void DisconnectedHandler();

        public delegate void ErrorHandler(Exception ex);

        /// <summary>
        /// Occurs when a connection to the TCP server is established.
        /// </summary>
        public event СonnectedHandler Connected;

        /// <summary>
        /// Occurs when the connection to the server is closed.
        /// </summary>
        public event DisconnectedHandler Disconnected;

        /// <summary>
        /// Occurs when there is an error.
        /// </summary>
        public event ErrorHandler Error;

        /// <summary>
        /// Occurs when data is sent to the TCP server.
        /// </summary>
        public event DataHandler Sended;

        #endregion Events

        #region ITCPConnection Methods

        public virtual bool Connect()
        {
            // Port 0 counts as not configured.
            if (Host == null || Port == 0)
                return false;

            // A connection that is already live is reused rather than opened again.
            if (IsConnected && client != null)
                return true;

            TcpClient tcpClient = null;

            // We use a try/catch because the Connect method throws when it fails to connect
            try
            {
                // If another Connect or Disconnect holds the gate for more than 5 s, this attempt
                // gives up without throwing.
                if (lockConnect.WaitOne(5000) == false)
                    return false;

                tcpClient = new TcpClient(Host, Port);
                // Keep-alive probes start after 5000 ms of idle time and repeat every 1000 ms.
                tcpClient.Client.Set(5000, 1000);
                if (tcpClient.Connected == false)
                    throw new Exception("Not connection");

                client = tcpClient.Client;

                // create a SocketAsyncEventArgs to allow sending messages
                completeArgsSend = new SocketAsyncEventArgs();
                completeArgsSend.RemoteEndPoint = client.RemoteEndPoint;
                completeArgsSend.UserToken = client;
                completeArgsSend.Completed += new EventHandler<SocketAsyncEventArgs>(saea_Completed);

                // create a SocketAsyncEventArgs to allow receiving messages
                byte[] bufData = new byte[1024];
                completeArgsReceive = new SocketAsyncEventArgs();
                completeArgsReceive.Completed += new EventHandler<SocketAsyncEventArgs>(saea_Completed);
                completeArgsReceive.SetBuffer(bufData, 0, bufData.Length);
                completeArgsReceive.RemoteEndPoint = client.RemoteEndPoint;
                completeArgsReceive.UserToken = client;

                // start receiving messages
                if (!client.ReceiveAsync(completeArgsReceive))
                    ThreadPool.QueueUserWorkItem(state => saea_Completed(client, (SocketAsyncEventArgs)state), completeArgsReceive);

                // fire the Connected event
                if (Connected != null)
                    Connected();
                return true;
            }
            catch (Exception ex)
            {
                if (Error != null)
                    Error(ex);
            }
            finally
            {
                lockConnect.Set();
            }
            // Every failed path ends here, so a partly built socket is always torn down.
            Disconnect();
            return false;
        }

        public virtual void Disconnect()
        {
            if (client == null)
                return;

            try
            {
                // After the 5 s timeout the socket is left open and no Disconnected event is
                // raised.
                if (lockConnect.WaitOne(5000) == false)
                    return;

                // dispose SocketAsyncEventArgs
                completeArgsReceive.Dispose();
                completeArgsSend.Dispose();

                // shutdown client
                client.Shutdown(SocketShutdown.Both);
                client.Close();
            }
            catch { }
            finally
            {
                completeArgsReceive = null;
                completeArgsSend = null;
                client = null;
                lockConnect.Set();
            }

            // fire the Disconnected event
            if (Disconnected != null)
                Disconnected();
        }
        #endregion ITCPConnection Methods

        #region Receive Methods

        private void saea_Completed(object sender, SocketAsyncEventArgs e)
        {
            switch (e.LastOperation)
            {
                case SocketAsyncOperation.Receive:
                    ProcessReceive(e);
                    // Releases a pending SendEvent; note that a receive completion also sets this
                    // event.
                    eventSync.Set();
                    break;
                case SocketAsyncOperation.Send:
                    ProcessSend(e);
                    eventSync.Set();
                    break;
                default:
                    break;
            }
            // Runs after every completion, so any failure except an abort tears the link down and
            // raises Error.
            ProcessError(e);
        }

        protected void ProcessError(SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
                return;

            if (e.SocketError == SocketError.OperationAborted)
                return;

            Disconnect();

            if (Error != null)
                Error(new SocketException((int)e.SocketError));
        }

        protected virtual void ProcessSend(SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
                return;

            if (Sended != null)
                Sended(e.Buffer);
        }

        protected void ProcessReceive(SocketAsyncEventArgs e)
        {
            if (e.SocketError != SocketError.Success)
                return;

            // No bytes: the peer has closed the link, which the ProcessError call that follows
            // tears down.
            if (e.BytesTransferred == 0)
            {
                e.SocketError = SocketError.ConnectionReset;
                return;
            }

            Socket s = (Socket)e.UserToken;

            try
            {
                // Holds the send/receive gate while the data is handled, waiting until any send
                // in flight has completed.
                eventSync.WaitOne();

                // Only BytesTransferred bytes are valid; the rest of the 1024-byte buffer holds
                // stale data.
                byte[] data = new byte[e.BytesTransferred];
                System.Array.Copy(e.Buffer, 0, data, 0, data.Length);
                OnReceive(data);

                // Posts the next receive using the same args. A synchronous completion is handed
                // to the thread pool so it is processed once the gate is released.
                if (!s.ReceiveAsync(completeArgsReceive))
                    ThreadPool.QueueUserWorkItem(state => saea_Completed(s, (SocketAsyncEventArgs)state), completeArgsReceive);
            }
            catch (SocketException ex)
            {
                // The socket error is written onto the args so that the ProcessError call that
                // follows can act on it.
                e.SocketError = ex.SocketErrorCode;
            }
            catch
            {
                e.SocketError = System.Net.Sockets.SocketError.Disconnecting;
            }
        }

        protected virtual void OnReceive(byte[] receive)
        {
            // Subclasses must override this; the base class cannot interpret incoming bytes.
            throw new NotSupportedException();
        }

        #endregion Receive Methods

        #region Public properties
        /// <summary>
        /// Gets the 'Socket' object for the connected client.
        /// </summary>
        public Socket Client
        {
            get { return client; }
        }

        /// <summary>
        /// Gets or sets a host name.
        /// </summary>
        public String Host { get; set; }

        /// <summary>
        /// Gets or sets a port number.
        /// </summary>
        public int Port { get; set; }

        /// <summary>
        /// Gets connect state.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (Client == null)
                    return false;

                try
                {
                    return Client.Connected;
                }
                catch
                {
                    return false;
                }
            }
        }

        public byte[] Terminator { get; set; }

        #endregion Public properties

        public virtual bool SendEvent(byte[] to)
        {
            if (to == null || to.Length == 0)
                return false;

            // Connects lazily on demand; if it is still not connected, an exception is thrown
            // rather than false returned.
            Connect();
            if (IsConnected == false)
                throw new Exception("Socket is not connected.");

            // Waits up to 5 s for the previous operation to complete before reusing
            // completeArgsSend.
            if (eventSync.WaitOne(5000) == false)
                return false;

            lock (completeArgsSend)
            {
                completeArgsSend.SetBuffer(to, 0, to.Length);
            }
            // The args are shared, so only one send may be in flight at a time; the eventSync wait
            // above enforces this.
            SocketAsyncEventArgs args = completeArgsSend;
            if (client.SendAsync(args))
                return true;

            saea_Completed(client, args);
            return args.SocketError == SocketError.Success;

        }

        public virtual bool SendEvent(byte[] to, out byte[] answer)
        {
            throw new NotSupportedException();
        }
    }

}
