/*
 * Holds four speed settings; the parameterless constructor sets pan and tilt to 30, zoom to 8 and
 * focus to 2.
 */
namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public class ViscaJvcCameraConfig
    {
        public int PanSpeed { get; set; }
        public int TiltSpeed { get; set; }
        public int ZoomSpeed { get; set; }
        public int FocusSpeed { get; set; }

        public ViscaJvcCameraConfig()
        {
            PanSpeed = 30;
            TiltSpeed = 30;
            ZoomSpeed = 8;
            FocusSpeed = 2;
        }
    }
}
