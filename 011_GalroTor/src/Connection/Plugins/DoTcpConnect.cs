/*
 * Bridges the event bus and a raw TCP socket. SEND_DATA events are written to the socket, and
 * bytes read from it go out as ON_DATA_RECEIVE events, cut into messages at Terminator when one is
 * set. Start runs a background thread that checks every 10 s and reconnects when the socket is
 * down. The base Connected, Disconnected and Error events become CONNECTION_STATE broadcasts.
 * _Started is set on connect and cleared by Stop and Reconnect, and it decides whether SEND_DATA
 * is accepted.
 */
using System;
using Solrovan.Events;
using Solrovan.Sys;
using System.Collections.Generic;
using System.Threading;
using Solrovan;
using System.Text;

namespace GalroTor.Connection.Plugins
{
    public class DoTcpConnect : TCPConnectionBytes, IEventEndPoint
    {
        /// <summary>
        /// Bus connection used to subscribe and, in Shutdown, to detach; outgoing events go through
        /// the static EventManager.
        /// </summary>
        private IEventServerConnection EventSubscription;
        public String UniqueID = "DoTcpConnect";
        private String LogEventID = "MAIN";
        private Thread thrConnect;
        /// <summary>
        /// Set by Stop to end the reconnect loop; each loop thread creates a new one when it
        /// starts.
        /// </summary>
        private ManualResetEvent thrWaitEvent;
        /// <summary>
        /// True once a connection has been made. SEND_DATA is ignored while it is false, and the
        /// loop logs a disconnect only when it is true.
        /// </summary>
        private bool _Started;
        /// <summary>
        /// Received bytes not yet closed by a Terminator; it keeps the tail of a split message
        /// between receive calls.
        /// </summary>
        private volatile List<byte> buffer = new List<byte>(1024);
        /// <summary>
        /// Chooses hex (true) or ASCII text for logged data; the WriteToLog ASCII option in
        /// TcpConnect clears it.
        /// </summary>
        public bool WriteLogBinary = true;

        public DoTcpConnect(String uniqueID, String log_event_id)
        {
            UniqueID = uniqueID;
            LogEventID = log_event_id;

            DebugLog.Register(LogEventID, "Tcp connect plugin");

            EventSubscription = EventManager.Connect(this, "DoTcpConnect");
            // Only SEND_DATA is subscribed, yet OnEvent still checks the type.
            EventSubscription.Subscribe("SEND_DATA");

            this.Error += DoTcpConnect_Error;
            this.Connected += DoTcpConnect_Connected;
            this.Disconnected += DoTcpConnect_Disconnected;
            this.Sended += DoTcpConnect_Sended;
        }

        /// <summary>
        /// Drops the current socket and starts a new loop thread. Because the wait is the loop
        /// condition, the first connect attempt comes only after the first 10 s.
        /// </summary>
        private void Reconnect()
        {
            Disconnect();
            _Started = false;
            thrConnect = new Thread(delegate ()
            {
                DebugLog.DoDbgLog(LogEventID, UniqueID, "Start DoConnection loop.");

                if (thrWaitEvent != null)
                    thrWaitEvent.Close();
                thrWaitEvent = new ManualResetEvent(false);
                // Wakes every 10 s until Stop sets the event; a socket that is still connected is
                // left as it is.
                while (!thrWaitEvent.WaitOne(10000, true))
                {
                    if (!IsConnected)
                    {
                        if (_Started)
                        {
                            DebugLog.DoDbgLog("MAIN", UniqueID, $"Disconnected {Host}:{Port}", EVT_LOG_TYPE.DBG_ERR);
                        }
                        try
                        {
                            // A failed attempt is logged and tried again on the next tick.
                            if (Connect() == false)
                            {
                                DebugLog.DoDbgLog("MAIN", UniqueID,
                                    $"Not connection to {Host}:{Port}", EVT_LOG_TYPE.DBG_ERR);
                                continue;
                            }
                            DebugLog.DoDbgLog(LogEventID, UniqueID, $"Connect to AxiaNode by address {Host}:{Port}");
                        }
                        catch (Exception ex)
                        {
                            DebugLog.DoDbgLog("MAIN", UniqueID, ex.ToString(), EVT_LOG_TYPE.DBG_ERR);
                        }
                    }
                }
                DebugLog.DoDbgLog(LogEventID, UniqueID, "Stop DoConnection loop.");
            });
            thrConnect.Name = "DO_TCP_CONNECT_THR";
            thrConnect.Start();
        }

        public void Start()
        {
            // A running loop is stopped first, so that only one loop thread runs.
            if (thrConnect != null)
                Stop();
            Reconnect();
        }

