/*
 * Holds one calendar date per row, optionally tied to a network.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    
    public partial class BROADCAST_SIGNED_DAYS
    {
        public int id { get; set; }
        public Nullable<int> network_id { get; set; }
        public System.DateTime date { get; set; }
    
        public virtual NETWORKS NETWORKS { get; set; }
    }
}
