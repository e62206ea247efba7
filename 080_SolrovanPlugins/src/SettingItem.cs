/*
 * Holds one meter's settings and routes live readings from a node connection or a test generator
 * to the owner through UpdateMtr. Node connections live in a static dictionary keyed by source
 * address, so items that share an address share one NodeMTRConnect. Each item filters those
 * messages by the MTR and Num parsed from MeterID. The sine generator is likewise a single static
 * instance for all items. Setters call updateInd, which pushes hold and fall settings to Meter and
 * marks the indicator active, and ToString and Parse store the ten settings as one
 * semicolon-separated line.
 */
using Solrovan.Sys;
using D3API.Common;
using D3API.Generic;
using System;
using System.Collections.Generic;

namespace Solrovan.Plugins
{
    public class SettingItem : ISettingItem, IDisposable
    {
        /// <summary>
        /// These integer values are the ones ToString writes and Parse reads.
        /// </summary>
        public enum ESourceType
        {
            AxiaCommutation = 0,
            Node,
            SignalAnalysis,
            TestSinus
        }

        private string meterID;
        public string ValueName { get; set; } // Название значения ValueServer
        private string valueServerAddress;
        private string sourceAddress;
        private ESourceType sourceType;
        public SolrovanModuleId SourceAddressMID;
        public SolrovanModuleId ValueServerAddressMID;

        /// <summary>
        /// Shared by every instance, created by the first constructor and emptied only by StopAll.
        /// </summary>
        private static Dictionary<string, NodeMTRConnect> _NodeConnectList = null;
        private static SinusSignalGen _SinusSignalGen = null;

        public Action<SettingItem, float, float, float, float> UpdateMtr;

        private float releaseMlt = 0.5f;
        private int peakHoldTime = 3;
        private float peakFallDbSec = 13.3f;
        private float rateHz = 10.0f;
        private float lowestDbfs = 60.0f;

        /// <summary>
        /// Display names per source type. TestSinus has no entry, so SourceName returns null for
        /// it.
        /// </summary>
        Dictionary<ESourceType, string> sourceTypes = new Dictionary<ESourceType, string>();

        public LRWaveIndicator IndControl = new LRWaveIndicator();
        public MeterData Meter = new MeterData();
        public DateTime LastValue = DateTime.Now;

        public SettingItem()
        {
            sourceTypes.Add(ESourceType.AxiaCommutation, "Axia commutation");
            sourceTypes.Add(ESourceType.Node, "Node");
            sourceTypes.Add(ESourceType.SignalAnalysis, "Signal analysis");

            if (_NodeConnectList == null)
                _NodeConnectList = new Dictionary<string, NodeMTRConnect>();
        }

        /// <summary>
        /// An empty address falls back to the fixed "ValueServer" address; otherwise the parsed
        /// module id supplies it.
        /// </summary>
        public string GetValueServerEventAddress()
        {
            if (string.IsNullOrEmpty(valueServerAddress))
                return "ValueServer";

            return ValueServerAddressMID.EventAddress;
        }

        /// <summary>
        /// Disposes every shared connection and the shared generator, then clears the dictionary
        /// and the generator reference, so a later Start method creates fresh instances.
        /// </summary>
        public static void StopAll()
        {
            // The dictionary is still null if no SettingItem has been constructed yet.
            if (_NodeConnectList != null && _NodeConnectList.Count > 0)
            {
                foreach (var connect in _NodeConnectList.Values)
                {
                    if (connect != null)
                        connect.Dispose();
                }
                _NodeConnectList.Clear();
            }

            if (_SinusSignalGen != null)
            {
                _SinusSignalGen.Dispose();
                _SinusSignalGen = null;
            }
        }

        /// <summary>
        /// Detaches this item's handlers from the shared generator and from the connection for its
        /// SourceAddress without stopping either, since other items may still be subscribed.
        /// </summary>
        public void Clear()
        {
            if (_SinusSignalGen != null)
                _SinusSignalGen.Metr -= new SinusSignalGen.MetrDataHandler(SinusTest_MeterData);


            if (_NodeConnectList != null && SourceAddress != null)
            {
                lock (_NodeConnectList)
                {
                    if (_NodeConnectList.ContainsKey(SourceAddress))
                        UnsetEvents(_NodeConnectList[SourceAddress]);
                }
            }
        }

        /// <summary>
        /// Reuses the connection already registered for SourceAddress, or creates one with a fresh
        /// GUID as its id. SourceAddress must not be null, because Dictionary lookups throw on a
        /// null key. Each call adds another Metr subscription, so two calls deliver every reading
        /// twice.
        /// </summary>
        public void StartAxiaNodeConnection(string LogEventID)
        {
            var connect = NodeConnect(SourceAddress);

            if (connect == null)
            {
                connect = new NodeMTRConnect(Guid.NewGuid().ToString(), LogEventID, SourceAddress);
                connect.ConnectionState += new System.Action<bool>(NodeConnect_ConnectionState);
                connect.Error += new System.Action<string>(NodeConnect_Error);
                _NodeConnectList.Add(SourceAddress, connect);
            }
            SetEvents(connect);
        }

