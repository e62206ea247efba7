/*
 * Builds outgoing VISCA camera packets, one static factory per command or inquiry, each returning
 * a fresh VISCAPacket with no state shared between calls. Each builder creates the packet and
 * calls InitPacket before its first AppendByte, since AppendByte writes at the current Length. It
 * then appends the message-type byte (0x01 for a command, 0x09 for an inquiry), the category byte
 * (0x04 camera, 0x06 pan/tilt, 0x00 in the camera-info inquiry), and the command bytes with any
 * parameters. Numeric settings are mostly split into one nibble per byte, high nibble first.
 * Command is a field set next to the bytes, not read back from them.
 */
namespace Solrovan.ManCamSystem.Objects.Driver
{
    public class VISCAPacketHelper
    {
        /// <summary>
        /// Sets the write position to 1, so the first AppendByte lands at Bytes[1] and no builder
        /// here writes Bytes[0]. Calling it again on a filled packet would make later appends
        /// overwrite from index 1.
        /// </summary>
        static void InitPacket(VISCAPacket packet)
        {
            packet.Length = 1;
        }
        /// <summary>
        /// Writes item at the current Length, then advances it, so Length is always the next free
        /// index and the byte count including index 0. Example: after InitPacket, three appends
        /// fill Bytes[1..3] and leave Length at 4.
        /// </summary>
        public static void AppendByte(VISCAPacket packet, byte item)
        {
            packet.Bytes[packet.Length] = item;
            packet.Length++;
        }

        /// <summary>
        /// Power on sends 0x02 and power off sends 0x03 as the last byte. Any State other than On is
        /// sent as off.
        /// </summary>
        public static VISCAPacket PreparePowerPacket(State power)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_POWER;
            InitPacket(packet);

