/*
 * Holds the pan, tilt, zoom and focus speeds that the driver sends with its commands. They start
 * at 30, 30, 8 and 2 until SetSpeed or a selected preset replaces them.
 */
namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    public class ViscaJvcCameraConfig
    {
        public int PanSpeed { get; set; }

        public int TiltSpeed { get; set; }

        public int ZoomSpeed { get; set; }

        public int FocusSpeed { get; set; }

        public ViscaJvcCameraConfig()
        {
            this.PanSpeed = 30;
            this.TiltSpeed = 30;
            this.ZoomSpeed = 8;
            this.FocusSpeed = 2;
        }
    }
}
