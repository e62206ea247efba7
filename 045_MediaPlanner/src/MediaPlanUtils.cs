using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    /// <summary>
    /// Helpers on media plan blocks.
    /// </summary>
    public static class MediaPlanUtils
    {
        /// <summary>
        /// The time in milliseconds that the network's static block (set in seconds in the
        /// options) takes in every block; 0 for a network with none.
        /// </summary>
        public static int GetStaticBlockValue(int networkId, List<StaticBlock> staticBlocks)
        {
            StaticBlock staticBlock = staticBlocks.Find(x => x.NetworkId == networkId);
            return staticBlock != null ? staticBlock.StaticOffsetValue * 1000 : 0;
        }
    }
}
