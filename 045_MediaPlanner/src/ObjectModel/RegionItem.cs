using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A named set of schedules of one network (a region preset in the options), kept in the
    /// settings.
    /// </summary>
    [Serializable]
    public class RegionItem : ICloneable
    {
        public RegionItem(int networkId, string name)
        {
            NetworkId = networkId;
            Name = name;
        }

        public int NetworkId { get; set; }

        public string Name { get; set; }

        public List<Schedule> ScheduleItems { get; set; }

        /// <summary>
        /// A copy with its own schedule list, so the options dialog can edit it.
        /// </summary>
        public object Clone()
        {
            RegionItem copy = new RegionItem(NetworkId, Name);
            if (ScheduleItems != null)
                copy.ScheduleItems = new List<Schedule>(ScheduleItems);
            return copy;
        }
    }
}
