/*
 * Keeps a TCP connection to an AxiaNode host and connects its destination routing with the event
 * system in both directions. Configuration lines set the host and port, the channel groups and an
 * optional remote host, and ConfigFinished then subscribes to DU_IND_ON and DU_IND_OFF and starts
 * a background loop that reconnects every second. A DU_IND event whose IND_ID matches a group's
 * Out id sends a DST command choosing that group's Reserved or Main multicast address. DST lines
 * coming back are parsed, and the address is compared with the group's Reserved number to fire
 * SWITCH_IND with the group's In id. The two group dictionaries are filled during configuration
 * and then read from event and connector threads under locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solrovan.Plugins;
using Solrovan.Sys;
using System.Net.Sockets;
using System.Threading;
using System.ComponentModel;
using System.Text.RegularExpressions;
using GalroTor.Connection;
using Solrovan.Events;

namespace Solrovan.Plugins
{
    [DependsFrom(typeof(ExternalPlugin))]
    [Browsable(false)]
    public class GpiAxiaNodeSwitcher : IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint
    {
        private const string log_sub_id = "GpiAxiaNodeSwitcher";

        private IPluginSite PluginSite;
        private IEventServerConnection EventSubscription;

        private AxiaNodeConnector axia_nodeConnector;
        /// <summary>
        /// Used when the ip line gives no port part.
        /// </summary>
        private int nodePort = 93;
        private string nodeHost;
        private string remoteHostName;

        /// <summary>
        /// Volatile so the loop thread sees the false written by Disconnect and leaves its while
        /// loop.
        /// </summary>
        private volatile bool doConnection;
        private Thread thrConnect;

        /// <summary>
        /// Groups is keyed by NodeNumber and GroupsByIndID by the Out id, so both inbound paths
        /// (DST replies and DU_IND events) find the same Group object.
        /// </summary>
        private volatile Dictionary<int, Group> Groups = new Dictionary<int, Group>();
        private volatile Dictionary<string, Group> GroupsByIndID = new Dictionary<string, Group>();

        /// <summary>
        /// Group 1 captures the digits after DST and group 2 the quoted ADDR text; only its first
        /// space-separated token is used later.
        /// </summary>
        private Regex parseDstItem = new Regex(@"DST ([0-9]*).*ADDR:\""([^\""]*)\"".*");

        #region IBasePlugin Members

        /// <summary>
        /// EventSubscription is created here and ConfigFinished uses it, so SetSite must run first.
        /// </summary>
        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
            EventSubscription = EventManager.Connect(this, "PluginThread");
            EventSubscription.Subscribe("HOST_CONNECTED", null, null);
            EventSubscription.Subscribe("HOST_DISCONNECTED", null, null);
        }

        /// <summary>
        /// The subscription is dropped before the loop is stopped; Disconnect may block for up to
        /// five seconds while joining the loop thread.
        /// </summary>
        public void Shutdown()
        {
            EventSubscription.Disconnect();
            EventSubscription = null;
            PluginSite = null;

            Disconnect();
        }

        #endregion

        #region IConfigPart Members

        public void ConfigFinished()
        {
            // When remote_host was configured, its value goes to Subscribe as a fourth argument
            // for both indication events.
            if (remoteHostName != null)
            {
                EventSubscription.Subscribe("DU_IND_ON", null, null, remoteHostName);
                EventSubscription.Subscribe("DU_IND_OFF", null, null, remoteHostName);
            }
            else
            {
                EventSubscription.Subscribe("DU_IND_ON", null, null);
                EventSubscription.Subscribe("DU_IND_OFF", null, null);
            }

            // Runs last, so the connection starts only after every configuration line has been
            // processed.
            Reconnect();
        }

        /// <summary>
        /// Returns false for malformed lines; any exception, such as an empty array, a missing
        /// index or a failed int.Parse, is caught and also gives false, while unknown keys return
        /// true.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            try
            {
                switch (strings[0].ToLower())
                {
                    case "ip":
                        if (strings.Length != 2) return false;
                        var subs = strings[1].Split(':');
                        if (subs.Length >= 1)
                            nodeHost = subs[0];
                        else return false;
                        if (subs.Length == 2)
                        {
                            // On a failed parse TryParse writes 0 into nodePort before false is
                            // returned.
                            if (!int.TryParse(subs[1], out nodePort))
                                return false;
                        }
                        break;
                    case "ch_info":
                        if (strings.Length < 6) return false;

                        // Field order is node number, Out id, In id, Main number, Reserved number;
                        // fields after the sixth are ignored.
                        var group = new Group
                        {
                            NodeNumber = int.Parse(strings[1]),
                            Out = strings[2],
                            In = strings[3],
                            Main = int.Parse(strings[4]),
                            Reserved = int.Parse(strings[5]),
                        };

                        // A repeated Out id makes Add throw, which the catch turns into false.
                        lock (GroupsByIndID)
                            GroupsByIndID.Add(group.Out, group);

                        var nodeNumber = group.NodeNumber;
                        // A repeated node number is rejected so each DST number maps to one group.
                        if (Groups.ContainsKey(nodeNumber))
                            return false;
                        else
                        {
                            lock (Groups)
                                Groups.Add(nodeNumber, group);
                        }
                        break;
                    case "remote_host": 
                        if (strings.Length != 2)
                            return false;
                        else
                        {
                            remoteHostName = strings[1];
                        }
                        break;
                }
            }
            catch { return false; }

            return true;
        }

        #endregion

        #region IEventEndPoint Members

        /// <summary>
        /// Reads PluginSite, which is null after Shutdown.
        /// </summary>
        public string EventEndPointName => PluginSite.UniqueId;

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent incoming)
        {
            // A type ending in _ON selects the Reserved address and any other DU_IND_ type selects
            // Main; for example DU_IND_ON with IND_ID "A1" on a group whose Out is "A1" calls
            // Reserve(true, its node number).
            if (incoming.Type.StartsWith("DU_IND_"))
            {
                var ind_id = (string)incoming.GetValue("IND_ID");
                var value = incoming.Type.EndsWith("_ON");
                lock (GroupsByIndID)
                {
                    if (GroupsByIndID.ContainsKey(ind_id))
                    {
                        var group = GroupsByIndID[ind_id];
                        if (group.Out == ind_id)
                            Reserve(value, group.NodeNumber);
                    }
                }
            }

            // Host connection events are only logged and change no state.
            switch (incoming.Type)
            {
                case "HOST_CONNECTED":
                    DebugLog.DoDbgLog("MAIN", log_sub_id, "Client host is connected.", EVT_LOG_TYPE.INFO);
                    break;
                case "HOST_DISCONNECTED":
                    DebugLog.DoDbgLog("MAIN", log_sub_id, "Client host is disconnected.", EVT_LOG_TYPE.WARNING);
                    break;
            }

            // Returning null sends no reply event.
            return null;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Calling Disconnect first stops any earlier loop and connector, so only one loop runs;
        /// all handlers are attached before the thread starts.
        /// </summary>
        private void Reconnect()
        {
            Disconnect();

            axia_nodeConnector = new AxiaNodeConnector
            {
                Host = nodeHost,
                Port = nodePort
            };
            axia_nodeConnector.Sended += axia_nodeConnector_Sended;
            axia_nodeConnector.Error += axia_nodeConnector_Error;
            axia_nodeConnector.Disconnected += axia_nodeConnector_Disconnected;
            axia_nodeConnector.GetContainer += getContainer;
            axia_nodeConnector.GetOther += axia_nodeConnector_GetOther;
            axia_nodeConnector.ToLog += axia_nodeConnector_ToLog;

            doConnection = true;
            thrConnect = new Thread(() =>
            {
                DebugLog.DoDbgLog("MAIN", log_sub_id, "Start DoConnection loop.", EVT_LOG_TYPE.INFO);

                while (doConnection)
                {
                    // Sleeping before the check means the first attempt comes one second after
                    // start, and a dropped link is retried about once per second.
                    Thread.Sleep(1000);
                    if (!axia_nodeConnector.IsConnected)
                    {
                        if (!axia_nodeConnector.Connect())
                        {
                            DebugLog.DoDbgLog("MAIN", log_sub_id, $"Not connected to {nodeHost}:{nodePort}", EVT_LOG_TYPE.WARNING);
                            continue;
                        }

                        DebugLog.DoDbgLog("MAIN", log_sub_id, $"Connect to AxiaNode by address {nodeHost}:{nodePort}", EVT_LOG_TYPE.INFO);

                        // LOGIN is sent before the DST request on each new connection.
                        axia_nodeConnector.SendEvent(Encoding.ASCII.GetBytes("LOGIN\n"));
                        axia_nodeConnector.SendEvent(Encoding.ASCII.GetBytes("DST\n"));
                    }
                }

                DebugLog.DoDbgLog("MAIN", log_sub_id, "Stop DoConnection loop.", EVT_LOG_TYPE.INFO);
            });
            thrConnect.Start();
        }

        private void Disconnect()
        {
            // Clearing the flag first lets the loop end on its next one-second wake-up, so the
            // join usually finishes well inside five seconds.
            doConnection = false;
            if (thrConnect != null)
                if (!thrConnect.Join(5000))
                    thrConnect.Abort();
            // The connector is closed only after the loop has stopped, so the loop cannot
            // reconnect it.
            axia_nodeConnector?.Disconnect();
            axia_nodeConnector = null;
        }

        private void axia_nodeConnector_Sended(byte[] buffer)
        {
            if (buffer == null)
                return;
            var cmd = Encoding.ASCII.GetString(buffer);
            DebugLog.DoDbgLog("MAIN", log_sub_id, $"Send command: {cmd}", EVT_LOG_TYPE.INFO);
        }

        private void axia_nodeConnector_Disconnected()
        {
            DebugLog.DoDbgLog("MAIN", log_sub_id, "Сonnection with AxiaNode is closed.", EVT_LOG_TYPE.INFO);
        }

        private void axia_nodeConnector_Error(Exception ex)
        {
            // Socket errors are logged at INFO and all other exceptions at WARNING.
            if (ex is SocketException)
                DebugLog.DoDbgLog("MAIN", log_sub_id, ex.ToString(), EVT_LOG_TYPE.INFO);
            else
                DebugLog.DoDbgLog("MAIN", log_sub_id, ex.ToString(), EVT_LOG_TYPE.WARNING);
        }

        /// <summary>
        /// The first line starting with ERROR triggers a full reconnect and ends the scan.
        /// </summary>
        private void axia_nodeConnector_GetOther(string[] resultItems)
        {
            if (resultItems == null || resultItems.Length == 0)
                return;

            foreach (var result in resultItems)
            {
                if (result.StartsWith("ERROR"))
                {
                    // Reconnect runs on a pool thread, so this callback returns without waiting
                    // through Disconnect's join of up to five seconds.
                    ThreadPool.QueueUserWorkItem((state) => 
                    {
                        Reconnect();
                    });
                    return;
                }
            }
        }

        /// <summary>
        /// All received items are joined into one log entry, one per line.
        /// </summary>
        private void axia_nodeConnector_ToLog(string[] resultItems)
        {
            var sb = new StringBuilder();
            sb.AppendLine("Get item(s) from AxiaNode:\n");
            foreach (var item in resultItems)
            {
                sb.AppendLine(item);
            }
            DebugLog.DoDbgLog("MAIN", log_sub_id, sb.ToString(), EVT_LOG_TYPE.INFO);
        }

        // обработка полученных от AxiaNode сообщений
        private void getContainer(string[] resultItems)
        {
            if (resultItems == null || resultItems.Length == 0)
                return;

            foreach (var result in resultItems)
            {
                // BEGIN and END lines only frame the list and carry no destination.
                if (result.StartsWith("BEGIN") || result.StartsWith("END"))
                    continue;
                if (result.StartsWith("DST"))
                {
                    var match = parseDstItem.Match(result);
                    var nodeNumber = int.Parse(match.Groups[1].Value);
                    var rtpa = match.Groups[2].Value.Split(' ')[0];

                    DebugLog.DoDbgLog("MAIN", log_sub_id, $"Parsed string DST NUM: {nodeNumber} RTPA: {rtpa}", EVT_LOG_TYPE.INFO);

                    lock (Groups)
                    {
                        if (!Groups.ContainsKey(nodeNumber))
                        {
                            DebugLog.DoDbgLog("MAIN", log_sub_id, $"Settings to stream {nodeNumber} is not found.", EVT_LOG_TYPE.INFO);
                            // Skips only this line, so DST lines after an unconfigured
                            // destination in the same batch are still processed.
                            continue;
                        }

                        // Called while Groups is still locked.
                        Switch(Groups[nodeNumber], rtpa);
                    }
                }
            }
        }

        private void Switch(Group group, string rtpa)
        {
            var rtpn = CalcRTPN(rtpa);
            var value = (group.Reserved == rtpn) ? 1 : 0;

            var evt = EventManager.CreateDigiEvent();
            evt.Type = "SWITCH_IND";
            evt.Receiver = "DU_MAN";
            evt.SetValue("ON", value);
            evt.SetValue("STR_ID", group.In);
            evt.Sender = PluginSite.UniqueId;
            if (EventManager.FireEvent(evt))
                DebugLog.DoDbgLog("MAIN", log_sub_id, $"Send event: SWITCH_IND STR_ID = {group.In}, ON = {value}", EVT_LOG_TYPE.INFO);
            else
                DebugLog.DoDbgLog("MAIN", log_sub_id, $"Event: SWITCH_IND STR_ID = {group.In}, ON = {value} not sended.", EVT_LOG_TYPE.WARNING);
        }

        private void Reserve(bool value, int nodeNumber)
        {
            // Unknown node numbers are ignored.
            if (!Groups.ContainsKey(nodeNumber))
                return;
            var group = Groups[nodeNumber];
            var rtpa = CalcRTPA(value ? group.Reserved : group.Main);
            var cmd = $"DST {group.NodeNumber} ADDR:\"{rtpa}\"\n";
            try
            {
                axia_nodeConnector.SendEvent(Encoding.ASCII.GetBytes(cmd));
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", log_sub_id, ex.ToString(), EVT_LOG_TYPE.WARNING);
            }
        }

        private string CalcRTPA(int rtpn)
        {
            var D = rtpn % 256;
            var C = (rtpn - D) / 256;
            return $"239.192.{C}.{D}";
        }

        /// <summary>
        /// Only the third and fourth octets are used; an address without four parts gives 0, and a
        /// non-numeric octet throws.
        /// </summary>
        private int CalcRTPN(string rtpa)
        {
            var subs = rtpa.Split('.');
            if (subs.Length != 4)
                return 0;
            return CalcRTPN(int.Parse(subs[2]), int.Parse(subs[3]));
        }

        private int CalcRTPN(int C, int D)
        {
            return C * 256 + D;
        }

        /// <summary>
        /// Holds one ch_info line: the node number, the Out and In ids, and the Main and Reserved
        /// numbers.
        /// </summary>
        private class Group
        {
            public int NodeNumber;
            public string Out;
            public string In;
            public int Main;
            public int Reserved;
        }
        #endregion
    }
}
