using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A local spot that replaces a spot in one schedule (a row of the replacement table: spot,
    /// schedule, the new spot and whether it is used). Id 0 means not saved yet.
    /// </summary>
    public class ReplacementSpot : ICloneable
    {
        public int Id { get; set; }

        public int ScheduleId { get; set; }

        /// <summary>
        /// Id of the spot being replaced.
        /// </summary>
        public int SpotId { get; set; }

        /// <summary>
        /// The spot played instead.
        /// </summary>
        public Phonogram Spot { get; set; }

        /// <summary>
        /// Id of the replacing spot (new_spot_id), 0 while there is none.
        /// </summary>
        public int NewSpotId
        {
            get { return Spot != null ? Spot.Id : 0; }
        }

        public bool LocalSpotUsed { get; set; }

        /// <summary>
        /// A copy of the entry; the replacing spot itself is shared.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
