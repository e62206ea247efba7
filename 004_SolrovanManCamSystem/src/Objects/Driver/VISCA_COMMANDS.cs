namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Command and argument bytes of the VISCA camera protocol that the packet builders use.
    /// Several share a value; the category byte of the packet tells them apart.
    /// </summary>
    public class VISCA_COMMANDS
    {
        public static byte VISCA_POWER = 0x00;

        public static byte VISCA_ZOOM = 0x07;
        public static byte VISCA_ZOOM_STOP = 0x00;
        public static byte VISCA_ZOOM_TELE = 0x02;
        public static byte VISCA_ZOOM_WIDE = 0x03;
        public static byte VISCA_ZOOM_TELE_SPEED = 0x20;
        public static byte VISCA_ZOOM_WIDE_SPEED = 0x30;
        public static byte VISCA_ZOOM_VALUE = 0x47;

        public static byte VISCA_FOCUS = 0x08;
        public static byte VISCA_FOCUS_STOP = 0x00;
        public static byte VISCA_FOCUS_FAR = 0x02;
        public static byte VISCA_FOCUS_NEAR = 0x03;
        public static byte VISCA_FOCUS_FAR_SPEED = 0x20;
        public static byte VISCA_FOCUS_NEAR_SPEED = 0x30;
        public static byte VISCA_FOCUS_VALUE = 0x48;
        public static byte VISCA_FOCUS_AUTO = 0x38;
        public static byte VISCA_FOCUS_AUTO_ON = 0x02;
        public static byte VISCA_FOCUS_AUTO_OFF = 0x03;
        public static byte VISCA_FOCUS_MODE = 0x38;

        public static byte VISCA_WB = 0x35;
        public static byte VISCA_WB_AUTO = 0x00;
        public static byte VISCA_WB_COLOR_TEMP = 0x20;

        public static byte VISCA_AUTO_EXP = 0x39;
        public static byte VISCA_AUTO_EXP_FULL_AUTO = 0x00;
        public static byte VISCA_AUTO_EXP_MANUAL = 0x03;

        public static byte VISCA_SHUTTER = 0x0A;
        public static byte VISCA_SHUTTER_VALUE = 0x4A;

        public static byte VISCA_IRIS = 0x0B;
        public static byte VISCA_IRIS_VALUE = 0x4B;

        public static byte VISCA_GAIN = 0x0C;
        public static byte VISCA_GAIN_VALUE = 0x4C;

        public static byte VISCA_APERTURE = 0x02;
        public static byte VISCA_APERTURE_VALUE = 0x42;

        public static byte VISCA_PT_DRIVE = 0x01;
        public static byte VISCA_PT_DRIVE_HORIZ_LEFT = 0x01;
        public static byte VISCA_PT_DRIVE_HORIZ_RIGHT = 0x02;
        public static byte VISCA_PT_DRIVE_HORIZ_STOP = 0x03;
        public static byte VISCA_PT_DRIVE_VERT_UP = 0x01;
        public static byte VISCA_PT_DRIVE_VERT_DOWN = 0x02;
        public static byte VISCA_PT_DRIVE_VERT_STOP = 0x03;
        public static byte VISCA_PT_ABSOLUTE_POSITION = 0x02;
        public static byte VISCA_PT_HOME = 0x04;

        public static byte VISCA_PT_MAXSPEED_INQ = 0x11;
        public static byte VISCA_PT_POSITION_INQ = 0x12;
    }
}
