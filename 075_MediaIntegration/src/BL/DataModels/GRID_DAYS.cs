/*
 * Entity for a day row of a grid: it belongs to one GRIDS record and holds a set of GRID_CLOCK_POS
 * records, with four optional integer columns that stay null when unset.
 */
using System;
using System.Collections.Generic;

namespace MediaIntegration.BL.DataModels
{
    public class GRID_DAYS
    {
        public GRID_DAYS()
        {
            // Starts the collection empty, so clock positions can be added to a new row without a
            // null check.
            this.GRID_CLOCK_POS = new HashSet<GRID_CLOCK_POS>();
        }

        public int id { get; set; }
        public int grid_id { get; set; }
        public Nullable<int> week_day { get; set; }
        public Nullable<int> month_num { get; set; }
        public Nullable<int> month_day { get; set; }
        public Nullable<int> week { get; set; }
        public byte[] stamp { get; set; }
    
        public virtual GRIDS grid_ { get; set; }
        public virtual ICollection<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
    }
}
