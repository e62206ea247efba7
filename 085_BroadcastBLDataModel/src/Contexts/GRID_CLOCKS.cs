/*
 * Holds a named clock, optionally tied to a network. Its play blocks are reached through
 * GRID_BLOCKS and its placements in grid days through GRID_CLOCK_POS, and both collections start
 * empty on a new instance.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    using System.Collections.Generic;
    
    public partial class GRID_CLOCKS
    {
        public GRID_CLOCKS()
        {
            this.GRID_BLOCKS = new HashSet<GRID_BLOCKS>();
            this.GRID_CLOCK_POS = new HashSet<GRID_CLOCK_POS>();
        }
    
        public int id { get; set; }
        public string name { get; set; }
        public Nullable<int> sch_id { get; set; }
        public Nullable<int> network_id { get; set; }
    
        public virtual ICollection<GRID_BLOCKS> GRID_BLOCKS { get; set; }
        public virtual ICollection<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
        public virtual NETWORKS NETWORKS { get; set; }
    }
}
