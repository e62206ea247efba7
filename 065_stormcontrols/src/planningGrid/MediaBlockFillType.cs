using System;

namespace storm.controls.planningGrid
{
    /// <summary>
    /// Background of an ad block cell. Flags, as the planner ORs Weekend onto a fill state (a
    /// combined value is drawn as Empty). The second name of a value is the planner's spelling.
    /// </summary>
    [Flags]
    public enum MediaBlockFillType
    {
        /// <summary>A block without spots.</summary>
        Empty = 0,
        Clean = Empty,
        /// <summary>Spots, with time left.</summary>
        Partial = 1,
        Fill = Partial,
        /// <summary>Spots filling the block or running over.</summary>
        Full = 2,
        Overflow = Full,
        /// <summary>No block in the cell.</summary>
        NoBlock = 4,
        Doesnotmatch = NoBlock,
        /// <summary>A block that cannot be used.</summary>
        FailBlock = 8,
        BlockInaccessible = FailBlock,
        /// <summary>A closed day.</summary>
        Closed = 16,
        CloseDay = Closed,
        /// <summary>Saturday or Sunday.</summary>
        Weekend = 32,
        MarkStartSat_Sun = Weekend,
        BroadcateEmpty = 64,
        BroadcastPartial = 128,
        BroadcastNone = 256
    }
}
