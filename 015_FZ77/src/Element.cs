using System;
using System.Collections.Generic;
using Solrovan;

namespace FZ77 {
    /// <summary>
    /// An item of the report: its name, creator, the times it was aired and its length. A
    /// converted element is made from the element it was converted from and keeps its name,
    /// creator, air times and length.
    /// </summary>
    public abstract class Element {
        protected Element(IMediaElem mediaElem) {
            Name = mediaElem.Name;
        }

        protected Element(Element element) {
            Name = element.Name;
            Creator = element.Creator;
            AirTimes = new List<DateTime>(element.AirTimes);
            Duration = element.Duration;
        }

        public string Name { get; set; }

        public string Creator { get; set; }

        /// <summary>
        /// Air times in the order they were added.
        /// </summary>
        public List<DateTime> AirTimes { get; private set; } = new List<DateTime>();

        public int AirCount => AirTimes.Count;

        /// <summary>
        /// The first air time; setting it makes it the only one.
        /// </summary>
        public DateTime? AirTime {
            get { return AirTimes.Count == 0 ? (DateTime?)null : AirTimes[0]; }
            set {
                AirTimes.Clear();
                if (value != null)
                    AirTimes.Add(value.Value);
            }
        }

        public void AddAirTime(DateTime time) {
            AirTimes.Add(time);
        }

        public abstract TimeSpan Duration { get; set; }

        public override string ToString() => Name;
    }
}
