/*
 * Adapts the generic VISCA camera driver to TeleView cameras: gain is read with its own inquiry
 * packet, and shutter and iris codes are turned into text through TeleView tables, while
 * everything else stays with the base driver.
 */
using VisualRadioPlugin.Drivers.Visca;

namespace VisualRadioPlugin.Drivers.TeleView
{
    public class TeleViewCameraDriver : ViscaCameraDriver
    {
        private readonly IViscaExplorer _viscaExplorer;

        public TeleViewCameraDriver(ICallbackReceived callback, ViscaCamera camera, IViscaExplorer visca_explorer) : base(callback, camera, visca_explorer)
        {
            _viscaExplorer = visca_explorer;
        }

        /// <summary>
        /// Gets gain from one synchronous inquiry. Only a 4-byte reply counts; such a reply is read
        /// as start byte, status byte, gain byte and terminator, so Results[2] is the gain. Any
        /// other length gives null, including the empty Results left by a timeout or a failed send.
        /// </summary>
        protected override int? GetGainValue()
        {
            var packet = TeleViewPacketHelper.PrepareGetGainValuePacket();
            var r = _viscaExplorer.SendSyncCommand(packet);
            if (r?.Results?.Length == 4)
            {
                return r.Results[2];
            }

            return null;
        }

        protected override string ShutterValueToString(int value)
        {
            return ViscaExposureValues.TeleViewShutterToString(value);
        }

        protected override string IrisValueToString(int value)
        {
            return ViscaExposureValues.TeleViewIrisToString(value);
        }
    }
    public static class TeleViewPacketHelper
    {
        public static ViscaPacket PrepareGetGainValuePacket()
        {
            var packet = new ViscaPacket(VISCA_FORMATTING.VISCA_INQUIRY, VISCA_FORMATTING.VISCA_CATEGORY_CAMERA1,
                VISCA_COMMANDS.VISCA_GAIN);
            packet.AppendByte(VISCA_COMMANDS.VISCA_GAIN);
            return packet;
        }
    }
}
