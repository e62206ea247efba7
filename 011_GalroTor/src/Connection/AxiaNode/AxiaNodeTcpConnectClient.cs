/*
 * Turns text arriving over the event-bus TCP client into line arrays and sorts them into
 * multi-chunk blocks, single DST replies and plain lines; the Cmd methods send fixed text commands
 * through the base Send. Each chunk is split on CRLF and handed whole to ToLog first. A chunk
 * starting with BEGIN opens a block that gathers later chunks until one whose last line starts
 * with END, and then the whole block goes to ReceiveContainer. While a block is open the base gate
 * _WaitEvent stays taken, so base Send calls wait for END or for their own 5 s limit.
 */
using System;
using Solrovan.Events;
using D3API.Common;
using System.Collections.Generic;
using System.Text;
using Solrovan;
using GalroTor.Connection.Plugins;
using System.Linq;

namespace GalroTor.Connection.AxiaNode
{
    public class AxiaNodeTcpConnectClient : TcpConnectClient
    {
        private List<String> container = new List<string>();
        /// <summary>
        /// True while a BEGIN block is open and more chunks are expected; volatile so each thread
        /// reads the latest value.
        /// </summary>
        private volatile bool begining = false;
        public event GetContainerHandler ReceiveContainer;
        public event GetContainerHandler ReceiveLines;
        public event GetContainerHandler ToLog;

        public AxiaNodeTcpConnectClient(String uniqueID, String LogEventID, String address)
        : base(uniqueID, LogEventID, address)
        {
        }

        public bool CmdLogin() { return Send(Encoding.UTF8.GetBytes("LOGIN")); }


        public bool CmdDST() { return Send(Encoding.UTF8.GetBytes("DST")); }
        public bool CmdSRC() { return Send(Encoding.UTF8.GetBytes("SRC")); }
        public bool CmdMTR() { return Send(Encoding.UTF8.GetBytes("MTR")); }
        public bool CmdMTRICH() { return Send(Encoding.UTF8.GetBytes("MTR ICH")); }
        public bool CmdMTROCH() { return Send(Encoding.UTF8.GetBytes("MTR OCH")); }

        protected override void OnReceive(byte[] receive)
        {
            var str = Encoding.ASCII.GetString(receive);
            var items = str.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

            if (ToLog != null)
                ToLog(items);

            // Continuation of an open block. For example, chunks "BEGIN\r\nx" and then "y\r\nEND"
            // deliver BEGIN, x, y, END as one array.
            if (begining)
            {
                if (items.Last().StartsWith("END"))
                    begining = false;
                string[] contIt = null;
                // The copy is taken inside the lock, so the array handed out does not change when
                // a later BEGIN clears the list.
                lock (container)
                {
                    container.AddRange(items);
                    if (!begining)
                        contIt = container.ToArray();
                }
                if (!begining)
                {
                    // Releases the gate taken when BEGIN arrived, and then delivers the whole
                    // block.
                    _WaitEvent.Set();
                    OnReceiveContainer(contIt);
                }
                return;
            }

            if (str.StartsWith("BEGIN"))
            {
                // Takes the gate before a block starts. If it is not free within 5 s, the chunk is
                // dropped, the gate is set and the list is cleared.
                if (!_WaitEvent.WaitOne(5000))
                {
                    _WaitEvent.Set();
                    container.Clear();
                    return;
                }

                // A BEGIN chunk that already ends with END is handed on at once.
                begining = !items.Last().StartsWith("END");
                lock (container)
                {
                    container.Clear();
                    container.AddRange(items);
                }
                if (!begining)
                {
                    _WaitEvent.Set();
                    OnReceiveContainer(items);
                }
                return;
            }

            // A chunk whose first line starts with DST is delivered as a complete block without
            // BEGIN or END.
            if (items.Length > 0 && items[0].StartsWith("DST"))
            {
                OnReceiveContainer(items);
                return;
            }
            OnReceiveLines(items);
        }

        protected virtual void OnReceiveLines(string[] items)
        {
            if (ReceiveLines != null)
                ReceiveLines(items);
        }

        protected virtual void OnReceiveContainer(string[] items)
        {
            if (ReceiveContainer != null)
                ReceiveContainer(items);
        }

        protected override void OnConnectedState(bool state)
        {
            base.OnConnectedState(state);
        }

        protected override void OnError(string message)
        {
            base.OnError(message);
        }
    }
}
