using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A spot's planned position: a row of mp_positions (day, block, plan number, version and
    /// release state).
    /// </summary>
    public class Position
    {
        public Position(int id)
        {
            Id = id;
        }

        public int Id { get; set; }

        public MediaPlan MediaPlan { get; set; }

        public DateTime Date { get; set; }

        public short BlockNumber { get; set; }

        public GridBlockType BlockType { get; set; }

        /// <summary>
        /// The block's time of day, where the row gives one.
        /// </summary>
        public TimeSpan? BlockTime { get; set; }

        public short PlanNumber { get; set; }

        public bool First { get; set; }

        public bool? Released { get; set; }

        public DateTime? ReleaseDate { get; set; }

        public User User { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// The day with the block's time of day, or the day alone where no block time is stored.
        /// </summary>
        public DateTime PlannedPlayDateTime
        {
            get { return BlockTime.HasValue ? Date.Date + BlockTime.Value : Date; }
        }
    }
}
