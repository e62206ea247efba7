/*
 * Holds one row of BROADCASTS, tied to at most one network (network_id may be null) and owning its
 * templates and releases. The constructor starts both child collections empty, so a new instance
 * can take children without null checks.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    using System.Collections.Generic;
    
    public partial class BROADCASTS
    {
        public BROADCASTS()
        {
            this.BROADCAST_TEMPLATES = new HashSet<BROADCAST_TEMPLATES>();
            this.BROADCAST_RELEASES = new HashSet<BROADCAST_RELEASES>();
        }
    
        public int id { get; set; }
        public Nullable<int> network_id { get; set; }
        public int deleted { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public Nullable<int> color_rgb { get; set; }
        public System.TimeSpan duration { get; set; }
        public byte[] stamp { get; set; }
    
        public virtual ICollection<BROADCAST_TEMPLATES> BROADCAST_TEMPLATES { get; set; }
        public virtual NETWORKS NETWORKS { get; set; }
        public virtual ICollection<BROADCAST_RELEASES> BROADCAST_RELEASES { get; set; }
    }
}
