/*
 * Holds the byte codes used to build VISCA packets and classify replies, in three groups: command
 * and parameter codes, reply status codes, and the generic on, off, reset, up and down values.
 */
namespace VisualRadioPlugin.Drivers.Visca
{
    /// <summary>
    /// Static fields, except the white balance and exposure modes that the driver switches on,
    /// which are constants. Several share a value, for example ZOOM_VALUE and ZOOM_FOCUS_VALUE, and
    /// FOCUS_AUTO and FOCUS_MODE; they are told apart by category and position in the packet.
    /// </summary>
    public class VISCA_COMMANDS
    {

        /// <summary>
        /// VISCA_DEVICE_INFO has the same value, 0x02, as VISCA_APERTURE and
        /// VISCA_PT_ABSOLUTE_POSITION.
        /// </summary>
        public static byte VISCA_POWER = 0x00;
        public static byte VISCA_DEVICE_INFO = 0x02;
        public static byte VISCA_KEYLOCK = 0x17;
        public static byte VISCA_ID = 0x22;

        /// <summary>
        /// Zoom drive codes: the speed forms are the plain tele and wide codes moved up one nibble,
        /// 0x02 to 0x20 and 0x03 to 0x30.
        /// </summary>
        public static byte VISCA_ZOOM = 0x07;
        public static byte VISCA_ZOOM_STOP = 0x00;
        public static byte VISCA_ZOOM_TELE = 0x02;
        public static byte VISCA_ZOOM_WIDE = 0x03;
        public static byte VISCA_ZOOM_TELE_SPEED = 0x20;
        public static byte VISCA_ZOOM_WIDE_SPEED = 0x30;
        /// <summary>
        /// Each direct-value code is its base command plus 0x40: zoom 0x07 gives 0x47, focus 0x08
        /// gives 0x48, shutter 0x0A gives 0x4A and gain 0x0C gives 0x4C.
        /// </summary>
        public static byte VISCA_ZOOM_VALUE = 0x47;
        public static byte VISCA_ZOOM_FOCUS_VALUE = 0x47;
        public static byte VISCA_DZOOM = 0x06;
        /// <summary>
        /// DZOOM_ON and DZOOM_OFF use the same 0x02 and 0x03 as VISCA_ON and VISCA_OFF; most on/off
        /// pairs below repeat this pairing.
        /// </summary>
        public static byte VISCA_DZOOM_OFF = 0x03;
        public static byte VISCA_DZOOM_ON = 0x02;
        public static byte VISCA_DZOOM_LIMIT = 0x26;
        /// <summary>
        /// The digital zoom limit steps run from 0x00 to 0x05 as the named magnification increases.
        /// </summary>
        public static byte VISCA_DZOOM_1X = 0x00;
        public static byte VISCA_DZOOM_1_5X = 0x01;
        public static byte VISCA_DZOOM_2X = 0x02;
        public static byte VISCA_DZOOM_4X = 0x03;
        public static byte VISCA_DZOOM_8X = 0x04;
        public static byte VISCA_DZOOM_12X = 0x05;
        public static byte VISCA_DZOOM_MODE = 0x36;
        public static byte VISCA_DZOOM_COMBINE = 0x00;
        public static byte VISCA_DZOOM_SEPARATE = 0x01;

