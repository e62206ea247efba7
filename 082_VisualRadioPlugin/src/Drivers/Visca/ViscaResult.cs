/*
 * Holds the outcome of one VISCA exchange: labels taken from the sent packet for logging, plus the
 * raw bytes of the completed reply frame.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    public class ViscaResult
    {
        public ViscaResult()
        {
            ViscaType = "Undefined";
            ViscaCategory = "Undefined";
            Command = 0;
            // Results starts as an empty array rather than null, so a reply that never arrives
            // leaves Length at 0.
            Results = new byte[0];
        }

        public ViscaResult(ViscaPacket packet)
        {
            ViscaType = packet.ViscaType.ToString("G");
            ViscaCategory = packet.ViscaCategory.ToString("G");
            Command = packet.Command;
            Results = new byte[0];
        }

        private byte Command { get; }

        public byte[] Results { get; set; }

        private string ViscaType { get; }

        private string ViscaCategory { get; }

        public override string ToString()
        {
            return $"{ViscaType}|{ViscaCategory}|0x{Command:X2}";
        }
    }
}