        /// <summary>
        /// Starts the shared generator on first use. Each call subscribes this item once more.
        /// </summary>
        internal void StartTestSinus()
        {
            if (_SinusSignalGen == null)
            {
                _SinusSignalGen = new SinusSignalGen();
                _SinusSignalGen.Start();
            }

            _SinusSignalGen.Metr += new SinusSignalGen.MetrDataHandler(SinusTest_MeterData);
        }

        private void SetEvents(NodeMTRConnect nodeConnect)
        {
            nodeConnect.Metr += new NodeMTRConnect.MetrDataHandler(NodeConnect_MeterData);
        }

        public void UnsetEvents(NodeMTRConnect nodeConnect)
        {
            nodeConnect.Metr -= new NodeMTRConnect.MetrDataHandler(NodeConnect_MeterData);
        }

        public NodeMTRConnect NodeConnect(string TcpConnectAddress)
        {
            NodeMTRConnect nodeConnect = null;
            if (_NodeConnectList.ContainsKey(TcpConnectAddress))
                nodeConnect = _NodeConnectList[TcpConnectAddress];
            return nodeConnect;
        }

        /// <summary>
        /// Generator values are divided by 10, so -600 becomes -60.0, and are passed straight
        /// through as peaks and bars.
        /// </summary>
        void SinusTest_MeterData(int peakL, int peakR, int rmsL, int rmsR)
        {
            if (UpdateMtr == null)
                return;

            UpdateMtr(this, peakL / 10f, peakR / 10f, rmsL / 10f, rmsR / 10f);
        }

        void NodeConnect_MeterData(string mtr, int num, int peakL, int peakR, int rmsL, int rmsR)
        {
            if (UpdateMtr == null)
                return;

            // One connection serves every meter on a node, so only messages for this item's
            // MeterID pass. For MeterID "IN.3", that means mtr "IN" and num 3.
            if(MTR != mtr || Num != num)
                return;

            var md = Meter;

            // Only the RMS values, divided by 10, feed Meter; the node's peak values are not used
            // here. The owner receives Meter's computed peak and bar.
            md.NewPeaks(rmsL / 10f, rmsR / 10f);

            UpdateMtr(this, md.LeftChannel.Peak, md.RightChannel.Peak, md.LeftChannel.Bar, md.RightChannel.Bar);
        }

        void NodeConnect_ConnectionState(bool state)
        {
        }

        void NodeConnect_Error(string message)
        {
        }

        public void Dispose()
        {
            Clear();
        }

        /// <summary>
        /// PeakHoldTime is in seconds, so 3 becomes 3 * 10000 * 1000 = 30,000,000 ticks.
        /// PeakFallDbSec is passed for both fall arguments.
        /// </summary>
        private void updateInd()
        {
            Meter.SetParams((long)(PeakHoldTime * TimeSpan.TicksPerMillisecond * 1000),
                PeakFallDbSec, PeakFallDbSec, LowestDbfs);

            // The indicator counts as active only when both MeterID and SourceAddress are
            // non-empty.
            IndControl.Active = !string.IsNullOrEmpty(MeterID) &&
                !string.IsNullOrEmpty(SourceAddress);
        }

        /// <summary>
        /// MeterID must have exactly two dot-separated parts: "IN.3" gives "IN", while "IN" or
        /// "IN.3.1" gives null.
        /// </summary>
        public string MTR
        {
            get
            {
                if (MeterID == null)
                    return null;

                var s = MeterID.Split('.');
                if (s.Length != 2)
                    return null;

                return s[0];
            }
        }

        /// <summary>
        /// Gives 3 for "IN.3", or -1 when MeterID is null, does not have two parts, or has a
        /// non-integer second part.
        /// </summary>
        public int Num
        {
            get
            {
                if (MeterID == null)
                    return -1;

                var s = MeterID.Split('.');
                if (s.Length != 2)
                    return -1;

                int r = 0;
                if (!int.TryParse(s[1], out r))
                    return -1;

                return r;
            }
        }

        public string MeterID
        {
            get { return meterID; }
            set
            {
                if (meterID == value)
                    return;

                meterID = value;

                updateInd();
            }
        }

        public string ValueServerAddress
        {
            get { return valueServerAddress; }
            set
            {
                if (valueServerAddress == value)
                    return;

                valueServerAddress = value;

                // An empty address gets a default module id; otherwise SolrovanModuleId parses the
                // address.
                if (string.IsNullOrEmpty(valueServerAddress))
                    ValueServerAddressMID = new SolrovanModuleId();
                else
                    ValueServerAddressMID = new SolrovanModuleId(valueServerAddress);
            }
        }

