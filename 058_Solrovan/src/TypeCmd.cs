using System;

namespace Solrovan
{
    /// <summary>
    /// Command bits of a media item in a schedule block (IMediaElem.Cmd), stored as int in the
    /// native element. The bit values are not known from the tree.
    /// </summary>
    [Flags]
    public enum TypeCmd
    {
        /// <summary>
        /// The item has a fixed (played) start time, valid when StartTime is not negative.
        /// </summary>
        PLCMD_FIX_TIME = 0x00000001,
        c_Event = PLCMD_FIX_TIME,
        PLCMD_SKIP = 0x00000002,
        /// <summary>
        /// The item ends its block (037 leaves such items out of a player's queue).
        /// </summary>
        ENDBLOCK = 0x00000004,
        /// <summary>
        /// No command bit set.
        /// </summary>
        EMPTY = 0,
    }
}
