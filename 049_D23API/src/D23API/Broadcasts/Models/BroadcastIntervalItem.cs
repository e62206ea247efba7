/*
 * Holds one dated time slot: a calendar date, a start time and a length.
 */
using System;

namespace D23API.Broadcasts.Models
{
    public class BroadcastIntervalItem
    {
        public DateTime Date { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan Duration { get; set; }
    }
}
