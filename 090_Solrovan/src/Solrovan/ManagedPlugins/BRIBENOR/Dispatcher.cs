/*
 * Connects commutator state and meter-level events from remote hosts to infopanel displays on
 * other hosts. Config lines passed to ProcessConfig fill the commutator, infopanel and
 * display-property tables. ConfigFinished then builds the channel-to-panel map, sends display
 * properties, subscribes to each commutator host and asks every commutator for its state, so
 * SetSite must run first because it creates the subscription. OnEvent routes notifications to
 * OnCommutatorNotify, which rebuilds the channel and meter maps and sends slot text and colours,
 * and routes MTR events to OnLevelIndicator, which feeds meter data and sends bar and peak drawing
 * calls per panel host.
 */
namespace Solrovan.ManagedPlugins.BRIBENOR
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Solrovan.Plugins;
    using Solrovan.Events;
    using Solrovan.Sys;
    using D3API.Common;
    using Solrovan.ManagedPlugins.Components;
    using System.Linq;
    using Solrovan.Helpers;
    using NetHelpers.Localized;

    /// <summary>
    /// Updated plugin BRIBENOR display dispatcher
    /// </summary>
    [LocalizedDisplayName("txt_BRIBENOR_dispatcher", typeof(Properties.Resources))]
    [LocalizedDescription("txt_BRIBENOR_dispatcher_descr", typeof(Properties.Resources))]
    [LocalizedCategory("txt_Axia_commutation", typeof(Properties.Resources))]
    public class Dispatcher : IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint
    {
        #region VARIABLES
        /// <summary>
        /// Set by SetSite and read right away; its UniqueId is the Sender of outgoing events and is
        /// returned by EventEndPointName.
        /// </summary>
        private IPluginSite PluginSite = null;                                      // our site
        /// <summary>
        /// Created in SetSite and extended in ConfigFinished with host-scoped subscriptions, so
        /// ConfigFinished depends on SetSite having run.
        /// </summary>
        private IEventServerConnection EventSubscription = null;                    // our subscription to events 

        /// <summary>
        /// Stored with a trailing dot, e.g. group id "G1" is kept as "G1."; OnLevelIndicator strips
        /// this prefix from meter names, and an empty value turns off that filtering.
        /// </summary>
        private string CurrentIndGroup = "";                                        // current default indicator group in server
        /// <summary>
        /// Sent to every panel as the IndicatorMode text when it changes; while empty,
        /// SendIndicatorMode sends nothing.
        /// </summary>
        private string CurrentIndGroupName = "";                                    // current default indicator name

        /// <summary>
        /// Keyed by the module id from config; incoming events are matched by building a
        /// SolrovanModuleId from evt.Sender, so that id type must compare by value.
        /// </summary>
        private Dictionary<SolrovanModuleId, Commutator> Commutators = new Dictionary<SolrovanModuleId, Commutator>();          // commutators

        /// <summary>
        /// Keyed by the channel ids listed in infopanel config lines and filled once in
        /// ConfigFinished; notify entries whose id is not a key here are ignored.
        /// </summary>
        private Dictionary<string, ChannelInfo> Channels = new Dictionary<string, ChannelInfo>();          // commutator channels
        /// <summary>
        /// Kept in config-line order; SendFlashProp and SendIndicatorMode walk it in that order.
        /// </summary>
        private List<Infopanel> InfoPanels = new List<Infopanel>();                 // infopanels

        /// <summary>
        /// Keyed by meter id without the group prefix; rebuilt on every full-state notify, and
        /// meters left with no channels are removed.
        /// </summary>
        private Dictionary<string, MeterInfo> Meters = new Dictionary<string, MeterInfo>();                         // meters info

        /// <summary>
        /// Converted to 100 ns ticks when a meter is created, e.g. 3.0 s becomes 30,000,000.
        /// </summary>
        private float PeakHoldTimeSec = 3.0f;                                       // peak hold time in seconds
        private float PeakFallTimeDbSec = 13.3f;                                    // peak fall time in dB/sec        
        private float FallMult = 0.2f;                                              // peak fall multiplier
        /// <summary>
        /// Recomputed in ConfigFinished from WholeScale plus LevelAdjustment, e.g. WholeScale 50
        /// and LevelAdjustment -6 give 44.
        /// </summary>
        private float LowestDbfs = 60.0f;

        private int IndicatorRate = 10;

        /// <summary>
        /// Its keys are the only property names ProcessConfig accepts in its default branch;
        /// entries still null are left out of FLASH_PROPERTY events.
        /// </summary>
        private Dictionary<string, object> FlashProp = new Dictionary<string, object>();        // indicator properties
        #endregion

        #region INIT SHUTDOWN
        /// <summary>
        /// Constructor
        /// </summary>
        public Dispatcher()
        {
            // Each key may be added only once, because Dictionary.Add throws on a duplicate; every
            // key added here becomes a config keyword.
            FlashProp.Add("BarWidth", null);                       // bar width and distance between bars
            FlashProp.Add("BarSpace", null);
            FlashProp.Add("PeakHeight", null);                     // peak height
            FlashProp.Add("TopColor", null);                       // bar gradient color 
            FlashProp.Add("MidColor", null);
            FlashProp.Add("BotColor", null);
            FlashProp.Add("TopColorSize", null);                   // size of gradient
            FlashProp.Add("MidColorSize", null);
            FlashProp.Add("ColorTransition", null);                // smooth gradient or not
            FlashProp.Add("LinearScalePart", null);                // linear or log scale
            FlashProp.Add("WholeScale", null);                     // minimal dB level to show
            FlashProp.Add("Labels", null);                         // labels
            FlashProp.Add("LabelsZeroOffset", null);               // position of zero level
            FlashProp.Add("LabelsFontSz", null);                   // font height in pixels for labels
            FlashProp.Add("LabelsColor", null);                    // font and line color
            FlashProp.Add("LogScaleMode", null);                   // How to draw the bars
            FlashProp.Add("BottomMult", null);                     // multiplier of lowest point of bars, normally it should be 0
            FlashProp.Add("OverloadLevel", null);                  // level in dB when overload led turns on
            FlashProp.Add("LevelAdjustment", null);

            // Logs every accepted property name at debug level.
            foreach (var key in this.FlashProp)
            {
                Sys.DebugLog.DoDbgLog(Sys.DbgCat.MAIN, Sys.DbgType.PLUGINS, "Available indicator property:" + key.Key, Sys.EVT_LOG_TYPE.LOG_DEBUG);
            }


        }

        /// <summary>
        /// Called when plugin is activated by tool
        /// </summary>
        public void SetSite(Solrovan.Plugins.IPluginSite site)
        {
            // Must be non-null, since UniqueId is read on the next line.
            PluginSite = site;
            DebugLog.DoDbgLog(DbgCat.MAIN, DbgType.PLUGINS, PluginSite.UniqueId, EVT_LOG_TYPE.LOG_INFO);

            // connect to bribenor plugin thread
            EventSubscription = EventManager.Connect(this, "BribenorThread");

            // subscribe for connection event
            EventSubscription.Subscribe("HOST_CONNECTED", null, null);

            // subscribe for TPINFO_READY 
            EventSubscription.Subscribe("TPINFO_READY", null, null);

            // Stops logging of the two event types that carry each meter update, the incoming MTR
            // events and the outgoing FLASH_METHOD draw calls.
            EventManager.DisableLog("FLASH_METHOD", null, null);
            EventManager.DisableLog("MTR", null, null);

        }

        // load plugin from config text
        public bool ProcessConfig(string[] strings)
        {
            // The first element is the keyword; returning false rejects the line, and an unknown
            // keyword falls through to the FlashProp check.
            switch (strings[0])
            {
                case "commutator":
                    {
                        if (2 != strings.Length)
                        {
                            return false;
                        }
                        // The single argument is parsed into a module id whose Host and
                        // EventAddress are used later; Add throws if the same id is configured
                        // twice.
                        Commutator s = new Commutator(new SolrovanModuleId(strings[1]));
                        this.Commutators.Add(s.Id, s);
                    }
                    break;

                case "infopanel":
                    {
                        if (3 != strings.Length)
                        {
                            return false;
                        }
                        // Takes a comma-separated channel list, e.g. "ch1,ch2,ch1". Trim only
                        // removes outer whitespace, so spaces next to commas stay part of the ids.
                        string l_channelIds = strings[2];
                        l_channelIds = l_channelIds.Trim();

                        var panel = new Infopanel(strings[1], l_channelIds);
                        this.InfoPanels.Add(panel);
                    }
                    break;

                case "PeakHoldTimeSec":
                    if (2 != strings.Length)
                        return false;
                    // Parsed with the invariant culture, so "2.5" reads the same under any locale;
                    // text that is not a number throws FormatException.
                    this.PeakHoldTimeSec = Single.Parse(strings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "PeakFallTimeDbSec":
                    if (2 != strings.Length)
                        return false;
                    this.PeakFallTimeDbSec = Single.Parse(strings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "FallMult":
                    if (2 != strings.Length)
                        return false;
                    this.FallMult = Single.Parse(strings[1], System.Globalization.CultureInfo.InvariantCulture);
                    break;

                case "IndicatorRate":
                    if (2 != strings.Length)
                        return false;
                    this.IndicatorRate = Convert.ToInt32(strings[1]);
                    break;

                case "NormalBk":
                    // These six keywords set static fields of IndicatorChInfo, so the colours
                    // apply to every IndicatorChInfo in the process.
                    IndicatorChInfo.NormalBk = strings[1];
                    break;

                case "ReserveBk":
                    IndicatorChInfo.ReserveBk = strings[1];
                    break;

                case "AbnormalBk":
                    IndicatorChInfo.AbnormalBk = strings[1];
                    break;

                case "NormalText":
                    IndicatorChInfo.NormalText = strings[1];
                    break;

                case "ReserveText":
                    IndicatorChInfo.ReserveText = strings[1];
                    break;

                case "AbnormalText":
                    IndicatorChInfo.AbnormalText = strings[1];
                    break;

                default:
                    // Only names preset in the constructor are accepted; the raw string is stored
                    // and sent later as is.
                    if (FlashProp.ContainsKey(strings[0]))
                    {
                        this.FlashProp[strings[0]] = strings[1];
                        return true;
                    }
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Config finished, initialize plugin
        /// </summary>
        public void ConfigFinished()
        {
            // With no infopanels nothing else is set up: no subscriptions and no state request.
            if (0 == InfoPanels.Count)
            {
                DebugLog.DoDbgLog(DbgCat.MAIN, "Infopanel", "No infopanels configured", EVT_LOG_TYPE.LOG_ERROR);
                return;
            }

            // construct channel info lists
            foreach (var panel in InfoPanels)
            {
                // Builds the reverse map from channel to panel slots, e.g. panel A with
                // "ch1,ch2,ch1" gives Channels["ch1"].Panels = [{A, [0,2]}] and
                // Channels["ch2"].Panels = [{A, [1]}].
                foreach (var pair in panel.ChannelIdToIndicIndex)
                {
                    ChannelInfo info;
                    if (!Channels.TryGetValue(pair.Key, out info))
                    {
                        Channels.Add(pair.Key, info = new ChannelInfo { ChId = pair.Key });
                    }

                    info.Panels.Add(new InfopanelUsage { Panel = panel, Indexes = pair.Value });
                }
            }

            // Resetting first means a second call does not add the level adjustment twice.
            LowestDbfs = 60.0f;
            if (FlashProp["WholeScale"] != null)
                LowestDbfs = Single.Parse(FlashProp["WholeScale"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
            if (FlashProp["LevelAdjustment"] != null)
            {
                float value = Single.Parse(FlashProp["LevelAdjustment"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                LowestDbfs += value;
            }

            // send it
            SendFlashProp();

            // request infopanel state
            if (0 == Commutators.Count)
            {
                // Display properties have already been sent at this point; only the subscriptions
                // and the state request are skipped.
                DebugLog.DoDbgLog("ERR_MSG", "Error", "BRIBENOR Dispatcher not configured.", EVT_LOG_TYPE.LOG_ERROR);
                return;
            }

            // The set gives one subscription per distinct host, even when several commutators
            // share a host.
            var hosts = new HashSet<string>();
            foreach (var pair in Commutators)
            {
                hosts.Add(pair.Key.Host);
            }

            foreach (var host in hosts)
            {
                // Host-scoped subscriptions, so notify and meter events come only from hosts that
                // run a configured commutator.
                EventSubscription.Subscribe("AXIA_COMM_NOTIFY", null, null, host);
                EventSubscription.Subscribe("MTR", null, null, host);
            }
            
            // Asks every commutator for a full state, so the panels fill in without waiting for a
            // change.
            RequestState();
        }

        /// <summary>
        /// Called when plugin is shutdown.
        /// </summary>
        public void Shutdown()
        {
            // Disconnects only a live connection, then drops the reference either way.
            if (null != EventSubscription && EventSubscription.Connected) EventSubscription.Disconnect();
            EventSubscription = null;

            DebugLog.DoDbgLog(DbgCat.MAIN, DbgType.PLUGINS, "Shutdown:" + PluginSite.UniqueId, EVT_LOG_TYPE.LOG_INFO);
            PluginSite = null;
        }

        /// <summary>
        /// Unique name used for EventContext
        /// </summary>
        [Browsable(false)]
        public string EventEndPointName
        {
            get { 
                return PluginSite.UniqueId;
            }
        }

        /// <summary>
        /// Called when event is received
        /// </summary>
        /// <param name="evt">Event</param>
        /// <returns>Always true</returns>
        public bool OnAcceptEvent(IEvent evt)
        {
            // Every event is accepted; filtering by type happens in OnEvent.
            return true;
        }

        /// <summary>
        /// Called when event is received
        /// </summary>
        /// <param name="evt">Event</param>
        /// <returns>Always null</returns>
        public IEvent OnEvent(IEvent evt)
        {
            // Types not listed are ignored, and the null return means no reply event is sent.
            switch (evt.Type)
            {
                case "HOST_CONNECTED":
                    OnOtherHostConneced(evt);
                    break;

                case "TPINFO_READY":
                    OnFlashConnected(evt);
                    break;

                case "AXIA_COMM_NOTIFY":
                    OnCommutatorNotify(evt);
                    break;

                case "MTR":
                    OnLevelIndicator(evt);
                    break;
            }
            return null;
        }
        #endregion
        #region INFO PROCESS
        // when state notification received
        /// <summary>
        /// Commutator active state change
        /// </summary>
        /// <param name="evt"></param>
        private void OnCommutatorNotify(IEvent evt)
        {
            var started = DateTime.Now;
            var st = started.TimeOfDay;
            var t0 = st.TotalMilliseconds;

            // get commutator
            var mod = new SolrovanModuleId(evt.Sender);
            Commutator com = null;
            // Notifications from a sender that is not a configured commutator are ignored.
            if (!Commutators.TryGetValue(mod, out com))
            {
                return;
            }

            // get difference
            bool isFullState = Convert.ToInt32(evt.GetValue("DIFFERENCE") ?? 0) == 0;
            // get active state
            bool active = Convert.ToInt32(evt.GetValue("active") ?? 0) != 0;
            // The flag is stored before the early return, so an inactive commutator stops driving
            // meters in OnLevelIndicator, while its slot text stays as last sent.
            com.Active = active;

            // remember inactive commutator
            if (!active)
                return;

            // Will hold only the entries whose channel id is configured on some panel.
            var commutatorChannels = new List<IndicatorChInfo>();        // commutator channels

            // get active indicator group
            object grp = evt.GetValue("act_ind_group_id");
            // A null or empty group id gives "", otherwise the id plus a dot, e.g. "G1" gives
            // "G1.".
            string baseName = grp == null || string.IsNullOrEmpty(grp.ToString()) ? "" : grp.ToString() + ".";
            grp = evt.GetValue("act_ind_group_name");
            var defaultName = grp == null ? "" : grp.ToString();
            // The mode name is resent only when the group id or the group name changes.
            if (CurrentIndGroup != baseName ||
                CurrentIndGroupName != defaultName)
            {
                CurrentIndGroup = baseName;
                CurrentIndGroupName = defaultName;
                SendIndicatorMode();
            }

            // parse values
            foreach (IValueContainer val in evt)
            {
                // Each child container of the event is one output entry, parsed by OutInfoStruct.
                var info = new IndicatorChInfo(val);
                var state = info.State;
                ChannelInfo ch = null;
                Channels.TryGetValue(state.Id, out ch);
                // Entries for channels no panel shows are dropped here, which keeps the
                // Channels[o.Id] lookups below from throwing.
                if (!String.IsNullOrEmpty(state.Id) && ch != null)
                {
                    commutatorChannels.Add(info);     // add source to channel info node
                }
            }

            // do full update for now
            if (isFullState)
            {
                // remove all meters
                foreach (var mtr in Meters.Values)
                {
                    // Channel lists of every meter are cleared, not just this commutator's,
                    // because the rebuild below walks all commutators.
                    mtr.Channels.Clear();
                }

                // clear old output values
                com.Indicators.Clear();
                // Only this commutator's sets are refilled from the new full state; other
                // commutators keep the sets from their last full state.
                com.Channels.Clear();

                // create new meter - indicators
                foreach (IndicatorChInfo val in commutatorChannels)
                {
                    OutInfoStruct o = val.State;
                    // Records which meter feeds the channel; an entry with no mtr_id stores "".
                    Channels[o.Id].MtrId = o.Mtr;

                    if (!String.IsNullOrEmpty(o.Mtr))
                    {
                        if (!com.Indicators.Contains(o.Mtr))
                            com.Indicators.Add(o.Mtr);
                    }
                    if (!String.IsNullOrEmpty(o.Id))
                    {
                        if (!com.Channels.Contains(o.Id))
                            com.Channels.Add(o.Id);
                    }
                }

                // prepare new meters
                var meters = new HashSet<string>();
                var meterchanges = new HashSet<string>();
                // Walks all commutators so that meters used by another commutator's channels
                // survive this rebuild.
                foreach (Commutator m in Commutators.Values)
                {
                    // create all required meters
                    foreach (var chid in m.Channels)
                    {
                        var ch = Channels[chid];
                        MeterInfo meterinfo;
                        Meters.TryGetValue(ch.MtrId, out meterinfo);
                        if (meterinfo == null)
                        {
                            meterinfo = new MeterInfo(ch.MtrId);
                            // Seconds are scaled by 10,000,000 into 100 ns ticks; the fall rate
                            // and LowestDbfs are passed straight through.
                            meterinfo.MtrData.SetParams(
                            (long)(PeakHoldTimeSec * 10000000.0f),
                            PeakFallTimeDbSec,
                            PeakFallTimeDbSec, LowestDbfs);
                            Meters.Add(meterinfo.MtrId, meterinfo);
                        }

                        // fill meter channels
                        meterinfo.Channels[ch.ChId] = ch;
                    }
                }

                // remove meters with no channels
                var nometers = new List<string>();
                foreach (var mtr in Meters.Values)
                {
                    // Ids are gathered first because a Dictionary cannot be changed while it is
                    // enumerated.
                    if (mtr.Channels.Count == 0)
                    {
                        nometers.Add(mtr.MtrId);
                    }
                }

                // remove no meters
                foreach (var nometer in nometers)
                {
                    Meters.Remove(nometer);
                }
            }


            // send flash indication type events
            var events = new Dictionary<string, EvtHelper>();
            // Difference updates skip the rebuild above but still reach this step, so text and
            // colours are sent for every configured channel in the event.
            foreach (IndicatorChInfo val in commutatorChannels)
            {
                OutInfoStruct o = val.State;
                foreach (var evinfo in Channels[o.Id].Panels)
                {
                    // get an event
                    EvtHelper helper = null;
                    events.TryGetValue(evinfo.Panel.Host, out helper);
                    if (null == helper)
                    {
                        var ev = EventManager.CreateDigiEvent();
                        // The helper keeps the PROPERTY node and the METHOD/Main node so that
                        // property sets and method calls for one host share one event.
                        helper = new EvtHelper(ev, ev.CreateNode("PROPERTY"), ev.CreateNode("METHOD").CreateNode("Main"));
                        events.Add(evinfo.Panel.Host, helper);
                        helper.Event.Receiver = SolrovanModuleId.GetEventAddress(evinfo.Panel.Host, "Main");
                        helper.Event.Sender = PluginSite.UniqueId;
                        helper.Event.Type = "FLASH_ACT";
                    }

                    foreach (var i in evinfo.Indexes)
                    {
                        // The slot id is "s" plus two digits, e.g. index 3 gives "s03" and index
                        // 12 gives "s12".
                        string id = string.Format("s{0:00}", i);

                        var prop = helper.Prop.CreateNode(id + "Name");
                        // An empty name is sent as a single space.
                        prop.SetValue("text", String.IsNullOrEmpty(o.Name) ? " " : o.Name);
                        prop.SetValue("opaqueBackground", val.GetChannelBkColor());
                        prop.SetValue("textColor", val.GetChannelTextColor());

                        // Abnormal slots get SetFlashOn with AbnormalBk and NormalBk as arguments;
                        // other slots get SetFlashOff with 1 and the slot's current background
                        // colour.
                        var m = helper.Method.CreateNode(val.State.IsAbnormal ? "SetFlashOn" : "SetFlashOff");
                        m.SetValue("a1", id + "Name");
                        if (val.State.IsAbnormal)
                        {
                            m.SetValue("a2", IndicatorChInfo.AbnormalBk);
                            m.SetValue("a3", IndicatorChInfo.NormalBk);
                        }
                        else
                        {
                            m.SetValue("a2", 1);
                            m.SetValue("a3", val.GetChannelBkColor());
                        }

                        // The Sig label shows the source user name, which OutInfoStruct fills from
                        // SrcName, "OFF" or "RTPN:n" when it is missing.
                        prop = helper.Prop.CreateNode(id + "Sig");
                        prop.SetValue("text", String.IsNullOrEmpty(o.SrcUserName) ? " " : o.SrcUserName);
                        prop.SetValue("opaqueBackground", val.GetChannelBkColor());
                        prop.SetValue("textColor", val.GetChannelTextColor());

                        m = helper.Method.CreateNode(val.State.IsAbnormal ? "SetFlashOn" : "SetFlashOff");
                        m.SetValue("a1", id + "Sig");
                        if (val.State.IsAbnormal)
                        {
                            m.SetValue("a2", IndicatorChInfo.AbnormalBk);
                            m.SetValue("a3", IndicatorChInfo.NormalBk);
                        }
                        else
                        {
                            m.SetValue("a2", 1);
                            m.SetValue("a3", val.GetChannelBkColor());
                        }
                    }
                }
            }
            // One FLASH_ACT event per panel host is fired after all slots are filled.
            foreach (var pair in events)
            {
                EventManager.FireEvent(pair.Value.Event);
            }
        }

        /// <summary>
        /// Level indicator 
        /// </summary>
        /// <param name="evt">Event object</param>
        private void OnLevelIndicator(IEvent evt)
        {
            // get commutator
            var mod = new SolrovanModuleId(evt.Sender);
            Commutator com = null;
            Commutators.TryGetValue(mod, out com);

            // Meter events from unknown or inactive commutators are dropped, so only the active
            // commutator drives the bars.
            if (null == com || !com.Active)
            {
                // indicators only for active host
                return;
            }

            var events = new Dictionary<string, IEvent>();
            foreach (IValueContainer i in evt)
            {
                string meterName = i.ContainerName;
                // With a group set, only containers that start with the prefix count, and the
                // prefix is removed, e.g. "G1.M5" becomes "M5" to match Meters keys.
                if (!string.IsNullOrEmpty(this.CurrentIndGroup))
                {
                    if (!meterName.StartsWith(CurrentIndGroup))
                    {
                        continue;
                    }
                    meterName = meterName.Substring(this.CurrentIndGroup.Length);
                }

                MeterInfo mtr;
                Meters.TryGetValue(meterName, out mtr);

                if (null != mtr)
                {
                    // convert level values
                    float l = Convert.ToSingle(i.GetValue("l"));
                    // A missing value reaches Convert.ToSingle as null and becomes 0.
                    float r = Convert.ToSingle(i.GetValue("r"));
                    // The new samples go into the meter's MeterData, which the loop below reads
                    // back as Bar and Peak for each side.
                    mtr.MtrData.NewPeaks(l, r);

                    foreach (var ch in mtr.Channels)
                    {
                        foreach (var pind in ch.Value.Panels)
                        {
                            // get an event
                            IEvent ev;
                            events.TryGetValue(pind.Panel.Host, out ev);
                            if (null == ev)
                            {
                                ev = EventManager.CreateDigiEvent();
                                events.Add(pind.Panel.Host, ev);
                                ev.Receiver = SolrovanModuleId.GetEventAddress(pind.Panel.Host, "Main");
                                ev.Sender = PluginSite.UniqueId;
                                ev.Type = "FLASH_METHOD";
                            }

                            foreach (var i_index in pind.Indexes)
                            {
                                string id = String.Format("s{0:00}", i_index);
                                // Each slot showing this meter gets a DrawIndPeaks call with the
                                // left and right bars as a1/a2 and the left and right peaks as
                                // a3/a4.
                                var m = ev.CreateNode(id).CreateNode("DrawIndPeaks");
                                m.SetValue("a1", mtr.MtrData.LeftChannel.Bar);
                                m.SetValue("a2", mtr.MtrData.RightChannel.Bar);
                                m.SetValue("a3", mtr.MtrData.LeftChannel.Peak);
                                m.SetValue("a4", mtr.MtrData.RightChannel.Peak);
                            }
                        }
                    }
                }
            }

            // send events
            foreach (var pair in events)
            {
                // One FLASH_METHOD event per panel host, carrying every meter updated by this MTR
                // event.
                EventManager.FireEvent(pair.Value);
            }
        }

        /// <summary>
        /// Request state
        /// </summary>
        private void RequestState()
        {
            // request state
            foreach (var pair in Commutators)
            {
                // One GET_AXIA_COMM_NOTIFY per configured commutator, sent to its own event
                // address.
                var requestEvent = EventManager.CreateDigiEvent();
                requestEvent.Type = "GET_AXIA_COMM_NOTIFY";
                requestEvent.Receiver = pair.Key.EventAddress;
                requestEvent.Sender = PluginSite.UniqueId;
                EventManager.FireEvent(requestEvent);
            }
        }

        /// <summary>
        /// Send flash indicator properties
        /// </summary>
        private void SendFlashProp()
        {
            // Two events go to each panel host: FLASH_PROPERTY with the configured properties, and
            // FLASH_METHOD with Init for each slot.
            foreach (var panel in InfoPanels)
            {
                // create event for Main
                var ev = EventManager.CreateDigiEvent();
                ev.Receiver = SolrovanModuleId.GetEventAddress(panel.Host, "Main");
                ev.Type = "FLASH_PROPERTY";

                var method = EventManager.CreateDigiEvent();
                method.Receiver = SolrovanModuleId.GetEventAddress(panel.Host, "Main");
                method.Type = "FLASH_METHOD";

                // created & fill indicators values
                for (int i = 0; i < panel.ChannelIds.Length; i++)
                {
                    // The loop counts slots by ChannelIds.Length, so a channel repeated in the
                    // list still gets a slot of its own.
                    var node = ev.CreateNode(string.Format("s{0:00}", i));
                    foreach (var p in FlashProp)
                    {
                        if (p.Value != null)
                            node.SetValue(p.Key, p.Value.ToString());
                    }

                    node = method.CreateNode(string.Format("s{0:00}", i));
                    // Init is called with the single argument "a" on each slot.
                    node.SetValue("Init", "a");
                }

                // fire it
                EventManager.FireEvent(ev);
                // The method event is fired after the property event for the same panel.
                EventManager.FireEvent(method);
            }

            // The mode name is sent too, if one is already known, so a panel that just received
            // its properties also gets the mode text.
            SendIndicatorMode();
        }

        /// <summary>
        /// Called when flash server connected
        /// </summary>
        /// <param name="evt">Event object</param>
        private void OnFlashConnected(IEvent evt)
        {
            // A panel host becoming ready gets its properties again, and a new state request
            // refreshes its slots.
            DebugLog.DoDbgLog(DbgCat.MAIN, DbgType.PLUGINS, "OnFlashConnected:" + evt.Sender, EVT_LOG_TYPE.LOG_INFO);
            SendFlashProp();
            RequestState();
        }

        /// <summary>
        /// Connection state of another server changed
        /// </summary>
        /// <param name="evt">Event object</param>
        private void OnOtherHostConneced(IEvent evt)
        {
            // A missing HOST_NAME becomes ""; the match against commutator hosts must be exact.
            var host = Convert.ToString(evt.GetValue("HOST_NAME") ?? "");
            DebugLog.DoDbgLog(DbgCat.MAIN, DbgType.PLUGINS, "Host connected:" + host, EVT_LOG_TYPE.LOG_INFO);
            foreach (var cmm in this.Commutators.Keys)
            {
                if (host == cmm.Host)
                {
                    // request state requested
                    RequestState();
                    // One RequestState call queries every commutator, so the loop stops at the
                    // first match.
                    break;
                }
            }
        }

        /// <summary>
        /// Send current indicator mode name
        /// </summary>
        private void SendIndicatorMode()
        {
            // Nothing is sent until a notification has supplied a group name.
            if (String.IsNullOrEmpty(this.CurrentIndGroupName)) return;

            foreach (var panel in InfoPanels)
            {
                // create event for Main
                var ev = EventManager.CreateDigiEvent();
                ev.Receiver = SolrovanModuleId.GetEventAddress(panel.Host, "Main");
                ev.Type = "FLASH_PROPERTY";

                // set indicator names
                var node = ev.CreateNode("IndicatorMode");
                node.SetValue("text", CurrentIndGroupName);

                // send event
                EventManager.FireEvent(ev);
            }
        }
        #endregion

        #region LocalTypes
        /// <summary>
        /// Simple information about meters
        /// </summary>
        class MeterInfo
        {
            public string MtrId;                                                    // meter name
            /// <summary>
            /// Parameters are set by OnCommutatorNotify when the meter is created; NewPeaks feeds
            /// it and Bar/Peak are read back.
            /// </summary>
            public D3API.Common.MeterData MtrData = new D3API.Common.MeterData();   // calculation engine
            /// <summary>
            /// Keyed by channel id; OnCommutatorNotify clears and refills this map on each full
            /// state.
            /// </summary>
            public Dictionary<string, ChannelInfo> Channels = new Dictionary<string, ChannelInfo>();    // list of broadcasters that are using that meter
            public MeterInfo(string mtr_id)
            {
                this.MtrId = mtr_id;
            }
        }

        /// <summary>
        /// Local commutator info
        /// </summary>
        class Commutator
        {
            public SolrovanModuleId Id;                                 // commutator object id
            public bool Active;                                         // whether its active or not
            /// <summary>
            /// Meter ids seen in this commutator's last full state.
            /// </summary>
            public HashSet<String> Indicators = new HashSet<String>();  // indicators (MTR) on the commutator
            public HashSet<String> Channels = new HashSet<String>();    // channels inside commutator
            public Commutator(SolrovanModuleId id)
            {
                Id = id;
                Active = false;
            }
        }

        /// <summary>
        /// Usage of channel data in infopanel
        /// </summary>
        class InfopanelUsage
        {
            public Infopanel Panel;
            /// <summary>
            /// Slot positions on the panel; more than one when the channel is listed more than
            /// once.
            /// </summary>
            public List<int> Indexes = new List<int>();
        }

        /// <summary>
        /// Local channel info
        /// </summary>
        class ChannelInfo
        {
            public string ChId;                                         // channel si
            /// <summary>
            /// Set on each full state from the entry's mtr_id and used as the key into Meters.
            /// </summary>
            public string MtrId;                                        // channel related MTR
            public List<InfopanelUsage> Panels = new List<InfopanelUsage>();    // list of panels
        }

        /// <summary>
        /// Local infopanel info
        /// </summary>
        class Infopanel
        {
            public string Host;                                         // host of infopanel
            public String[] ChannelIds;                                 // channels in order on infopanel
            /// <summary>
            /// A channel listed more than once maps to all of its slot positions.
            /// </summary>
            public Dictionary<string, List<int>> ChannelIdToIndicIndex = new Dictionary<string, List<int>>();  // what channel is associated with what indexes

            public Infopanel(string host, String sids)
            {
                Host = host;
                // Split keeps empty entries, so "a,,b" gives three slots, the middle one with id
                // "".
                ChannelIds = sids.Split(',');
                int index = 0;
                foreach (String ch in ChannelIds)
                {
                    // The post-increment gives slots 0, 1, 2 and so on in list order.
                    int i_ch = index++;
                    List<int> is_ch;
                    if (!ChannelIdToIndicIndex.TryGetValue(ch, out is_ch))
                    {
                        ChannelIdToIndicIndex.Add(ch, is_ch = new List<int>());
                    }
                    is_ch.Add(i_ch);
                }
            }
        }

        /// <summary>
        /// Internal class for direct channel access
        /// </summary>
        class PanelIndex
        {
            public Infopanel Panel;                         // infopanel
            public List<int> IndexInPanel;                  // index in panel plus all availavle indexes when channel is used several times
            public PanelIndex(Infopanel p, List<int> index_in_panel)
            {
                this.Panel = p;
                this.IndexInPanel = index_in_panel;
            }
        }

    /// <summary>
    /// Holds one outgoing event together with its PROPERTY node and its METHOD/Main node, so
    /// OnCommutatorNotify can fill both while reusing one event per host.
    /// </summary>
    class EvtHelper
    {
        public IEvent Event;
        public IValueContainer Prop;
        public IValueContainer Method;

        public EvtHelper(IEvent e, IValueContainer p, IValueContainer m)
        {
            Event = e;
            Prop = p;
            Method = m;
        }
    }
        #endregion
    }
}
