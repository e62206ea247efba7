/*
 * Play block entity with required integer columns b_time, dur and type, optional runtime_ms and
 * broadcast_id, and the GRID_BLOCKS rows that refer to it.
 */
using System;
using System.Collections.Generic;

namespace MediaIntegration.BL.DataModels
{
    public class PLAY_BLOCKS
    {
        public PLAY_BLOCKS()
        {
            // Starts empty so grid blocks can be attached without a null check.
            this.GRID_BLOCKS = new HashSet<GRID_BLOCKS>();
        }

        public int id { get; set; }
        public int b_time { get; set; }
        public int dur { get; set; }
        public int type { get; set; }
        public string name { get; set; }
        public Nullable<int> runtime_ms { get; set; }
        public Nullable<int> broadcast_id { get; set; }
        public byte[] stamp { get; set; }
    
        public virtual ICollection<GRID_BLOCKS> GRID_BLOCKS { get; set; }
    }
}
