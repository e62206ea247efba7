/*
 * Holds one reply's raw bytes as collected by the aggregator, with a state left Undefined until a
 * 0xFF byte lets the aggregator classify it.
 */
using System.Collections.Generic;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class VISCAReceivePacket
    {
        public VISCAReceivePacket()
        {
            CommandState = VISCACommandState.Undefined;
            Packet = new List<byte>();
        }

        public void AddByte(byte b)
        {
            Packet.Add(b);
        }

        public VISCACommandState CommandState { get; set; }
        public List<byte> Packet { get; set; }
    }
}