        public string SourceAddress
        {
            get { return sourceAddress; }
            set
            {
                if (sourceAddress == value)
                    return;

                sourceAddress = value;

                if (string.IsNullOrEmpty(sourceAddress))
                    SourceAddressMID = new SolrovanModuleId();
                else
                    SourceAddressMID = new SolrovanModuleId(sourceAddress);

                updateInd();
            }
        }

        public ESourceType SourceType
        {
            get { return sourceType; }
            set
            {
                if (sourceType == value)
                    return;

                sourceType = value;
                updateInd();
            }
        }

        public string SourceName
        {
            get
            {
                if (!sourceTypes.ContainsKey(SourceType))
                    return null;

                return sourceTypes[SourceType];
            }
        }

        public bool FromVid { get; set; }

        public float ReleaseMlt
        {
            get { return releaseMlt; }
            set
            {
                if (releaseMlt == value)
                    return;

                releaseMlt = value;
                updateInd();
            }
        }

        public int PeakHoldTime
        {
            get { return peakHoldTime; }
            set
            {
                if (peakHoldTime == value)
                    return;

                peakHoldTime = value;
                updateInd();
            }
        }

        public float PeakFallDbSec
        {
            get { return peakFallDbSec; }
            set
            {
                if (peakFallDbSec == value)
                    return;

                peakFallDbSec = value;
                updateInd();
            }
        }

        public float RateHz
        {
            get { return rateHz; }
            set
            {
                if (rateHz == value)
                    return;

                rateHz = value;
                updateInd();
            }
        }

        public float LowestDbfs
        {
            get { return lowestDbfs; }
            set
            {
                if (lowestDbfs == value)
                    return;

                lowestDbfs = value;
                updateInd();
            }
        }

        /// <summary>
        /// Field order is MeterID, ValueName, source type number, SourceAddress,
        /// ValueServerAddress, ReleaseMlt, PeakHoldTime, PeakFallDbSec, RateHz, LowestDbfs; Parse
        /// reads the same order.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9}",
                MeterID, ValueName, (int)SourceType, SourceAddress, ValueServerAddress, ReleaseMlt, PeakHoldTime,
                PeakFallDbSec, RateHz, LowestDbfs);
        }

        public void Parse(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            try
            {
                var p = value.Split(';');
                // A short line is padded with nulls. "IN.3;Level;1" sets the first three fields
                // and clears both addresses. It leaves the five numbers unchanged, because null
                // entries are skipped.
                if (p.Length < 10)
                    Array.Resize(ref p, 10);

                // Set through the property, so updateInd runs when the value changes.
                MeterID = string.IsNullOrEmpty(p[0]) ? null : p[0];
                ValueName = string.IsNullOrEmpty(p[1]) ? null : p[1];
                // A type field that is present but empty makes int.Parse throw. The catch below
                // then ends parsing, with the earlier fields already applied.
                SourceType = (ESourceType)(p[2] == null ? 0 : int.Parse(p[2]));
                SourceAddress = string.IsNullOrEmpty(p[3]) ? null : p[3];
                ValueServerAddress = string.IsNullOrEmpty(p[4]) ? null : p[4];
                if (p[5] != null)
                {
                    var d = 0.0f;
                    // A failed TryParse leaves d at 0, so an unreadable number sets the setting to
                    // 0 instead of keeping its old value.
                    float.TryParse(p[5], out d);
                    ReleaseMlt = d;
                }
                if (p[6] != null)
                {
                    var d = 0;
                    int.TryParse(p[6], out d);
                    PeakHoldTime = d;
                }
                if (p[7] != null)
                {
                    var d = 0.0f;
                    float.TryParse(p[7], out d);
                    PeakFallDbSec = d;
                }
                if (p[8] != null)
                {
                    var d = 0.0f;
                    float.TryParse(p[8], out d);
                    RateHz = d;
                }
                if (p[9] != null)
                {
                    var d = 0.0f;
                    float.TryParse(p[9], out d);
                    LowestDbfs = d;
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the ten stored settings into a new item. FromVid is not copied, and the copy gets
        /// its own indicator and MeterData.
        /// </summary>
        public ISettingItem Clone()
        {
            return new SettingItem()
            {
                MeterID = MeterID,
                ValueName = ValueName,
                SourceType = SourceType,
                SourceAddress = SourceAddress,
                ValueServerAddress = ValueServerAddress,

                ReleaseMlt = ReleaseMlt,
                PeakFallDbSec = PeakFallDbSec,
                PeakHoldTime = PeakHoldTime,
                RateHz = RateHz,
                LowestDbfs = LowestDbfs
            };
        }
    }
}
