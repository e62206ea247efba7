/*
 * PH_PLAY_HISTORY holds one play-history entry as plain properties with no logic. Nullable types
 * mark fields that may be absent, and the virtual members let subclasses or proxies override them.
 */
using System;

namespace LoudnessComponent.Models
{
    public class PH_PLAY_HISTORY
    {

        public virtual int id { get; set; }
        public virtual int? ph_id { get; set; }
        /// <summary>
        /// PlayTime is the only non-nullable timestamp, while block_time may be null.
        /// </summary>
        public virtual DateTime PlayTime { get; set; }
        public virtual int? sch_id { get; set; }
        public virtual int? mp_pos_id { get; set; }
        public virtual int? mag_packet_id { get; set; }
        public virtual string booking_id { get; set; }
        public virtual DateTime? block_time { get; set; }
        public virtual string ras_guid { get; set; }
        public virtual int? ras_block_pos { get; set; }
        public virtual int? ras_pos_in_block { get; set; }
        public virtual int? PlaySize { get; set; }
        public virtual string BlockId { get; set; }
        public virtual int? ElemInBlockId { get; set; }
    }
}