        /// <summary>
        /// Focus codes follow the zoom layout: stop 0x00, far 0x02, near 0x03, and the speed forms
        /// 0x20 and 0x30.
        /// </summary>
        public static byte VISCA_FOCUS = 0x08;
        public static byte VISCA_FOCUS_STOP = 0x00;
        public static byte VISCA_FOCUS_FAR = 0x02;
        public static byte VISCA_FOCUS_NEAR = 0x03;
        public static byte VISCA_FOCUS_FAR_SPEED = 0x20;
        public static byte VISCA_FOCUS_NEAR_SPEED = 0x30;
        public static byte VISCA_FOCUS_VALUE = 0x48;
        public static byte VISCA_FOCUS_AUTO = 0x38;
        public static byte VISCA_FOCUS_MODE = 0x38;
        public static byte VISCA_FOCUS_AUTO_ON = 0x02;
        public static byte VISCA_FOCUS_AUTO_OFF = 0x03;
        /// <summary>
        /// FOCUS_AUTO_MAN shares 0x10 with WB_TRIGGER, DISPLAY_TOGGLE, IRRECEIVE_ONOFF and
        /// PT_DATASCREEN_ONOFF.
        /// </summary>
        public static byte VISCA_FOCUS_AUTO_MAN = 0x10;
        public static byte VISCA_FOCUS_ONE_PUSH = 0x18;
        public static byte VISCA_FOCUS_ONE_PUSH_TRIG = 0x01;
        public static byte VISCA_FOCUS_ONE_PUSH_INF = 0x02;
        public static byte VISCA_FOCUS_AUTO_SENSE = 0x58;
        public static byte VISCA_FOCUS_AUTO_SENSE_HIGH = 0x02;
        public static byte VISCA_FOCUS_AUTO_SENSE_LOW = 0x03;
        public static byte VISCA_FOCUS_NEAR_LIMIT = 0x28;

        /// <summary>
        /// The white balance modes that are const can serve as case labels; a C# case label must be
        /// a constant, so a static field would not compile there.
        /// </summary>
        public static byte VISCA_WB = 0x35;
        public const byte VISCA_WB_AUTO = 0x00;
        public const byte VISCA_WB_INDOOR = 0x01;
        public const byte VISCA_WB_OUTDOOR = 0x02;
        public static byte VISCA_WB_ONE_PUSH = 0x03;
        public const byte VISCA_WB_ATW = 0x04;
        /// <summary>
        /// AUTO_TRACE and COLOR_TEMPERATURE are const aliases with the same values as ATW and
        /// COLOR_TEMP. Only one name from each pair can label a case in a single switch, because
        /// duplicate labels do not compile.
        /// </summary>
        public const byte VISCA_WB_AUTO_TRACE = VISCA_WB_ATW;
        public const byte VISCA_WB_MANUAL = 0x05;
        public static byte VISCA_WB_TRIGGER = 0x10;
        public static byte VISCA_WB_ONE_PUSH_TRIG = 0x05;
        public const byte VISCA_WB_COLOR_TEMP = 0x20;
        public const byte VISCA_WB_COLOR_TEMPERATURE = VISCA_WB_COLOR_TEMP;

        /// <summary>
        /// Red and blue gain follow the same +0x40 rule for their direct-value codes: 0x03 becomes
        /// 0x43 and 0x04 becomes 0x44.
        /// </summary>
        public static byte VISCA_RGAIN = 0x03;
        public static byte VISCA_RGAIN_VALUE = 0x43;

        public static byte VISCA_BGAIN = 0x04;
        public static byte VISCA_BGAIN_VALUE = 0x44;

        public static byte VISCA_AUTO_EXP = 0x39;
        /// <summary>
        /// Only full auto, manual, shutter priority and iris priority are const. Gain priority,
        /// bright and the 0x1A to 0x1C codes are static, so they cannot be case labels.
        /// </summary>
        public const byte VISCA_AUTO_EXP_FULL_AUTO = 0x00;
        public const byte VISCA_AUTO_EXP_FULL = VISCA_AUTO_EXP_FULL_AUTO;
        public const byte VISCA_AUTO_EXP_MANUAL = 0x03;
        public const byte VISCA_AUTO_EXP_SHUTTER_PRIORITY = 0x0A;
        public const byte VISCA_AUTO_EXP_IRIS_PRIORITY = 0x0B;
        public static byte VISCA_AUTO_EXP_GAIN_PRIORITY = 0x0C;
        public static byte VISCA_AUTO_EXP_BRIGHT = 0x0D;
        /// <summary>
        /// The 0x1A to 0x1C codes are the priority codes 0x0A to 0x0C plus 0x10.
        /// </summary>
        public static byte VISCA_AUTO_EXP_SHUTTER_AUTO = 0x1A;
        public static byte VISCA_AUTO_EXP_IRIS_AUTO = 0x1B;
        public static byte VISCA_AUTO_EXP_GAIN_AUTO = 0x1C;

