/*
 * Holds a network by id and name, the common parent of broadcasts, clocks, grids, signed days and
 * releases; the constructor starts all five collections empty. Because the context turns lazy
 * loading off, reading these collections does not query the database: they hold only rows the
 * context has already loaded.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System.Collections.Generic;
    
    public partial class NETWORKS
    {
        public NETWORKS()
        {
            this.BROADCASTS = new HashSet<BROADCASTS>();
            this.GRID_CLOCKS = new HashSet<GRID_CLOCKS>();
            this.GRIDS = new HashSet<GRIDS>();
            this.BROADCAST_SIGNED_DAYS = new HashSet<BROADCAST_SIGNED_DAYS>();
            this.BROADCAST_RELEASES = new HashSet<BROADCAST_RELEASES>();
        }
    
        public int id { get; set; }
        public string name { get; set; }
    
        public virtual ICollection<BROADCASTS> BROADCASTS { get; set; }
        public virtual ICollection<GRID_CLOCKS> GRID_CLOCKS { get; set; }
        public virtual ICollection<GRIDS> GRIDS { get; set; }
        public virtual ICollection<BROADCAST_SIGNED_DAYS> BROADCAST_SIGNED_DAYS { get; set; }
        public virtual ICollection<BROADCAST_RELEASES> BROADCAST_RELEASES { get; set; }
    }
}
