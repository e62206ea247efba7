namespace VisualRadioPlugin.Drivers.Visca
{
    /// <summary>
    /// Builds the driver's command (01) and inquiry (09) packets: type, category, command byte and
    /// its arguments. ViscaPacket.Prepare adds the address byte and the 0xFF terminator when the
    /// explorer sends it. Positions and values go as four nibbles, most significant first.
    /// </summary>
    public static class ViscaPacketHelper
    {
        public static ViscaPacket PrepareMovePacket(CameraMoveType move_type, int pan_speed, int tilt_speed)
        {
            if (move_type == CameraMoveType.Home)
                return Build(VISCA_FORMATTING.VISCA_COMMAND, VISCA_FORMATTING.VISCA_CATEGORY_PAN_TILTER, VISCA_COMMANDS.VISCA_PT_HOME);

            byte horizontal = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_STOP;
            byte vertical = VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_STOP;
            switch (move_type)
            {
                case CameraMoveType.Up:
                    vertical = VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_UP;
                    break;
                case CameraMoveType.Down:
                    vertical = VISCA_COMMANDS.VISCA_PT_DRIVE_VERT_DOWN;
                    break;
                case CameraMoveType.Left:
                    horizontal = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_LEFT;
                    break;
                case CameraMoveType.Right:
                    horizontal = VISCA_COMMANDS.VISCA_PT_DRIVE_HORIZ_RIGHT;
                    break;
            }

            return Build(VISCA_FORMATTING.VISCA_COMMAND, VISCA_FORMATTING.VISCA_CATEGORY_PAN_TILTER, VISCA_COMMANDS.VISCA_PT_DRIVE,
                (byte)pan_speed, (byte)tilt_speed, horizontal, vertical);
        }

        public static ViscaPacket PrepareSetPanTiltPacket(int pan_speed, int tilt_speed, int pan_position, int tilt_position)
        {
            var packet = Build(VISCA_FORMATTING.VISCA_COMMAND, VISCA_FORMATTING.VISCA_CATEGORY_PAN_TILTER, VISCA_COMMANDS.VISCA_PT_ABSOLUTE_POSITION,
                (byte)pan_speed, (byte)tilt_speed);
            AppendNibbles(packet, pan_position);
            AppendNibbles(packet, tilt_position);
            return packet;
        }

        public static ViscaPacket PrepareGetPanTiltPacket()
        {
            return Build(VISCA_FORMATTING.VISCA_INQUIRY, VISCA_FORMATTING.VISCA_CATEGORY_PAN_TILTER, VISCA_COMMANDS.VISCA_PT_POSITION_INQ);
        }

        public static ViscaPacket PrepareZoomTeleSpeedPacket(int speed)
        {
            return Command(VISCA_COMMANDS.VISCA_ZOOM, (byte)(VISCA_COMMANDS.VISCA_ZOOM_TELE_SPEED | (speed & 0x07)));
        }

        public static ViscaPacket PrepareZoomWideSpeedPacket(int speed)
        {
            return Command(VISCA_COMMANDS.VISCA_ZOOM, (byte)(VISCA_COMMANDS.VISCA_ZOOM_WIDE_SPEED | (speed & 0x07)));
        }

        public static ViscaPacket PrepareZoomStopPacket()
        {
            return Command(VISCA_COMMANDS.VISCA_ZOOM, VISCA_COMMANDS.VISCA_ZOOM_STOP);
        }

        public static ViscaPacket PrepareZoomValuePacket(int zoom)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_ZOOM_VALUE, zoom);
        }

        public static ViscaPacket PrepareGetZoomValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_ZOOM_VALUE);
        }

        public static ViscaPacket PrepareFocusModePacket(bool auto)
        {
            return Command(VISCA_COMMANDS.VISCA_FOCUS_AUTO, auto ? VISCA_COMMANDS.VISCA_FOCUS_AUTO_ON : VISCA_COMMANDS.VISCA_FOCUS_AUTO_OFF);
        }

        public static ViscaPacket PrepareFocusStopPacket()
        {
            return Command(VISCA_COMMANDS.VISCA_FOCUS, VISCA_COMMANDS.VISCA_FOCUS_STOP);
        }

        public static ViscaPacket PrepareFocusFarSpeedPacket(int speed)
        {
            return Command(VISCA_COMMANDS.VISCA_FOCUS, (byte)(VISCA_COMMANDS.VISCA_FOCUS_FAR_SPEED | (speed & 0x07)));
        }

        public static ViscaPacket PrepareFocusNearSpeedPacket(int speed)
        {
            return Command(VISCA_COMMANDS.VISCA_FOCUS, (byte)(VISCA_COMMANDS.VISCA_FOCUS_NEAR_SPEED | (speed & 0x07)));
        }

        public static ViscaPacket PrepareFocusValuePacket(int focus)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_FOCUS_VALUE, focus);
        }

        public static ViscaPacket PrepareGetFocusModePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_FOCUS_MODE);
        }

        public static ViscaPacket PrepareGetFocusValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_FOCUS_VALUE);
        }

        public static ViscaPacket PrepareIrisPacket(CameraIrisType iris_type)
        {
            return Command(VISCA_COMMANDS.VISCA_IRIS, iris_type == CameraIrisType.Up ? VISCA_DEFINITIONS.VISCA_UP : VISCA_DEFINITIONS.VISCA_DOWN);
        }

        public static ViscaPacket PrepareIrisValuePacket(int iris)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_IRIS_VALUE, iris);
        }

        public static ViscaPacket PrepareGetIrisValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_IRIS_VALUE);
        }

        public static ViscaPacket PrepareIrisPriorityPacket()
        {
            return Command(VISCA_COMMANDS.VISCA_AUTO_EXP, VISCA_COMMANDS.VISCA_AUTO_EXP_IRIS_PRIORITY);
        }

        public static ViscaPacket PrepareShutterPacket(CameraShutterType shutter_type)
        {
            return Command(VISCA_COMMANDS.VISCA_SHUTTER, shutter_type == CameraShutterType.Up ? VISCA_DEFINITIONS.VISCA_UP : VISCA_DEFINITIONS.VISCA_DOWN);
        }

        public static ViscaPacket PrepareShutterValuePacket(int shutter)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_SHUTTER_VALUE, shutter);
        }

        public static ViscaPacket PrepareGetShutterValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_SHUTTER_VALUE);
        }

        public static ViscaPacket PrepareShutterPriorityPacket()
        {
            return Command(VISCA_COMMANDS.VISCA_AUTO_EXP, VISCA_COMMANDS.VISCA_AUTO_EXP_SHUTTER_PRIORITY);
        }

        public static ViscaPacket PrepareGainPacket(CameraGainType gain_type)
        {
            return Command(VISCA_COMMANDS.VISCA_GAIN, gain_type == CameraGainType.Up ? VISCA_DEFINITIONS.VISCA_UP : VISCA_DEFINITIONS.VISCA_DOWN);
        }

        public static ViscaPacket PrepareGainValuePacket(int gain)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_GAIN_VALUE, gain);
        }

        public static ViscaPacket PrepareGetGainValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_GAIN_VALUE);
        }

        /// <summary>
        /// Auto is full auto exposure, Manual is manual exposure.
        /// </summary>
        public static ViscaPacket PrepareStateModePacket(StateMode state_mode)
        {
            return Command(VISCA_COMMANDS.VISCA_AUTO_EXP, state_mode == StateMode.Auto ? VISCA_COMMANDS.VISCA_AUTO_EXP_FULL_AUTO : VISCA_COMMANDS.VISCA_AUTO_EXP_MANUAL);
        }

        public static ViscaPacket PrepareGetStateModePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_AUTO_EXP);
        }

        public static ViscaPacket PrepareWhiteBalanceModePacket(CameraWhiteBalanceType wb_type)
        {
            byte mode = VISCA_COMMANDS.VISCA_WB_AUTO;
            switch (wb_type)
            {
                case CameraWhiteBalanceType.Indoor:
                    mode = VISCA_COMMANDS.VISCA_WB_INDOOR;
                    break;
                case CameraWhiteBalanceType.Outdoor:
                    mode = VISCA_COMMANDS.VISCA_WB_OUTDOOR;
                    break;
                case CameraWhiteBalanceType.Manual:
                    mode = VISCA_COMMANDS.VISCA_WB_MANUAL;
                    break;
                case CameraWhiteBalanceType.ColorTemperature:
                    mode = VISCA_COMMANDS.VISCA_WB_COLOR_TEMPERATURE;
                    break;
            }

            return Command(VISCA_COMMANDS.VISCA_WB, mode);
        }

        public static ViscaPacket PrepareGetWhiteBalanceModePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_WB);
        }

        /// <summary>
        /// Steps the red (RGainUp, RGainDown) or the blue gain (BGainUp, BGainDown) one up or down.
        /// </summary>
        public static ViscaPacket PrepareColorTempPacket(CameraWhiteBalanceType wb_type)
        {
            var red = wb_type == CameraWhiteBalanceType.RGainUp || wb_type == CameraWhiteBalanceType.RGainDown;
            var up = wb_type == CameraWhiteBalanceType.RGainUp || wb_type == CameraWhiteBalanceType.BGainUp;
            return Command(red ? VISCA_COMMANDS.VISCA_RGAIN : VISCA_COMMANDS.VISCA_BGAIN, up ? VISCA_DEFINITIONS.VISCA_UP : VISCA_DEFINITIONS.VISCA_DOWN);
        }

        /// <summary>
        /// Only the low 8 bits are sent, as two nibbles.
        /// </summary>
        public static ViscaPacket PrepareColorTempValuePacket(int color_temp)
        {
            return Command(VISCA_COMMANDS.VISCA_WB_COLOR_TEMP, (byte)((color_temp & 0x00f0) >> 4), (byte)(color_temp & 0x000f));
        }

        public static ViscaPacket PrepareGetColorTempValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_WB_COLOR_TEMP);
        }

        public static ViscaPacket PrepareRedGainValuePacket(int value)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_RGAIN_VALUE, value);
        }

        public static ViscaPacket PrepareBlueGainValuePacket(int value)
        {
            return ValueCommand(VISCA_COMMANDS.VISCA_BGAIN_VALUE, value);
        }

        public static ViscaPacket PrepareGetRedGainValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_RGAIN_VALUE);
        }

        public static ViscaPacket PrepareGetBlueGainValuePacket()
        {
            return Inquiry(VISCA_COMMANDS.VISCA_BGAIN_VALUE);
        }

        private static ViscaPacket Command(byte command, params byte[] args)
        {
            return Build(VISCA_FORMATTING.VISCA_COMMAND, VISCA_FORMATTING.VISCA_CATEGORY_CAMERA1, command, args);
        }

        private static ViscaPacket ValueCommand(byte command, int value)
        {
            var packet = Command(command);
            AppendNibbles(packet, value);
            return packet;
        }

        private static ViscaPacket Inquiry(byte command)
        {
            return Build(VISCA_FORMATTING.VISCA_INQUIRY, VISCA_FORMATTING.VISCA_CATEGORY_CAMERA1, command);
        }

        private static ViscaPacket Build(VISCA_FORMATTING visca_type, VISCA_FORMATTING visca_category, byte command, params byte[] args)
        {
            var packet = new ViscaPacket(visca_type, visca_category, command);
            packet.AppendByte(command);
            foreach (var arg in args)
                packet.AppendByte(arg);
            return packet;
        }

        /// <summary>
        /// The low 16 bits as four nibbles, e.g. 0x1234 as 01 02 03 04 (-1 as 0F 0F 0F 0F).
        /// </summary>
        private static void AppendNibbles(ViscaPacket packet, int value)
        {
            packet.AppendByte((byte)((value & 0xf000) >> 12));
            packet.AppendByte((byte)((value & 0x0f00) >> 8));
            packet.AppendByte((byte)((value & 0x00f0) >> 4));
            packet.AppendByte((byte)(value & 0x000f));
        }
    }
}