        public static byte VISCA_SLOW_SHUTTER = 0x5A;
        public static byte VISCA_SLOW_SHUTTER_AUTO = 0x02;
        public static byte VISCA_SLOW_SHUTTER_MANUAL = 0x03;

        /// <summary>
        /// SHUTTER, IRIS, GAIN, BRIGHT and EXP_COMP take the consecutive codes 0x0A to 0x0E.
        /// </summary>
        public static byte VISCA_SHUTTER = 0x0A;
        public static byte VISCA_SHUTTER_VALUE = 0x4A; // shutter time constant

        public static byte VISCA_IRIS = 0x0B;
        public static byte VISCA_IRIS_VALUE = 0x4B; // f-number constant

        public static byte VISCA_GAIN = 0x0C;
        public static byte VISCA_GAIN_VALUE = 0x4C; // gain value [dB] constant

        public static byte VISCA_BRIGHT = 0x0D;
        public static byte VISCA_BRIGHT_VALUE = 0x4D;  // brightness value [dB] constant

        public static byte VISCA_EXP_COMP = 0x0E;
        /// <summary>
        /// EXP_COMP_POWER is the base code 0x0E plus 0x30, beside the +0x40 value code 0x4E.
        /// </summary>
        public static byte VISCA_EXP_COMP_POWER = 0x3E;
        public static byte VISCA_EXP_COMP_VALUE = 0x4E;  // exposure compensation constant

        public static byte VISCA_BACKLIGHT_COMP = 0x33;

        public static byte VISCA_SPOT_AE = 0x59;
        public static byte VISCA_SPOT_AE_ON = 0x02;
        public static byte VISCA_SPOT_AE_OFF = 0x03;
        public static byte VISCA_SPOT_AE_POSITION = 0x29;

        public static byte VISCA_APERTURE = 0x02;
        public static byte VISCA_APERTURE_VALUE = 0x42;

        public static byte VISCA_ZERO_LUX = 0x01;

        public static byte VISCA_IR_LED = 0x31;

        /// <!--  IMAGE CAPTURE CONTROL COMMANDS -->
        public static byte VISCA_WIDE_MODE = 0x60;
        public static byte VISCA_WIDE_MODE_OFF = 0x00;
        public static byte VISCA_WIDE_MODE_CINEMA = 0x01;
        public static byte VISCA_WIDE_MODE_16_9 = 0x02;

        public static byte VISCA_MIRROR = 0x61; // 1byte

        public static byte VISCA_FREEZE = 0x62;
        public static byte VISCA_FREEZE_ON = 0x02; // Effective by power off after this Command input
        public static byte VISCA_FREEZE_OFF = 0x03;

        /// <summary>
        /// Picture effects are numbered from 0x00 (off) to 0x08, and the four marked Pa-mode only
        /// start at 0x05.
        /// </summary>
        public static byte VISCA_PICTURE_EFFECT = 0x63;
        public static byte VISCA_PICTURE_EFFECT_OFF = 0x00;
        public static byte VISCA_PICTURE_EFFECT_PASTEL = 0x01;
        public static byte VISCA_PICTURE_EFFECT_NEGATIVE = 0x02;
        public static byte VISCA_PICTURE_EFFECT_SEPIA = 0x03;
        public static byte VISCA_PICTURE_EFFECT_BW = 0x04;
        public static byte VISCA_PICTURE_EFFECT_SOLARIZE = 0x05; // [Pa-mode Only]
        public static byte VISCA_PICTURE_EFFECT_MOSAIC = 0x06;   // [Pa-mode Only]
        public static byte VISCA_PICTURE_EFFECT_SLIM = 0x07;     // [Pa-mode Only]
        public static byte VISCA_PICTURE_EFFECT_STRETCH = 0x08;  // [Pa-mode Only]

