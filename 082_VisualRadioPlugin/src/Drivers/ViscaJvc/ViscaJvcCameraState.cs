/*
 * Plain holder for a camera status snapshot, with zoom position and focus value as integers and
 * the other status, mode and setting readings as strings. Nothing here validates or converts the
 * values.
 */
namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public class ViscaJvcCameraState
    {
        public string CameraStatus { get; set; }

        public int ZoomPosition { get; set; }

        public int FocusValue { get; set; }

        public string IrisValue { get; set; }

        public string ShutterValue { get; set; }

        public string GainValue { get; set; }

        public string WhiteBalanceValue { get; set; }

        public string FocusStatus { get; set; }

        public string ExposureStatus { get; set; }

        public string WhiteBalanceStatus { get; set; }
        public string WhiteBalancePaintRLetter { get; set; }
        public string WhiteBalancePaintBLetter { get; set; }
    }
}
