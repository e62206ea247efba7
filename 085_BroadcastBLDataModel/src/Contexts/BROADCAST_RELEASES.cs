/*
 * Holds one scheduled release of a broadcast, with date and time kept together in start_datetime;
 * the release converter splits it into Date and TimeStart. Unlike the broadcast, network_id and
 * broadcasts_id are required ints here.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    
    public partial class BROADCAST_RELEASES
    {
        public int id { get; set; }
        public int network_id { get; set; }
        public int broadcasts_id { get; set; }
        public System.DateTime start_datetime { get; set; }
        public System.TimeSpan duration { get; set; }
        public byte[] stamp { get; set; }
        public bool from_template { get; set; }
        public string theme_text { get; set; }
        public string description_text { get; set; }
        public int deleted { get; set; }
    
        public virtual BROADCASTS BROADCASTS { get; set; }
        public virtual NETWORKS NETWORKS { get; set; }
    }
}
