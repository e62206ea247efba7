/*
 * Holds a grid with an optional bdate, a name and an optional network. The constructor starts
 * GRID_DAYS empty, and each GRID_DAYS row points back here through grid_id.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    using System.Collections.Generic;
    
    public partial class GRIDS
    {
        public GRIDS()
        {
            this.GRID_DAYS = new HashSet<GRID_DAYS>();
        }
    
        public int id { get; set; }
        public Nullable<System.DateTime> bdate { get; set; }
        public string name { get; set; }
        public Nullable<int> schedule_id { get; set; }
        public Nullable<int> network_id { get; set; }
    
        public virtual ICollection<GRID_DAYS> GRID_DAYS { get; set; }
        public virtual NETWORKS NETWORKS { get; set; }
    }
}
