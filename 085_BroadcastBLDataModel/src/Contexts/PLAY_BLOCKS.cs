/*
 * Holds a play block with integer b_time, dur and type, text name and blk_data, and optional
 * runtime_ms and broadcast_id. broadcast_id has no navigation property here, and clocks reach the
 * block through GRID_BLOCKS, whose collection starts empty.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    using System.Collections.Generic;
    
    public partial class PLAY_BLOCKS
    {
        public PLAY_BLOCKS()
        {
            this.GRID_BLOCKS = new HashSet<GRID_BLOCKS>();
        }
    
        public int id { get; set; }
        public int b_time { get; set; }
        public int dur { get; set; }
        public int type { get; set; }
        public string name { get; set; }
        public string blk_data { get; set; }
        public Nullable<int> runtime_ms { get; set; }
        public Nullable<int> broadcast_id { get; set; }
    
        public virtual ICollection<GRID_BLOCKS> GRID_BLOCKS { get; set; }
    }
}