        /// <summary>
        /// Digital effects run from 0x00 (off) to 0x04. DIGITAL_EFFECT_LEVEL is a separate command
        /// code, 0x65, next to DIGITAL_EFFECT at 0x64.
        /// </summary>
        public static byte VISCA_DIGITAL_EFFECT = 0x64;
        public static byte VISCA_DIGITAL_EFFECT_OFF = 0x00;
        public static byte VISCA_DIGITAL_EFFECT_STILL = 0x01;
        public static byte VISCA_DIGITAL_EFFECT_FLASH = 0x02;
        public static byte VISCA_DIGITAL_EFFECT_LUMI = 0x03;
        public static byte VISCA_DIGITAL_EFFECT_TRAIL = 0x04;
        public static byte VISCA_DIGITAL_EFFECT_LEVEL = 0x65;

        public static byte VISCA_CAM_STABILIZER = 0x34;
        public static byte VISCA_CAM_STABILIZER_ON = 0x02;
        public static byte VISCA_CAM_STABILIZER_OFF = 0x03;

        /// <summary>
        /// The memory action codes 0x00 to 0x02 have the same values as slots MEMORY_0 to MEMORY_2.
        /// </summary>
        public static byte VISCA_MEMORY = 0x3f;
        public static byte VISCA_MEMORY_RESET = 0x00; // 00z pp
        public static byte VISCA_MEMORY_SET = 0x01;  // 01 pp
        public static byte VISCA_MEMORY_RECALL = 0x02;   // 02pp
        public static byte VISCA_MEMORY_0 = 0x00;
        public static byte VISCA_MEMORY_1 = 0x01;
        public static byte VISCA_MEMORY_2 = 0x02;
        public static byte VISCA_MEMORY_3 = 0x03;
        public static byte VISCA_MEMORY_4 = 0x04;
        public static byte VISCA_MEMORY_5 = 0x05;
        public static byte VISCA_MEMORY_CUSTOM = 0x7F;

        public static byte VISCA_DISPLAY = 0x15;
        public static byte VISCA_DISPLAY_ON = 0x02;
        public static byte VISCA_DISPLAY_OFF = 0x03;
        public static byte VISCA_DISPLAY_TOGGLE = 0x10;

        /// <summary>
        /// The date, time and title codes are adjacent: 0x70 set, 0x71 date, 0x72 time, 0x73 title
        /// set and 0x74 title display.
        /// </summary>
        public static byte VISCA_DATE_TIME_SET = 0x70;

        public static byte VISCA_DATE_DISPLAY = 0x71;
        public static byte VISCA_TIME_DISPLAY = 0x72;

        public static byte VISCA_TITLE_DISPLAY = 0x74;
        public static byte VISCA_TITLE_DISPLAY_CLEAR = 0x00;
        public static byte VISCA_TITLE_DISPLAY_ON = 0x02;
        public static byte VISCA_TITLE_DISPLAY_OFF = 0x03;

        public static byte VISCA_TITLE_SET = 0x73;
        public static byte VISCA_TITLE_SET_PARAMS = 0x00;
        public static byte VISCA_TITLE_SET_PART1 = 0x01;
        public static byte VISCA_TITLE_SET_PART2 = 0x02;

        /// <summary>
        /// IRRECEIVE has the same value, 0x08, as VISCA_FOCUS.
        /// </summary>
        public static byte VISCA_IRRECEIVE = 0x08;
        public static byte VISCA_IRRECEIVE_ON = 0x02;
        public static byte VISCA_IRRECEIVE_OFF = 0x03;
        public static byte VISCA_IRRECEIVE_ONOFF = 0x10;

