namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// One outgoing VISCA packet (at most 16 bytes). Bytes[0] is the header (0x80 | camera
    /// address) and the 0xFF terminator follows the body; VISCAPacketHelper builds the body from
    /// Bytes[1] on and sets Command, the command a reply is matched on.
    /// </summary>
    public class VISCAPacket
    {
        public const int BUFFER_SIZE = 16;

        public VISCAPacket()
        {
            Bytes = new byte[BUFFER_SIZE];
        }

        public byte[] Bytes { get; private set; }

        public int Length { get; set; }

        public byte Command { get; set; }
    }
}
