/*
 * Keeps one TCP connection to Host and Port and turns its traffic into events, so most failures
 * arrive as text through OnErrorMessage instead of exceptions. Connect first treats Host as a
 * literal IP address, then falls back to DNS and tries each resolved address, with a one-second
 * limit per attempt. On success it starts a receive loop that raises OnReceiveData for each chunk
 * and re-arms itself.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace VisualRadioPlugin.Drivers.Visca
{
	public class SocketClient
	{
		/// <summary>
		/// Serialises the receive callback's read, event and buffer-clear steps.
		/// </summary>
		private object SocketSyncObject = new object();
		private Socket ConnSocket = null;

		public event ErrorMessage OnErrorMessage;
		public event ReceiveData OnReceiveData;

		public SocketClient(string host, int port)
		{
			Host = host;
			Port = port;
		}

		public string Host { get; }

		public int Port { get; }

		public bool Connect()
		{
			ConnSocket = ConnectSocket();
			if (ConnSocket == null)
				return false;

			if (IsConnected)
			{
				var state = new StateObject();
				state.WorkSocket = ConnSocket;

				try
				{
					// This starts the receive loop; ReceiveAsyncCallback re-arms it with the same
					// state object after each chunk.
					ConnSocket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallback), state);
				}
				catch (Exception e)
				{
					OnErrorMessage?.Invoke(string.Format("BeginReceive Exception. {0}", e.Message));
				}
			}

			return IsConnected;
		}

		public bool IsConnected => (ConnSocket != null) && ConnSocket.Connected;

		public void Disconnect()
		{
			if (ConnSocket != null)
			{
				try
				{
					// Shutdown can throw when the receive loop has already closed the socket; the
					// catches let finally close it and clear the field in every case.
					ConnSocket.Shutdown(SocketShutdown.Both);
				}
				catch (ObjectDisposedException)
				{
					// The receive loop has already closed this socket.
				}
				catch (SocketException)
				{
					// The connection is already gone; closing below is all that remains.
				}
				finally
				{
					ConnSocket.Close();
					ConnSocket = null;
				}
			}
		}

		/// <summary>
		/// On timeout or a failed connect the socket is closed, so a caller must not reuse it after
		/// a false result.
		/// </summary>
		public bool Connect(Socket socket, EndPoint endpoint, TimeSpan timeout)
		{
			// Begin an asynchronous request for connection.
			var ar = socket.BeginConnect(endpoint, null, null);
			if (ar.AsyncWaitHandle.WaitOne(timeout, true) && socket.Connected)
			{
				socket.EndConnect(ar);
				return true;
			}

			socket.Close();
			return false;
		}

		private Socket ConnectSocket()
		{
			Socket result = null;
			string err = string.Empty;

			// Create an IPEndPoint
			try
			{
				// A host name makes IPAddress.Parse throw, so its message is reported before the
				// DNS fallback below runs.
				var endpoint = new IPEndPoint(IPAddress.Parse(Host), Port);
				var socket = new Socket(endpoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
				if (Connect(socket, endpoint, TimeSpan.FromMilliseconds(1000)) == true) // Connect to the remote endpoint.
				{
					result = socket;
				}
			}
			catch (Exception e)
			{
				err += string.Format("ConnectSocket Exception. {0}\n", e.Message);
			}

			if (!string.IsNullOrEmpty(err))
				OnErrorMessage?.Invoke(err);

			if (result != null)
				return result;


			IPHostEntry ipHostEntry = null;

			// Get DNS host information.
			try
			{
				ipHostEntry = Dns.GetHostEntry(Host);
			}
			catch
			{
			}

			if (ipHostEntry == null)
			{
				OnErrorMessage?.Invoke("Can`t resolve a host name or IP address to IPHostEntry instance");
				return null;
			}

			err = string.Empty;
			// Each address gets its own socket, and Connect closes the ones that fail.
			foreach (IPAddress address in ipHostEntry.AddressList)
			{
				IPEndPoint ipe = new IPEndPoint(address, Port);
				Socket tempSocket = new Socket(ipe.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

				try
				{
					Connect(tempSocket, ipe, TimeSpan.FromMilliseconds(1000)); // Connect to the remote endpoint.
				}
				catch (Exception e)
				{
					err += string.Format("ConnectSocket Exception. {0}\n", e.Message);
				}

				if (tempSocket.Connected)
				{
					result = tempSocket;
					// Clearing err on success keeps failures from earlier addresses from being
					// reported.
					err = string.Empty;
					break;
				}
			}

			if (!string.IsNullOrEmpty(err))
				OnErrorMessage?.Invoke(err);

			return result;
		}

		public bool SendData(byte[] buffer)
		{
			return SendData(buffer, buffer.Length);
		}

		public bool SendData(byte[] buffer, int length)
		{
			if (!IsConnected)
				return false;

			SocketError socketError;

			try
			{
				// This overload reports an immediate socket error through socketError; true means
				// only that the send started, not that bytes were delivered.
				ConnSocket.BeginSend(buffer, 0, length, SocketFlags.None, out socketError, new AsyncCallback(EndSendAsyncCallback), ConnSocket);
			}
			catch (Exception e)
			{
				OnErrorMessage?.Invoke(string.Format("BeginSend Exception. {0}", e.Message));
				return false;
			}

			return socketError == SocketError.Success;
		}

		private void EndSendAsyncCallback(IAsyncResult ar)
		{
			var clientSocket = (Socket)ar.AsyncState;
			if (clientSocket == null)
				return;

			try
			{
				int bytesSent = clientSocket.EndSend(ar);
				// A completed send of zero bytes is reported as an error but does not close the
				// socket.
				if (bytesSent <= 0)
					OnErrorMessage?.Invoke(string.Format("The size of the message sent was {0} bytes", bytesSent));
			}
			catch (Exception e)
			{
				OnErrorMessage?.Invoke(string.Format("EndSend Exception. {0}", e.Message));
			}
		}

		private void ReceiveAsyncCallback(IAsyncResult ar)
		{
			// Retrieve the state object and the client socket
			// from the asynchronous state object.
			var state = (StateObject)ar.AsyncState;
			var clientSocket = state.WorkSocket;
			if (clientSocket == null)
				return;

			lock (SocketSyncObject)
			{
				int bytesRead = 0;
				try
				{
					// If EndReceive throws, bytesRead stays 0 and the close path below ends the
					// loop.
					bytesRead = clientSocket.EndReceive(ar);
				}
				catch (Exception e)
				{
					OnErrorMessage?.Invoke(string.Format("EndReceive Exception. {0}", e.Message));
				}

				// A read of zero bytes means the remote side closed; returning here without
				// re-arming stops the loop, and IsConnected then reads false.
				if (bytesRead <= 0)
				{
					// All the data has been read from the 
					// client. Close the socket.

					clientSocket.Close();
					return;
				}

				// There  might be more data, so store the data received so far.
				OnReceiveData?.Invoke(state.Buffer.Take(bytesRead).ToArray());

				Array.Clear(state.Buffer, 0, state.Buffer.Length);
			}

			try
			{
				// Get the rest of the data.
				clientSocket.BeginReceive(state.Buffer, 0, StateObject.BufferSize, SocketFlags.None, new AsyncCallback(ReceiveAsyncCallback), state);
			}
			catch (Exception e)
			{
				OnErrorMessage?.Invoke(string.Format("BeginReceive Exception. {0}", e.Message));
			}
		}

		private class StateObject
		{
			// Client socket.
			public Socket WorkSocket = null;
			/// <summary>
			/// Each callback delivers at most 16 bytes, so a longer reply reaches OnReceiveData in
			/// several pieces.
			/// </summary>
			public const int BufferSize = 16;
			public byte[] Buffer = new byte[BufferSize];
		}
	}
}
