/*
 * Reassembles received chunks into VISCAReceivePacket replies and classifies each finished one.
 * Aggregate scans bytes in two states: None discards bytes until the start byte or 0x90 opens a
 * packet, and Read appends bytes until 0xFF closes it. The state persists between calls, so a
 * reply split across reads is joined. Packets accumulate until Clear.
 */
using System.Collections.Generic;
using System.Linq;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class VISCAReceivePacketAggregator
    {
        private enum ProcessAggregateState
        {
            None,
            Read,
        }
        private byte _startReceivePacketByte;

        public VISCAReceivePacketAggregator(byte start_byte)
        {
            _startReceivePacketByte = start_byte;
        }

        private List<VISCAReceivePacket> _aggregatePacks = new List<VISCAReceivePacket>();
        private ProcessAggregateState _aggregateState = ProcessAggregateState.None;

        public void Aggregate(byte[] bytes)
        {
            foreach (byte b in bytes)
            {
                switch (_aggregateState)
                {
                    case ProcessAggregateState.None:
                        // The opening byte is not checked for 0xFF, so it can never close its own
                        // packet.
                        if (b == _startReceivePacketByte || b == 0x90)
                        {
                            _aggregateState = ProcessAggregateState.Read;
                            _aggregatePacks.Add(new VISCAReceivePacket());
                            _aggregatePacks[_aggregatePacks.Count - 1].AddByte(b);
                        }
                        break;
                    case ProcessAggregateState.Read:
                        VISCAReceivePacket packet = _aggregatePacks[_aggregatePacks.Count - 1];
                        packet.AddByte(b);
                        // A closing packet holds at least two bytes, so Packet[1] exists. Its high
                        // nibble sets the state: 0x90 0x51 0xFF yields Completed. If 0xFF is the
                        // second byte, no case matches and the state stays Undefined.
                        if (b == 0xff)
                        {
                            _aggregateState = ProcessAggregateState.None;

                            switch ((byte)(packet.Packet[1] & 0xf0))
                            {
                                case 0x40:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = VISCACommandState.Accepted;
                                    break;
                                case 0x50:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = VISCACommandState.Completed;
                                    break;
                                case 0x60:
                                    _aggregatePacks[_aggregatePacks.Count - 1].CommandState = VISCACommandState.Error;
                                    break;
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Also drops a half-read packet, so later bytes are ignored until a new start byte.
        /// </summary>
        public void Clear()
        {
            _aggregatePacks.Clear();
            _aggregateState = ProcessAggregateState.None;
        }

        /// <summary>
        /// Returns null if no Completed packet was collected since the last Clear.
        /// </summary>
        public VISCAReceivePacket GetLastCompleted()
        {
            return (_aggregatePacks.LastOrDefault(x => x.CommandState == VISCACommandState.Completed));
        }

        public VISCAReceivePacket GetLastError()
        {
            return (_aggregatePacks.LastOrDefault(x => x.CommandState == VISCACommandState.Error));
        }

        /// <summary>
        /// Checks every packet since the last Clear, not only the latest; Accepted and Undefined
        /// replies do not count.
        /// </summary>
        public bool IsErrorOrComplete()
        {
            return (_aggregatePacks.Any(x => x.CommandState == VISCACommandState.Completed || x.CommandState == VISCACommandState.Error));
        }
    }
}
