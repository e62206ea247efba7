using System;

namespace D23API
{
    /// <summary>
    /// Bit flags stored as uint. Bit 0x2 is not assigned.
    /// </summary>
    [Flags]
    public enum BlockFlags : uint
    {
        BF_NONE                      = 0x00000000,
        BF_NOLATE                    = 0x00000001,
        BF_NOEARL                    = 0x00000004,
        BF_SPLIT_BLK                 = 0x00000008,
        BF_SPLIT_PH                  = 0x00000010,
        BF_TIME_FIX                  = 0x00000020,
        BF_AUTO_BLOCK                = 0x00000040,
        BF_INSIDE_PROGRAM            = 0x00000080,
        BF_MANUAL_LOAD               = 0x00000100,
        BF_MUS_OVERPLAN              = 0x00000200,
        BF_EXT_BLK_CMD_ON_START      = 0x00000400,
        BF_EXT_BLK_CMD_ON_STOP       = 0x00000800,
        BF_EXT_BLK_CMD_ON_OUTRO      = 0x00001000,
        /// <summary>
        /// Composite of all three external block command bits; any one of them overlaps this value.
        /// </summary>
        BF_EXT_BLK_CMD               = (BF_EXT_BLK_CMD_ON_START | BF_EXT_BLK_CMD_ON_STOP | BF_EXT_BLK_CMD_ON_OUTRO),
        BF_ETIME_FIX                 = 0x00002000,
        BF_NTIME_FIX                 = 0x00004000,
        /// <summary>
        /// Mask of the timing-related bits. Test it as (flags &amp; BF_TIME_MASK) rather than by
        /// equality.
        /// </summary>
        BF_TIME_MASK                 = (BF_NOLATE | BF_NOEARL | BF_SPLIT_BLK | BF_SPLIT_PH | BF_TIME_FIX | BF_ETIME_FIX | BF_NTIME_FIX),
        BF_AUTO_CALC_TIME            = 0x00008000,
        BF_REGIONAL                  = 0x00010000,
        BF_MAIN_IN_REGION            = 0x00020000,
        BF_DISABLE_UPDATE_REGION     = 0x00040000,

        // Names 038 (D3API.Common.ScheduleBlockHelper) uses. The precision flags are the
        // not-late/not-early and split bits; the three fixed-time modes are the three time-fix
        // bits of BF_TIME_MASK (the plain one for the default mode, every hour).
        FIX_TIME_NOT_LATER           = BF_NOLATE,
        FIX_TIME_NOT_EARLIER         = BF_NOEARL,
        FIX_CUT_BLOCKS               = BF_SPLIT_BLK,
        FIX_CUT_PHRASES              = BF_SPLIT_PH,
        BF_FIX_TIME_EVERY_HOUR       = BF_TIME_FIX,
        BF_FIX_TIME_ON_RADIO_AUTO    = BF_ETIME_FIX,
        BF_FIX_TIME_ON_INTERVAL      = BF_NTIME_FIX,
    }

    /// <summary>
    /// A separate flag set from BlockFlags. Its split bits have different values, so do not mix the
    /// two enums.
    /// </summary>
    [Flags]
    public enum BlockRetrFlags : uint
    {
        BRF_NONE                     = 0x0000,
        BRF_DTMF_ONLY                = 0x0004,  // Ждать только DTMF сигнал для продолжения работы блока после команды "Ждать".
        BRF_SKIP_FIRST_ON_DTMF       = 0x0008,  // Ждать первого попадания на DTMF сигнал в начале блока.
        BRF_RETR                     = 0x0010,  // Повторять ролик заполнения интервала.
        BRF_IGNORE_X_CMD             = 0x0020,  // Игнорировать метки об остановки при воспроизведении, использовать только для внешних до/после блоков.
        /// <summary>
        /// Uses the same name as BlockFlags.BF_SPLIT_BLK but is 0x40, not 0x08.
        /// </summary>
        BRF_SPLIT_BLK                = 0x0040,
        BRF_SPLIT_PH                 = 0x0080,
        BRF_SPLIT_MUS                = 0x0100,

        // Names 038 (D3API.Common.ScheduleBlockHelper) uses. The cut flags are the split bits.
        CUT_BLOCKS                   = BRF_SPLIT_BLK,
        CUT_PHRASES                  = BRF_SPLIT_PH,
        CUT_MUSIC                    = BRF_SPLIT_MUS,
        // No bit above has these meanings; their values are not known from the tree, so they
        // take bits this enum leaves unassigned.
        START_BY_COMMAND_ONLY        = 0x0001,
        SKIP_FIRST_JINGLE            = 0x0002,
        NOT_START_BY_X_PLAYER        = 0x0200,
    }
}
