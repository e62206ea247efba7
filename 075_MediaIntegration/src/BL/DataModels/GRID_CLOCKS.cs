/*
 * Data row for a named clock that can be tied to a schedule and a network. It owns the GRID_BLOCKS
 * rows holding its play blocks and the GRID_CLOCK_POS rows placing it on grid days, and both sets
 * start empty.
 */
using System.Collections.Generic;

namespace MediaIntegration.BL.DataModels
{
    public class GRID_CLOCKS
    {
        public GRID_CLOCKS()
        {
            GRID_BLOCKS = new HashSet<GRID_BLOCKS>();
            GRID_CLOCK_POS = new HashSet<GRID_CLOCK_POS>();
        }

        public int id { get; set; }
        public string name { get; set; }
        public int? sch_id { get; set; }
        public int? network_id { get; set; }
        public byte[] stamp { get; set; }
        public virtual NETWORKS network_ { get; set; }
        public virtual SCHEDULES sch_ { get; set; }
        public virtual ICollection<GRID_BLOCKS> GRID_BLOCKS { get; set; }
        public virtual ICollection<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
    }
}
