using System;
using System.Collections.Generic;
using System.Threading;
using D3API.Generic;
using Solrovan.Events;
using Solrovan.Sys;

namespace Solrovan.Plugins
{
    /// <summary>
    /// Engine of the Indicator InfoSource window: starts each item's source (an Axia node's meters
    /// through NodeMTRConnect, asked with MTR queries FPS times a second, or the test sweep), hands
    /// every reading to the window (SetIndicatorEvent) and sends it, at most RateHz times a second
    /// per item, to the item's value server as SET_VALUE:&lt;ValueName&gt; (PeakL, PeakR, BarL, BarR).
    /// </summary>
    class DoIndicatorInfoSource
    {
        public string UniqueID;
        private string LogEventID;

        public volatile SettingItemCollection<SettingItem> Items = new SettingItemCollection<SettingItem>();

        /// <summary>
        /// MTR queries a second to each node.
        /// </summary>
        public int FPS;

        public event Action<SettingItem, float, float, float, float> SetIndicatorEvent;

        private volatile bool started;
        // A source was started, so SettingItem's shared connections exist to be stopped.
        private volatile bool sourceStarted;
        private ManualResetEvent eventStop;
        private Thread thrQuery;
        private readonly Dictionary<SettingItem, DateTime> lastSent = new Dictionary<SettingItem, DateTime>();

        public DoIndicatorInfoSource(string uniqueID, string log_event_id, int fps)
        {
            UniqueID = uniqueID;
            LogEventID = log_event_id;
            FPS = fps;
            DebugLog.Register(LogEventID, "Indicator InfoSource plugin", false);
            Items.Update += UpdateItem;
        }

        /// <summary>
        /// An item joins the engine when it is added or replaces another; its source starts at
        /// once when the engine runs, else in Start.
        /// </summary>
        private void UpdateItem(ISettingItem setting_item)
        {
            var item = (SettingItem)setting_item;
            item.UpdateMtr -= SendIndicatorValues;
            item.UpdateMtr += SendIndicatorValues;
            if (started)
                StartItem(item);
        }

        private void StartItem(SettingItem item)
        {
            sourceStarted = true;
            switch (item.SourceType)
            {
                case SettingItem.ESourceType.Node:
                    if (!string.IsNullOrEmpty(item.SourceAddress))
                        item.StartAxiaNodeConnection(LogEventID);
                    break;
                case SettingItem.ESourceType.TestSinus:
                    item.StartTestSinus();
                    break;
                default:
                    DebugLog.DoDbgLog(LogEventID, UniqueID, "Source \"" + item.SourceName + "\" of " + item.MeterID + " has no reader.", EVT_LOG_TYPE.LOG_WARNING);
                    break;
            }
        }

        public void Start()
        {
            started = true;
            foreach (var item in Items.Fixed)
                StartItem(item);

            eventStop = new ManualResetEvent(false);
            thrQuery = new Thread(() =>
            {
                do
                {
                    var asked = new HashSet<NodeMTRConnect>();
                    foreach (var item in Items.Fixed)
                    {
                        if (item.SourceType != SettingItem.ESourceType.Node || string.IsNullOrEmpty(item.SourceAddress))
                            continue;
                        var connect = item.NodeConnect(item.SourceAddress);
                        if (connect != null && asked.Add(connect))
                            connect.SendQueryMTR();
                    }
                } while (!eventStop.WaitOne(1000 / Math.Max(1, FPS)));
            }) { IsBackground = true, Name = "IndicatorInfoSource " + UniqueID };
            thrQuery.Start();
        }

        public void Shutdown()
        {
            started = false;
            if (eventStop != null)
            {
                eventStop.Set();
                thrQuery.Join(5000);
                eventStop = null;
            }
            foreach (var item in Items.Fixed)
                item.Clear();
            if (sourceStarted)
                SettingItem.StopAll();
        }

        /// <summary>
        /// Arguments as SettingItem.UpdateMtr gives them: the item, left peak, right peak, left
        /// bar, right bar (dB).
        /// </summary>
        public void SendIndicatorValues(SettingItem item, float peakL, float peakR, float barL, float barR)
        {
            var set_indicator = SetIndicatorEvent;
            if (set_indicator != null)
                set_indicator(item, peakL, peakR, barL, barR);

            if (string.IsNullOrEmpty(item.ValueName))
                return;
            DateTime now = DateTime.Now;
            lock (lastSent)
            {
                DateTime last;
                if (item.RateHz > 0 && lastSent.TryGetValue(item, out last) && (now - last).TotalSeconds < 1 / item.RateHz)
                    return;
                lastSent[item] = now;
            }

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Type = "SET_VALUE:" + item.ValueName;
            evt.Receiver = item.GetValueServerEventAddress();
            evt.Sender = UniqueID;
            evt.SetValue("PeakL", peakL);
            evt.SetValue("PeakR", peakR);
            evt.SetValue("BarL", barL);
            evt.SetValue("BarR", barR);
            if (!EventManager.FireEvent(evt))
                DebugLog.DoDbgLog(LogEventID, UniqueID, "Failed to send event " + evt.Type + ".", EVT_LOG_TYPE.LOG_WARNING);
        }
    }
}
