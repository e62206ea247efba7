/*
 * Keeps a TCP client logged in to a node, polls it for meter readings and raises each parsed MTR
 * line through the Metr event. A rise in the base connection state triggers a login, and a drop or
 * an error clears it; SendQueryMTR logs in again on demand. wait_receive_inc counts queries
 * awaiting a reply: SendQueryMTR raises it and each received container or line batch lowers it. A
 * new query is held back while a reply has been pending for less than WAIT_REC_MSEC.
 */
using GalroTor.Connection.AxiaNode;
using Solrovan.Sys;
using System;
using System.Threading;
using System.Text;

namespace Solrovan.Plugins
{
    public class NodeMTRConnect : AxiaNodeTcpConnectClient
    {
        public event MetrDataHandler Metr;
        public delegate void MetrDataHandler(string mtr, int num, int peakL, int peakR, int rmsL, int rmsR);

        private volatile bool _IsLogined;
        private volatile bool _IsConnection;

        DateTime sendDT = DateTime.Now;
        private int wait_receive_inc;
        private const int WAIT_REC_MSEC = 5000;

        public NodeMTRConnect(string unique_id, string LogEventID, string address)
            : base(unique_id, LogEventID, address)
        {
            base.ConnectionState += new Action<bool>(NodeMTRConnect_ConnectionState);
            base.ToLog += new GalroTor.Connection.GetContainerHandler(NodeMTRConnect_ToLog);
        }

        void NodeMTRConnect_ToLog(string[] resultItems)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in resultItems)
            {
                sb.Append(item + "\n");
            }
            DebugLog.DoDbgLog(_LogEventID, UniqueID, sb.ToString());
        }

        /// <summary>
        /// Logs in only on a change from false to true. A disconnect also drops the login, so the
        /// next poll logs in again.
        /// </summary>
        void NodeMTRConnect_ConnectionState(bool connection)
        {
            if (_IsConnection != connection && connection)
                SendLogin();

            _IsConnection = connection;
            if (!_IsConnection)
                _IsLogined = false;
        }

        internal bool SendLogin()
        {
            _IsLogined = base.CmdLogin();
            if (!IsLogined)
                DebugLog.DoDbgLog("MAIN", UniqueID, "Command LOGIN is not send.", EVT_LOG_TYPE.PLG_ERR);

            return IsLogined;
        }

        internal bool IsLogined
        {
            get { return _IsLogined; }
        }

        internal void SendQueryMTR()
        {
            if (!_IsConnection)
                return;

            if (!IsLogined && !SendLogin())
                return;

            // A pending reply blocks new queries until 5000 ms after sendDT. Past that point the
            // counter is reset and a timeout is logged, so a lost reply holds polling off for
            // about five seconds.
            if (wait_receive_inc > 0)
            {
                var t = DateTime.Now - sendDT;
                if (t.TotalMilliseconds < WAIT_REC_MSEC)
                    return;

                Interlocked.Exchange(ref wait_receive_inc, 0);
                DebugLog.DoDbgLog("MAIN", UniqueID, "Timeout " + (WAIT_REC_MSEC / 1000) + " sec.", EVT_LOG_TYPE.PLG_ERR);
            }
            sendDT = DateTime.Now;

            int inc = 0;
            try
            {
                inc = Interlocked.Increment(ref wait_receive_inc);
                // A send that returns false or throws is taken back out of the counter, so it does
                // not hold off the next poll.
                if (!base.CmdMTR() && inc > 0)
                    Interlocked.Decrement(ref wait_receive_inc);
            }
            catch (Exception ex)
            {
                if (inc > 0)
                    Interlocked.Decrement(ref wait_receive_inc);
                DebugLog.DoDbgLog("MAIN", UniqueID, ex.ToString(), EVT_LOG_TYPE.PLG_ERR);
            }
        }

        protected override void OnError(string message)
        {
            _IsLogined = false;
            base.OnError(message);
        }

        /// <summary>
        /// Parses a line such as "MTR x 3 a:-120:-130 b:-200:-210" into mtr "x", num 3, peaks -120
        /// and -130, and RMS -200 and -210; the text before each colon is ignored. Parsing is
        /// skipped when no one subscribes to Metr. Lines with a wrong token count return silently,
        /// while short lines or non-numeric fields throw and are logged.
        /// </summary>
        void OnItem(string item)
        {
            if (item.StartsWith("MTR"))
            {
                try
                {
                    if (Metr == null)
                        return;

                    var single = item.Split(new char[] { ' ' }, 4);

                    string mtr = single[1];
                    int n = int.Parse(single[2]);
                    // TrimEnd with an empty array strips trailing white space, so a line ending in
                    // a newline still splits into exactly two tokens.
                    var clr = single[3].TrimEnd(new char[0]).Split(' ');

                    if (clr.Length != 2)
                        return;

                    var peak = clr[0].Split(':');
                    if (peak.Length != 3)
                        return;

                    var rms = clr[1].Split(':');
                    if (rms.Length != 3)
                        return;

                    int peakL = int.Parse(peak[1]);
                    int peakR = int.Parse(peak[2]);
                    int rmsL = int.Parse(rms[1]);
                    int rmsR = int.Parse(rms[2]);

                    Metr.Invoke(mtr, n, peakL, peakR, rmsL, rmsR);
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("MAIN", UniqueID, ex.ToString(), EVT_LOG_TYPE.PLG_ERR);
                }
            }
        }

        protected override void OnReceiveContainer(string[] items)
        {
            // Each reply batch settles one outstanding query; a batch that arrives with nothing
            // outstanding is only logged.
            if (wait_receive_inc > 0)
                Interlocked.Decrement(ref wait_receive_inc);
            else
                DebugLog.DoDbgLog("MAIN", UniqueID, "OnReceiveContainer, wait_receive_inc == 0 !!!");

            foreach (string item in items)
            {
                // BEGIN and END lines frame the container and carry no readings.
                if (item.StartsWith("BEGIN") || item.StartsWith("END"))
                    continue;

                OnItem(item);
            }
        }

        protected override void OnReceiveLines(string[] items)
        {
            if (wait_receive_inc > 0)
                Interlocked.Decrement(ref wait_receive_inc);
            else
                DebugLog.DoDbgLog("MAIN", UniqueID, "OnReceiveLines, wait_receive_inc == 0 !!!");

            foreach (string item in items)
            {
                OnItem(item);
            }
        }
    }
}