        // ---------------------------
        //     PT Control Command
        // ---------------------------
        public static byte VISCA_PT_DRIVE = 0x01;
        // Horizontal
        public static byte VISCA_PT_DRIVE_HORIZ_LEFT = 0x01;
        /// <summary>
        /// Horizontal and vertical drive directions share the codes 0x01 to 0x03, and 0x03 is stop
        /// on both axes.
        /// </summary>
        public static byte VISCA_PT_DRIVE_HORIZ_RIGHT = 0x02;
        public static byte VISCA_PT_DRIVE_HORIZ_STOP = 0x03;
        // Vertical
        public static byte VISCA_PT_DRIVE_VERT_UP = 0x01;
        public static byte VISCA_PT_DRIVE_VERT_DOWN = 0x02;
        public static byte VISCA_PT_DRIVE_VERT_STOP = 0x03;

        // SET ABSOLUTE POSITION
        public static byte VISCA_PT_ABSOLUTE_POSITION = 0x02;

        // SET RELATIVE POSITION
        public static byte VISCA_PT_RELATIVE_POSITION = 0x03;

        // Home Position
        public static byte VISCA_PT_HOME = 0x04;

        // Reset
        public static byte VISCA_PT_RESET = 0x05;

        // LIMIT Settin
        public static byte VISCA_PT_LIMITSET = 0x07;
        /// <summary>
        /// LIMITSET_SET_UR equals LIMITSET_CLEAR (0x01), and LIMITSET_SET_DL equals LIMITSET_SET
        /// (0x00).
        /// </summary>
        public static byte VISCA_PT_LIMITSET_SET = 0x00;
        public static byte VISCA_PT_LIMITSET_CLEAR = 0x01;
        public static byte VISCA_PT_LIMITSET_SET_UR = 0x01;
        public static byte VISCA_PT_LIMITSET_SET_DL = 0x00;

        // DATA SCREEN
        public static byte VISCA_PT_DATASCREEN = 0x06;
        public static byte VISCA_PT_DATASCREEN_ON = 0x02;
        public static byte VISCA_PT_DATASCREEN_OFF = 0x03;
        public static byte VISCA_PT_DATASCREEN_ONOFF = 0x10;


        // ---------------------------
        //      Inquiry Command
        // ---------------------------
        public static byte VISCA_PT_VIDEOSYSTEM_INQ = 0x23;
        /// <summary>
        /// PT_DATASCREEN_INQ keeps the 0x06 of the PT_DATASCREEN command.
        /// </summary>
        public static byte VISCA_PT_MODE_INQ = 0x10;
        public static byte VISCA_PT_MAXSPEED_INQ = 0x11;
        public static byte VISCA_PT_POSITION_INQ = 0x12;
        public static byte VISCA_PT_DATASCREEN_INQ = 0x06;
    }

    /// <summary>
    /// Reply status codes, compared against the second reply byte masked with 0xF0. They are all
    /// const so the aggregator can use them as case labels.
    /// </summary>
    public class VISCA_RESPONSE
    {
        // replies
        public const byte VISCA_RESPONSE_CLEAR = 0x40;
        /// <summary>
        /// RESPONSE_CLEAR has the same value as RESPONSE_ACK, so a masked 0x40 is always classified
        /// as Accepted. RESPONSE_ADDRESS (0x30) has no case in the aggregator and leaves a frame
        /// Undefined.
        /// </summary>
        public const byte VISCA_RESPONSE_ADDRESS = 0x30;
        public const byte VISCA_RESPONSE_ACK = 0x40;
        public const byte VISCA_RESPONSE_COMPLETED = 0x50;
        public const byte VISCA_RESPONSE_ERROR = 0x60;
    }

    /// <summary>
    /// Generic values shared by many commands: 0x02 for on or up, 0x03 for off or down, and 0x00
    /// for reset.
    /// </summary>
    public class VISCA_DEFINITIONS
    {
        public static byte VISCA_ON = 0x02;
        public static byte VISCA_OFF = 0x03;
        public static byte VISCA_RESET = 0x00;
        public static byte VISCA_UP = 0x02;
        public static byte VISCA_DOWN = 0x03;
    }
}
