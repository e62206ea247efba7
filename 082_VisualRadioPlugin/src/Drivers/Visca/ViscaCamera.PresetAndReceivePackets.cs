/*
 * Defines the stored camera preset and turns raw bytes from the camera into classified reply
 * frames. ViscaReceivePacketAggregator is a small state machine fed with each chunk of received
 * bytes. It opens a ViscaReceivePacket at a start byte and appends bytes up to the terminator,
 * then classifies the frame by the high nibble of its second byte. Its state lasts between
 * Aggregate calls, so a reply split across reads is joined, and frames pile up until Clear.
 * Callers then take the newest completed or error frame.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.Visca
{
    /// <summary>
    /// Opt-in serialization: only members marked JsonProperty are written, under the camelCase
    /// names given here.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ViscaPreset : BaseDevicePreset
    {
        public ViscaPreset()
        {
            // Each new preset gets a fresh GUID string as its Id.
            Id = Guid.NewGuid().ToString();
        }

        [JsonProperty(PropertyName = "tiltPosition")]
        public int TiltPosition { get; set; }

        [JsonProperty(PropertyName = "tiltSpeed")]
        public int TiltSpeed { get; set; }

        [JsonProperty(PropertyName = "panPosition")]
        public int PanPosition { get; set; }

        [JsonProperty(PropertyName = "panSpeed")]
        public int PanSpeed { get; set; }

        [JsonProperty(PropertyName = "zoomPosition")]
        public int ZoomPosition { get; set; }

        [JsonProperty(PropertyName = "zoomSpeed")]
        public int ZoomSpeed { get; set; }

        [JsonProperty(PropertyName = "focusAuto")]
        public bool FocusAuto { get; set; }

        [JsonProperty(PropertyName = "focusPosition")]
        public int FocusPosition { get; set; }

        [JsonProperty(PropertyName = "focusSpeed")]
        public int FocusSpeed { get; set; }

        [JsonProperty(PropertyName = "irisAuto")]
        public bool IrisAuto { get; set; }

        [JsonProperty(PropertyName = "irisPosition")]
        public int IrisPosition { get; set; }

        [JsonProperty(PropertyName = "automaticExposureMode")]
        public CameraAutomaticExposureMode AutomaticExposureMode { get; set; }

        [JsonProperty(PropertyName = "autoMode")]
        public bool AutoMode { get; set; }

        [JsonProperty(PropertyName = "shutterValue")]
        public int ShutterValue { get; set; }

        [JsonProperty(PropertyName = "gainValue")]
        public int GainValue { get; set; }

        [JsonProperty(PropertyName = "whiteBalanceType")]
        public CameraWhiteBalanceType WhiteBalanceType { get; set; }

        [JsonProperty(PropertyName = "colorTempValue")]
        public int ColorTempValue { get; set; }

        [JsonProperty(PropertyName = "redGainValue")]
        public int RedGainValue { get; set; }

        [JsonProperty(PropertyName = "blueGainValue")]
        public int BlueGainValue { get; set; }

        /// <summary>
        /// Throws InvalidCastException unless the argument is a ViscaPreset. AutomaticExposureMode
        /// is copied as well.
        /// </summary>
        public override void UpdateBy(BaseDevicePreset base_preset)
        {
            // The base fields are copied first, so an argument of the wrong type still has its
            // base fields copied before the cast throws.
            base.UpdateBy(base_preset);
            var preset = (ViscaPreset)base_preset;
            TiltPosition = preset.TiltPosition;
            TiltSpeed = preset.TiltSpeed;

            PanPosition = preset.PanPosition;
            PanSpeed = preset.PanSpeed;

            ZoomPosition = preset.ZoomPosition;
            ZoomSpeed = preset.ZoomSpeed;

            FocusAuto = preset.FocusAuto;
            FocusPosition = preset.FocusPosition;
            FocusSpeed = preset.FocusSpeed;

            WhiteBalanceType = preset.WhiteBalanceType;
            ColorTempValue = preset.ColorTempValue;
            RedGainValue = preset.RedGainValue;
            BlueGainValue = preset.BlueGainValue;

            AutomaticExposureMode = preset.AutomaticExposureMode;
            AutoMode = preset.AutoMode;
            IrisAuto = preset.IrisAuto;
            IrisPosition = preset.IrisPosition;
            ShutterValue = preset.ShutterValue;
            GainValue = preset.GainValue;
        }
    }

    /// <summary>
    /// One reply frame as received, from start byte to terminator, together with its
    /// classification.
    /// </summary>
    public class ViscaReceivePacket
    {
        public ViscaReceivePacket()
        {
            // Stays Undefined until the terminator is read. It also stays Undefined for a finished
            // frame whose status nibble is not ack, completed or error.
            CommandState = ViscaCommandState.Undefined;
            Packet = new List<byte>();
        }

        public void AddByte(byte b)
        {
            Packet.Add(b);
        }

        public ViscaCommandState CommandState { get; set; }

        public List<byte> Packet { get; }

        public override string ToString()
        {
            // Hex dump with spaces between bytes; for example, bytes 0x90 0x50 give "90 50".
            return $"{BitConverter.ToString(Packet.ToArray()).Replace("-", " ")}";
        }
    }

    public class ViscaReceivePacketAggregator
    {
        enum ProcessAggregateState
        {
            None,
            Read,
        }

        private readonly byte _startReceivePacketByte;

        private ProcessAggregateState _aggregateState;

        /// <summary>
        /// Holds every frame since the last Clear, finished or not; only the last entry can still
        /// be open.
        /// </summary>
        private readonly List<ViscaReceivePacket> _aggregatePacks = new List<ViscaReceivePacket>(16);

        public ViscaReceivePacketAggregator(int camera_address)
        {
            // A reply frame starts with (address + 8) * 16. For address 1 that is 144 (0x90), and
            // for address 2 it is 160 (0xA0).
            _startReceivePacketByte = (byte)((camera_address + 8) * 16);
        }

        public void Aggregate(byte[] bytes)
        {
            foreach (var b in bytes)
            {
                switch (_aggregateState)
                {
                    case ProcessAggregateState.None:
                        // Outside a frame, any byte that is not a start byte is dropped. 0x90 is
                        // accepted as a start byte whatever the configured address.
                        if (b == _startReceivePacketByte || b == 0x90)
                        {
                            _aggregateState = ProcessAggregateState.Read;
                            _aggregatePacks.Add(new ViscaReceivePacket());
                            _aggregatePacks[_aggregatePacks.Count - 1].AddByte(b);
                        }
                        break;

                    case ProcessAggregateState.Read:
                        // In Read state the last list entry is always the open frame, because a
                        // new entry is added only when leaving None.
                        var pack = _aggregatePacks[_aggregatePacks.Count - 1];
                        pack.AddByte(b);
                        if (b == (byte)VISCA_FORMATTING.VISCA_TERMINATOR)
                        {
                            _aggregateState = ProcessAggregateState.None;

                            // Here the frame has at least two bytes (start byte plus terminator),
                            // so Packet[1] exists. Example: a second byte of 0x51 masks to 0x50
                            // and marks Completed, while 0x41 masks to 0x40 and marks Accepted.
                            switch ((byte)(pack.Packet[1] & 0xF0))
                            {
                                case VISCA_RESPONSE.VISCA_RESPONSE_ACK:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = ViscaCommandState.Accepted;
                                    break;
                                case VISCA_RESPONSE.VISCA_RESPONSE_COMPLETED:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = ViscaCommandState.Completed;
                                    break;
                                case VISCA_RESPONSE.VISCA_RESPONSE_ERROR:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = ViscaCommandState.Error;
                                    break;
                            }
                        }

                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public void Clear()
        {
            _aggregatePacks.Clear();
            _aggregateState = ProcessAggregateState.None;
        }

        public ViscaReceivePacket GetLastCompleted()
        {
            // Returns the newest completed frame since the last Clear, or null. Neither getter
            // ever returns acknowledgement frames.
            return _aggregatePacks.LastOrDefault(x => x.CommandState == ViscaCommandState.Completed);
        }

        public ViscaReceivePacket GetLastError()
        {
            return _aggregatePacks.LastOrDefault(x => x.CommandState == ViscaCommandState.Error);
        }
    }
}