            // 0x01 marks a command and 0x04 selects the camera category; the power inquiry below
            // uses 0x09 instead.
            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_POWER);
            AppendByte(packet, (byte)(power == State.On ? 0x02 : 0x03));
            return packet;
        }

        /// <summary>
        /// Power-state inquiry with no state byte after the command. It uses the same Command as
        /// PreparePowerPacket, so only Bytes[1] (0x09 here, 0x01 there) tells the two apart.
        /// </summary>
        public static VISCAPacket PrepareGetPowerPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_POWER;
            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_POWER);
            return packet;
        }

        /// <summary>
        /// This is the only builder that does not set Command.
        /// </summary>
        public static VISCAPacket PrepareCameraInfoPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            InitPacket(packet);

            // Category 0x00 with command 0x02 sets this inquiry apart from every other builder
            // here, which use the camera (0x04) or pan/tilt (0x06) category.
            AppendByte(packet, 0x09);
            AppendByte(packet, 0x00);
            AppendByte(packet, 0x02);
            return packet;
        }

        /// <summary>
        /// Home sends only the home code. Every other move type sends the drive code, the pan and
        /// tilt speed bytes, then a horizontal byte followed by a vertical byte, with the stop code
        /// on the axis that should stay still. Command ends as the specific direction code, or the
        /// horizontal stop code for Stop, rather than the drive code.
        /// </summary>
        public static VISCAPacket PrepareMovePacket(CameraMoveType move_type, int pan_speed, int tilt_speed)
        {
            VISCAPacket packet = new VISCAPacket();
            
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x06);
            
            
            if (move_type == CameraMoveType.Home)
            {
                packet.Command = VISCA_COMMANDS.VISCA_PT_HOME;
                AppendByte(packet, VISCA_COMMANDS.VISCA_PT_HOME);
            }
            else
            {
                // Set to the drive code first, so a move type that no case below handles keeps it;
                // such a packet ends right after the two speed bytes.
                packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE;
                AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_PT_DRIVE);
                // Speeds are truncated to their low 8 bits with no range check: 300 (0x12C) is
                // sent as 0x2C, which is 44. Stop still carries these bytes.
                AppendByte(packet, (byte)pan_speed);
                AppendByte(packet, (byte)tilt_speed);

                switch (move_type)
                {
                    case CameraMoveType.Up:
                        // Order is horizontal then vertical, so Up holds the pan axis with the
                        // horizontal stop code and drives tilt upward.
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_STOP);
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_UP);
                        packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_UP;
                        break;
                    case CameraMoveType.Down:
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_STOP);
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_DOWN);
                        packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_DOWN;
                        break;
                    case CameraMoveType.Left:
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_LEFT);
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_STOP);
                        packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_LEFT;
                        break;
                    case CameraMoveType.Right:
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_RIGHT);
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_STOP);
                        packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_RIGHT;
                        break;
                    case CameraMoveType.Stop:
                        // Both axes get stop codes, and the speed bytes above are still sent with
                        // whatever values were passed.
                        packet.Command = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_STOP;
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_STOP);
                        AppendByte(packet, VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_STOP);
                        break;
                }
            }

            return packet;
        }

        /// <summary>
        /// Absolute pan/tilt move: the command, pan speed, tilt speed, then pan and tilt positions
        /// as four nibble bytes each. That is 13 appended bytes, for a final Length of 14.
        /// </summary>
        public static VISCAPacket PrepareSetPanTiltPacket(int pan_speed, int tilt_speed, int pan_position, int tilt_position)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_PT_ABSOLUTE_POSITION;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x06);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_PT_ABSOLUTE_POSITION);


            AppendByte(packet, (byte)pan_speed);
            AppendByte(packet, (byte)tilt_speed);


            // Casting to uint keeps the two's-complement bits of a negative position: -1 becomes
            // 0xFFFFFFFF, and after masking it is sent as 0x0F 0x0F 0x0F 0x0F.
            uint pan = (uint)pan_position;
            uint tilt = (uint)tilt_position;

            // Only the low 16 bits survive, high nibble first, one nibble per byte. 0x1234 is sent
            // as 0x01 0x02 0x03 0x04, while 0x12345 loses its top digit and goes out as 0x02 0x03
            // 0x04 0x05.
            AppendByte(packet, (byte)((pan & 0xf000) >> 12));
            AppendByte(packet, (byte)((pan & 0x0f00) >> 8));
            AppendByte(packet, (byte)((pan & 0x00f0) >> 4));
            AppendByte(packet, (byte)((pan & 0x000f)));

            AppendByte(packet, (byte)((tilt & 0xf000) >> 12));
            AppendByte(packet, (byte)((tilt & 0x0f00) >> 8));
            AppendByte(packet, (byte)((tilt & 0x00f0) >> 4));
            AppendByte(packet, (byte)((tilt & 0x000f)));

            return packet;
        }

        /// <summary>
        /// Position inquiry: the pan/tilt header plus the inquiry code, with no parameters.
        /// </summary>
        public static VISCAPacket PrepareGetPanTiltPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_PT_POSITION_INQ;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x06);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_PT_POSITION_INQ);
            return packet;
        }

        /// <summary>
        /// Differs from PrepareGetPanTiltPacket only in its final byte; both builders set the same
        /// Command.
        /// </summary>
        public static VISCAPacket PrepareGetPanTiltMaxSpeedPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_PT_POSITION_INQ;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x06);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_PT_MAXSPEED_INQ);
            return packet;
        }

        /// <summary>
        /// Continuous zoom: the shared zoom code followed by the direction code, with no speed.
        /// </summary>
        public static VISCAPacket PrepareZomeTelePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_TELE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_TELE);
            return packet;
        }

        public static VISCAPacket PrepareZomeWidePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_WIDE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_WIDE);
            return packet;
        }

        public static VISCAPacket PrepareZomeWideSpeedPacket(int speed)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_WIDE_SPEED;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            // Speed is masked to its low three bits and OR-ed into the direction code, so 9 and 1
            // produce the same byte (9 & 0x07 = 1), and -1 acts as 7.
            AppendByte(packet, (byte)(VISCA_COMMANDS.VISCA_ZOOM_WIDE_SPEED | (speed & 0x07)));
            return packet;
        }

        /// <summary>
        /// Same three-bit speed masking as the wide-speed builder, applied to the tele code.
        /// </summary>
        public static VISCAPacket PrepareZomeTeleSpeedPacket(int speed)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_TELE_SPEED;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)(VISCA_COMMANDS.VISCA_ZOOM_TELE_SPEED | (speed & 0x07)));
            return packet;
        }

        /// <summary>
        /// Stops continuous zoom, with the same layout as the tele and wide packets.
        /// </summary>
        public static VISCAPacket PrepareZomeStopPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_STOP;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_STOP);
            return packet;
        }

        /// <summary>
        /// Direct zoom position: the value code followed by four nibble bytes of zoom's low 16
        /// bits, high first. For example, 0x4000 goes out as 0x04 0x00 0x00 0x00. Masking the int
        /// directly gives the same bits as the uint cast in the pan/tilt builder.
        /// </summary>
        public static VISCAPacket PrepareZomePacket(int zoom)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_VALUE);

            AppendByte(packet, (byte)((zoom & 0xf000) >> 12));
            AppendByte(packet, (byte)((zoom & 0x0f00) >> 8));
            AppendByte(packet, (byte)((zoom & 0x00f0) >> 4));
            AppendByte(packet, (byte)(zoom & 0x000f));
            return packet;
        }

        /// <summary>
        /// Produces the same bytes and Command as PrepareZomeWidePacket.
        /// </summary>
        public static VISCAPacket PrepareZoomWidePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_WIDE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_WIDE);
            return packet;
        }

        /// <summary>
        /// Produces the same bytes and Command as PrepareZomeTelePacket.
        /// </summary>
        public static VISCAPacket PrepareZoomTelePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_TELE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_TELE);
            return packet;
        }

        /// <summary>
        /// Zoom-position inquiry. It shares Command with PrepareZomePacket, so Bytes[1] is what
        /// tells the inquiry from the set.
        /// </summary>
        public static VISCAPacket PrepareGetZoomValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_ZOOM_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_ZOOM_VALUE);
            return packet;
        }
        /// <summary>
        /// Auto and Manual send the auto-focus code plus an on or off byte; Up, Down and Stop send
        /// the focus code plus far, near or stop. Command is set only inside a case, so an unlisted
        /// value leaves Command untouched by this method and the packet ends after the two header
        /// bytes.
        /// </summary>
        public static VISCAPacket PrepareFocusPacket(CameraFocusType focusType)
        {
            VISCAPacket packet = new VISCAPacket();
            InitPacket(packet);
            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            switch (focusType)
            {
                case CameraFocusType.Auto:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_AUTO);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_AUTO_ON);
                    packet.Command = VISCA_COMMANDS.VISCA_FOCUS_AUTO_ON;
                    break;
                case CameraFocusType.Manual:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_AUTO);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_AUTO_OFF);
                    packet.Command = VISCA_COMMANDS.VISCA_FOCUS_AUTO_OFF;
                    break;
                // Up maps to focusing far and Down to focusing near.
                case CameraFocusType.Up:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_FAR);
                    packet.Command = VISCA_COMMANDS.VISCA_FOCUS_FAR;
                    break;
                case CameraFocusType.Down:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_NEAR);
                    packet.Command = VISCA_COMMANDS.VISCA_FOCUS_NEAR;
                    break;
                case CameraFocusType.Stop:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_STOP);
                    packet.Command = VISCA_COMMANDS.VISCA_FOCUS_STOP;
                    break;
            }
            return packet;
        }

        /// <summary>
        /// Same four-nibble encoding as the zoom value builder: the low 16 bits of focus, high
        /// nibble first.
        /// </summary>
        public static VISCAPacket PrepareFocusValuePacket(int focus)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_FOCUS_VALUE;

            InitPacket(packet);
            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_VALUE);

            AppendByte(packet, (byte)((focus & 0xf000) >> 12));
            AppendByte(packet, (byte)((focus & 0x0f00) >> 8));
            AppendByte(packet, (byte)((focus & 0x00f0) >> 4));
            AppendByte(packet, (byte)(focus & 0x000f));
            return packet;
        }

        /// <summary>
        /// Inquiry for the current focus mode, with no parameters.
        /// </summary>
        public static VISCAPacket PrepareGetFocusModePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_FOCUS_MODE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_MODE);
            return packet;
        }

        public static VISCAPacket PrepareGetFocusValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_FOCUS_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS_VALUE);
            return packet;
        }

        /// <summary>
        /// Speed is masked to three bits and OR-ed into the far-speed code after the shared focus
        /// code, as in the zoom speed builders.
        /// </summary>
        public static VISCAPacket PrepareFocusFarSpeedPacket(int speed)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_FOCUS_FAR_SPEED;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS);
            AppendByte(packet, (byte)(VISCA_COMMANDS.VISCA_FOCUS_FAR_SPEED | (speed & 0x07)));
            return packet;
        }
        /// <summary>
        /// Mirror of the far-speed builder, using the near-speed code.
        /// </summary>
        public static VISCAPacket PrepareFocusNearSpeedPacket(int speed)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_FOCUS_NEAR_SPEED;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_FOCUS);
            AppendByte(packet, (byte)(VISCA_COMMANDS.VISCA_FOCUS_NEAR_SPEED | (speed & 0x07)));
            return packet;
        }

        /// <summary>
        /// Auto and Manual switch the auto-exposure mode rather than the iris, and send the same
        /// bytes as PrepareStateModePacket. Up and Down step the iris using the shared up/down
        /// definitions. Command is VISCA_IRIS for every case.
        /// </summary>
        public static VISCAPacket PrepareIrisPacket(CameraIrisType irisType)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS;
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            switch (irisType)
            {
                case CameraIrisType.Auto:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP_FULL_AUTO);
                    break;
                case CameraIrisType.Manual:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP_MANUAL);
                    break;
                case CameraIrisType.Up:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_IRIS);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_UP);
                    break;
                case CameraIrisType.Down:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_IRIS);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_DOWN);
                    break;
            }
            return packet;
        }

        /// <summary>
        /// Sends the low 16 bits of iris as four nibble bytes, high first, like the other value
        /// setters.
        /// </summary>
        public static VISCAPacket PrepareIrisValuePacket(int iris)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_IRIS_VALUE);
            AppendByte(packet, (byte)((iris & 0xf000) >> 12));
            AppendByte(packet, (byte)((iris & 0x0f00) >> 8));
            AppendByte(packet, (byte)((iris & 0x00f0) >> 4));
            AppendByte(packet, (byte)(iris & 0x000f));
            return packet;
        }

        public static VISCAPacket PrepareGetIrisValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_IRIS_VALUE);
            return packet;
        }

        public static VISCAPacket PrepareIrisResetPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_IRIS);
            // VISCA_RESET is sent as the only byte after the iris command, with no nibble
            // data.
            AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_RESET);
            return packet;
        }

        /// <summary>
        /// Sends the aperture value code, while Command holds the plain aperture code. The low 16
        /// bits follow in four nibble bytes.
        /// </summary>
        public static VISCAPacket PrepareApertureValuePacket(int aperture)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_APERTURE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_APERTURE_VALUE);
            AppendByte(packet, (byte)((aperture & 0xf000) >> 12));
            AppendByte(packet, (byte)((aperture & 0x0f00) >> 8));
            AppendByte(packet, (byte)((aperture & 0x00f0) >> 4));
            AppendByte(packet, (byte)(aperture & 0x000f));
            return packet;
        }

        /// <summary>
        /// Sends the aperture code plus the reset definition, following the same pattern as
        /// PrepareIrisResetPacket.
        /// </summary>
        public static VISCAPacket PrepareApertureResetPacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_APERTURE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_APERTURE);
            AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_RESET);
            return packet;
        }
        /// <summary>
        /// Aperture-value inquiry, with no parameters.
        /// </summary>
        public static VISCAPacket PrepareGetApertureValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_APERTURE_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_APERTURE_VALUE);
            return packet;
        }
        /// <summary>
        /// Switches auto-exposure between full auto and manual. This method never sets Command, and
        /// any other StateMode leaves only the two header bytes.
        /// </summary>
        public static VISCAPacket PrepareStateModePacket(StateMode state_mode)
        {
            VISCAPacket packet = new VISCAPacket();
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            switch (state_mode)
            {
                case StateMode.Auto:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP_FULL_AUTO);
                    break;
                case StateMode.Manual:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_AUTO_EXP_MANUAL);
                    break;
            }
            return packet;
        }

        /// <summary>
        /// Only Up and Down are handled, both stepping the shutter with the shared up/down
        /// definitions; other values leave just the header. Command is VISCA_IRIS here, as in the
        /// gain, color-temperature and white-balance step builders.
        /// </summary>
        public static VISCAPacket PrepareShutterPacket(CameraShutterType shutterType)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS;
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            switch (shutterType)
            {
                case CameraShutterType.Up:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_SHUTTER);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_UP);
                    break;
                case CameraShutterType.Down:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_SHUTTER);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_DOWN);
                    break;
            }
            return packet;
        }
        public static VISCAPacket PrepareGetShutterValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_SHUTTER_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_SHUTTER_VALUE);
            return packet;
        }
        /// <summary>
        /// Sends the low 16 bits of shutter as four nibble bytes, high first.
        /// </summary>
        public static VISCAPacket PrepareShutterValuePacket(int shutter)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_SHUTTER_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_SHUTTER_VALUE);
            AppendByte(packet, (byte)((shutter & 0xf000) >> 12));
            AppendByte(packet, (byte)((shutter & 0x0f00) >> 8));
            AppendByte(packet, (byte)((shutter & 0x00f0) >> 4));
            AppendByte(packet, (byte)(shutter & 0x000f));
            return packet;
        }

        /// <summary>
        /// Only Up and Down are handled, stepping gain; any other value leaves just the two header
        /// bytes.
        /// </summary>
        public static VISCAPacket PrepareGainPacket(CameraGainType gainType)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS;
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            switch (gainType)
            {
                case CameraGainType.Up:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_GAIN);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_UP);
                    break;
                case CameraGainType.Down:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_GAIN);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_DOWN);
                    break;
            }
            return packet;
        }
        public static VISCAPacket PrepareGetGainValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_GAIN_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_GAIN_VALUE);
            return packet;
        }
        /// <summary>
        /// Sends the low 16 bits of gain as four nibble bytes, high first.
        /// </summary>
        public static VISCAPacket PrepareGainValuePacket(int gain)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_GAIN_VALUE;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_GAIN_VALUE);
            AppendByte(packet, (byte)((gain & 0xf000) >> 12));
            AppendByte(packet, (byte)((gain & 0x0f00) >> 8));
            AppendByte(packet, (byte)((gain & 0x00f0) >> 4));
            AppendByte(packet, (byte)(gain & 0x000f));
            return packet;
        }

        /// <summary>
        /// Steps color temperature up or down, or sends a single fixed byte for each of the two
        /// presets. PrepareWhiteBalancePacket instead sends two bytes per preset. Auto and Manual
        /// are not handled here and leave only the header.
        /// </summary>
        public static VISCAPacket PrepareColorTempPacket(CameraWhiteBalanceType wbType)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS;
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            switch (wbType)
            {
                case CameraWhiteBalanceType.High:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_UP);
                    break;
                case CameraWhiteBalanceType.Low:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_DOWN);
                    break;
                case CameraWhiteBalanceType.P3200K:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, 0x11);
                    break;
                case CameraWhiteBalanceType.P5600K:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, 0x39);
                    break;
            }
            return packet;
        }
        
        public static VISCAPacket PrepareGetColorTempValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_WB_COLOR_TEMP;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
            return packet;
        }

        /// <summary>
        /// Only two nibble bytes are sent, so bits above the low 8 are dropped: 0x2A goes out as
        /// 0x02 0x0A, and 0x12A yields the same bytes.
        /// </summary>
        public static VISCAPacket PrepareColorTempValuePacket(int color_temp)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_WB_COLOR_TEMP;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);          
            AppendByte(packet, (byte)((color_temp & 0x00f0) >> 4));
            AppendByte(packet, (byte)(color_temp & 0x000f));
            return packet;
        }

        /// <summary>
        /// Auto and Manual set the white-balance mode, with Manual using the color-temperature code
        /// as its mode byte. High, Low and the presets act on color temperature directly, and each
        /// preset is sent as two bytes.
        /// </summary>
        public static VISCAPacket PrepareWhiteBalancePacket(CameraWhiteBalanceType wbType)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_IRIS;
            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);

            //Default VISCA commands are VISCA_WB for Auto/Manual and
            //VISCA_WB_COLOR_TEMP for color temp switching.

            switch (wbType)
            {
                case CameraWhiteBalanceType.Auto:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_AUTO);
                    break;
                case CameraWhiteBalanceType.Manual:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB);
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    break;
                case CameraWhiteBalanceType.High:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_UP);
                    break;
                case CameraWhiteBalanceType.Low:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, (byte)VISCA_DEFINITIONS.VISCA_DOWN);
                    break;
                case CameraWhiteBalanceType.P3200K:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, 0x00);
                    AppendByte(packet, 0x07);
                    break;
                case CameraWhiteBalanceType.P5600K:
                    AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
                    AppendByte(packet, 0x01);
                    AppendByte(packet, 0x0d);
                    break;
            }
            return packet;
        }

        /// <summary>
        /// Inquiry for the white-balance mode, with no parameters.
        /// </summary>
        public static VISCAPacket PrepareGetWhiteBalanceValuePacket()
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_WB;

            InitPacket(packet);

            AppendByte(packet, 0x09);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB);
            return packet;
        }

        /// <summary>
        /// Sends value as one raw byte, keeping only its low 8 bits (0x105 becomes 0x05). Unlike
        /// the other value setters, it does no nibble split.
        /// </summary>
        public static VISCAPacket PrepareWhiteBalanceValuePacket(int value)
        {
            VISCAPacket packet = new VISCAPacket();
            packet.Command = VISCA_COMMANDS.VISCA_WB;

            InitPacket(packet);

            AppendByte(packet, 0x01);
            AppendByte(packet, 0x04);
            AppendByte(packet, (byte)VISCA_COMMANDS.VISCA_WB);
            AppendByte(packet, (byte)value);
            return packet;
        }
    }
}
