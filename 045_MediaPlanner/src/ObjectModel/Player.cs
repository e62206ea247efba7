using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A player that plays a schedule out (a row of dmdb_Players).
    /// </summary>
    public class Player : BusinessEntity
    {
        public Player(int id)
            : base(id)
        {
        }

        public int? ScheduleId { get; set; }

        public string Name { get; set; }

        public string NameExt { get; set; }

        public string RemoteName { get; set; }

        public string Description { get; set; }
    }
}