        public void Stop()
        {
            // Returns at once if no loop has created its event yet, or if the event is already
            // set.
            if (this.thrWaitEvent == null || this.thrWaitEvent.WaitOne(0, true))
                return;
            this.thrWaitEvent.Set();

            if (this.thrConnect != null && this.thrConnect.IsAlive)
            {
                // Gives the loop 5 s to notice the event before the thread is aborted.
                if (thrConnect.Join(5000) == false)
                {
                    thrConnect.Abort();
                }
            }
            this.thrConnect = null;
            _Started = false;
        }

        /// <summary>
        /// Stops the reconnect loop and then detaches from the event bus, after which
        /// EventSubscription is null.
        /// </summary>
        internal void Shutdown()
        {
            Stop();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        public string EventEndPointName { get { return UniqueID; } }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        /// <summary>
        /// Returns null for other event types or before the first connection. It returns ERROR when
        /// Data is missing or is not byte[], or when the send fails. Otherwise it returns OK with
        /// the logged form of the bytes, addressed back to the sender.
        /// </summary>
        public IEvent OnEvent(IEvent incoming)
        {
            if (incoming.Type.StartsWith("SEND_DATA") == false)
                return null;

            if (_Started == false)
                return null;

            try
            {
                Object value = incoming.GetValue("Data");
                if (value == null || value is byte[] == false)
                    return ErrorMessage("The received event TCP_SEND does not contain an \"data\" argument.", incoming.Sender);

                byte[] msg = (byte[])value;
                // Appends the terminator to each outgoing message. For example, Data 41 42 with
                // Terminator 0D 0A is sent as 41 42 0D 0A.
                if (Terminator != null && Terminator.Length > 0)
                {
                    int len = msg.Length;
                    Array.Resize(ref msg, len + Terminator.Length);
                    Array.Copy(Terminator, 0, msg, len, Terminator.Length);
                }

                var log = this.getDataToLog(msg);

                try
                {
                    if (SendEvent(msg) == false)
                        throw new Exception($"Error: Could not send SEND_DATA to {Host}:{Port} {(WriteLogBinary ? "BIN" : "ASCII")}={log}");
                }
                catch (Exception ex)
                {
                    var error_text = $"Error: {ex.Message} SEND_DATA: to {Host}:{Port} {(WriteLogBinary ? "BIN" : "ASCII")}={log}";
                    // A failed send restarts the reconnect loop before the error is returned.
                    this.Start();
                    return ErrorMessage(error_text, incoming.Sender);
                }

                return OkMessage(log, incoming.Sender);
            }
            catch (Exception ex)
            {
                return ErrorMessage(ex.ToString(), incoming.Sender);
            }

        }

        /// <summary>
        /// Logs each completed send using the buffer the base class reports.
        /// </summary>
        private void DoTcpConnect_Sended(byte[] buffer)
        {
            var log = getDataToLog(buffer);
            if (String.IsNullOrEmpty(log) == false)
            {
                DebugLog.DoDbgLog(LogEventID, UniqueID, $"SEND to {Host}:{Port} {(WriteLogBinary ? "BIN" : "ASCII")}={log}");
            }
        }

        /// <summary>
        /// Each chunk is logged first, then split into messages at Terminator, or passed on whole
        /// when no terminator is set.
        /// </summary>
        protected override void OnReceive(byte[] receive)
        {
            if (receive == null || receive.Length == 0)
                return;

            var log = getDataToLog(receive);
            if (String.IsNullOrEmpty(log) == false)
            {
                DebugLog.DoDbgLog(LogEventID, UniqueID, $"RECEIVE from {Host}:{Port} {(WriteLogBinary ? "BIN" : "ASCII")}={log}");
            }

            try
            {
                if (Terminator != null && Terminator.Length > 0)
                {
                    buffer.AddRange(receive);

                    // Takes out every complete message. For example, a buffer of 41 0D 0A 42 gives
                    // message 41 and keeps 42 for the next chunk.
                    while (buffer.Count > 0)
                    {
                        int term_index = ByteSearch(buffer, Terminator);
                        if (term_index < 0)
                            return;

                        // The message is the bytes before the terminator; e.g. "AB\r\n" with a
                        // "\r\n" terminator gives "AB".
                        byte[] onedata = new byte[term_index];
                        buffer.CopyTo(0, onedata, 0, onedata.Length);
                        buffer.RemoveRange(0, (term_index + Terminator.Length));
                        SendOnDataReceive(onedata);
                    }
                }
                else
                {
                    SendOnDataReceive(receive);
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", UniqueID, ex.ToString(), EVT_LOG_TYPE.DBG_ERR);
            }
        }

        /// <summary>
        /// Returns the index of the first occurrence of searchBytes at or after start, or -1. For
        /// example, 41 42 0D 0A searched for 0D 0A gives 2. An empty pattern, or one longer than
        /// the list, gives -1.
        /// </summary>
        private static int ByteSearch(List<byte> searchIn, byte[] searchBytes, int start = 0)
        {
            int found = -1;
            bool matched = false;

            //only look at this if we have a populated search array and search bytes with a sane start
            if (searchIn.Count > 0 && searchBytes.Length > 0 && start <= (searchIn.Count - searchBytes.Length) && searchIn.Count >= searchBytes.Length)
                //iterate through the source bytes up to the length of the source minus the length of the bytes we are looking for so we don't try to iterate over the end
                for (int i = start; i <= (searchIn.Count - searchBytes.Length); i++)
                {
                    //if the start bytes match we will start comparing all other bytes
                    if (searchIn[i] == searchBytes[0])
                    {
                        // With a one-byte list the pattern is also one byte, so the first-byte
                        // match is already the whole match.
                        if (searchIn.Count > 1)
                        {
                            //compare the remaining bytes ( we've already compared searchBytes[0] with searchIn[i] above )
                            matched = true;
                            for (int x = 1; x <= searchBytes.Length - 1; x++)
                            {
                                if (searchIn[i + x] != searchBytes[x])
                                {
                                    matched = false;
                                    break;
                                }
                            }
                            if (matched)
                            {
                                found = i;
                                break;
                            }
                        }
                        else
                        {
                            found = i;
                            break;
                        }
                    }
                }
            return found;
        }

        /// <summary>
        /// Formats data for the log. In hex mode it writes two digits per byte for the first 60
        /// bytes and adds ... only when more follow, so 61 bytes give 120 digits and ... while
        /// exactly 60 give no .... In ASCII mode all the data is decoded.
        /// </summary>
        private string getDataToLog(byte[] data)
        {
            if (data == null)
                return string.Empty;

            StringBuilder sb = new StringBuilder(data.Length * 2);
            int i = 0;
            if (WriteLogBinary)
            {
                foreach (byte b in data)
                {
                    if (i++ == 60 && data.Length > 60)
                    {
                        sb.Append("...");
                        break;
                    }
                    sb.AppendFormat("{0:x2}", b);
                }
            }
            else
            {
                sb.Append(Encoding.ASCII.GetString(data));
            }
            return sb.ToString();
        }

        private void DoTcpConnect_Connected()
        {
            // Set before the state goes out, so SEND_DATA sent on CONNECTION_STATE 1 is taken.
            _Started = true;
            SendConnectedState(true, null);
        }

        private void DoTcpConnect_Disconnected()
        {
            SendConnectedState(false, null);
        }

        /// <summary>
        /// An error reports the current connection state together with the exception text.
        /// </summary>
        private void DoTcpConnect_Error(Exception ex)
        {
            SendConnectedState(IsConnected, ex.ToString());
        }

        /// <summary>
        /// Logs the message at the normal level and builds an OK reply to the SEND_DATA sender.
        /// </summary>
        private IEvent OkMessage(String message, String receiver)
        {
            DebugLog.DoDbgLog(LogEventID, UniqueID, message);

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "OK";
            evt.Receiver = receiver;
            evt.Sender = UniqueID;
            return evt;
        }

        private IEvent ErrorMessage(String message, String receiver)
        {
            DebugLog.DoDbgLog("MAIN", UniqueID, message, EVT_LOG_TYPE.DBG_ERR);
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "ERROR";
            evt.Receiver = receiver;
            evt.Sender = UniqueID;
            evt.SetValue("description", message);
            return evt;
        }

        /// <summary>
        /// Broadcasts one message as ON_DATA_RECEIVE with no receiver set; if the fire fails, it is
        /// only logged.
        /// </summary>
        private void SendOnDataReceive(byte[] receivedBlock)
        {
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "ON_DATA_RECEIVE";
            evt.Receiver = null;
            evt.Sender = UniqueID;
            evt.SetValue("Data", receivedBlock);
            if (EventManager.FireEvent(evt) == false)
                DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event " + evt.Type + ".", EVT_LOG_TYPE.DBG_ERR);
        }

        /// <summary>
        /// Broadcasts CONNECTION_STATE with Connected set to 1 or 0, and adds Error only when text
        /// is given.
        /// </summary>
        private void SendConnectedState(bool state, string error)
        {
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "CONNECTION_STATE";
            evt.Receiver = null;
            evt.Sender = UniqueID;
            evt.SetValue("Connected", state ? 1 : 0);
            if (!String.IsNullOrEmpty(error))
                evt.SetValue("Error", error);
            if (EventManager.FireEvent(evt) == false)
                DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event " + evt.Type + ".", EVT_LOG_TYPE.DBG_ERR);
        }

    }
}
