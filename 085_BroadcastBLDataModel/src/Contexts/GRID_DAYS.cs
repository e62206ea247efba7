/*
 * Holds one day rule of a grid, using the same four optional selectors as BROADCAST_TEMPLATES
 * (week_day, month_num, month_day, week). Its GRID_CLOCK_POS rows, empty on a new instance, assign
 * clocks to hours.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    using System.Collections.Generic;
    
    public partial class GRID_DAYS
    {
        public GRID_DAYS()
        {
            this.GRID_CLOCK_POS = new HashSet<GRID_CLOCK_POS>();
        }
    
        public int id { get; set; }
        public int grid_id { get; set; }
        public Nullable<int> week_day { get; set; }
        public Nullable<int> month_num { get; set; }
        public Nullable<int> month_day { get; set; }
        public Nullable<int> week { get; set; }
    
        public virtual ICollection<GRID_CLOCK_POS> GRID_CLOCK_POS { get; set; }
        public virtual GRIDS GRIDS { get; set; }
    }
}
