/*
 * Data row for a named grid with an optional start date, schedule and network, and it owns a set
 * of GRID_DAYS rows. The constructor creates that set empty rather than leaving it null.
 */
using System;
using System.Collections.Generic;

namespace MediaIntegration.BL.DataModels
{
    public class GRIDS
    {
        public GRIDS()
        {
            GRID_DAYS = new HashSet<GRID_DAYS>();
        }

        public int id { get; set; }
        public DateTime? bdate { get; set; }
        public string name { get; set; }
        public int? schedule_id { get; set; }
        public int? network_id { get; set; }
        public byte[] stamp { get; set; }
        public DateTime? last_changed_dt { get; set; }
        public virtual NETWORKS network_ { get; set; }
        public virtual SCHEDULES schedule_ { get; set; }
        public virtual ICollection<GRID_DAYS> GRID_DAYS { get; set; }
    }
}
