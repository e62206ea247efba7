/*
 * Models time ranges and an element's time on air. Interval can split a range at each midnight.
 * RecordedElement takes the span from AirTime to EndTime, removes excluded intervals and returns
 * per-day pieces whose lengths add up to Duration.
 */
using Solrovan;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FZ77 {
    public struct Interval {
        public Interval(DateTime from, DateTime until) : this() {
            From = from;
            Until = until;
        }

        [DataMember]
        public DateTime From {
            get;
            private set;
        }

        [DataMember]
        public DateTime Until {
            get;
            private set;
        }

        public TimeSpan Duration => Until - From;

        /// <summary>
        /// Cuts at each midnight: 22:00 on one day to 01:00 two days later gives 22:00–00:00, one
        /// full day and 00:00–01:00. An end exactly at midnight adds no empty tail.
        /// </summary>
        public List<Interval> SplitDays() {
            List<Interval> result = new List<Interval>(2);
            if (From.Date == Until.Date) {
                result.Add(this);
            }
            else {
                TimeSpan day = TimeSpan.FromDays(1);

                var nextDay = From.Date + day;
                result.Add(new Interval(From, nextDay));
                for (DateTime d = nextDay; d + day <= Until; d = nextDay) {
                    nextDay += day;
                    result.Add(new Interval(d, nextDay));
                }

                if (nextDay != Until) {
                    result.Add(new Interval(nextDay, Until));
                }
            }

            return result;
        }

        public override string ToString() {
            return string.Format("{0} - {1}", From, Until);
        }
    }

    public class RecordedElement : Element {
        private DateTime? endTime;
        List<Interval> excludedIntervals = new List<Interval>();

        public RecordedElement(IMediaElem mediaElem) : base(mediaElem) {
            
        }

        public DateTime EndTime {
            get {
                DateTime? result = endTime;
                // An unset end reads as DateTime.MaxValue.
                return result == null ? DateTime.MaxValue : result.GetValueOrDefault();
            }
            set {
                endTime = value;
            }
        }

        public override TimeSpan Duration {
            get {
                // Without an end time the length is reported as TimeSpan.MaxValue; the setter
                // throws because the length is always derived from the intervals.
                if (endTime == null) {
                    return TimeSpan.MaxValue;
                }
                TimeSpan result = TimeSpan.Zero;
                foreach (var interval in GetIntervals()) {
                    result += interval.Duration;
                }
                return result;
            }
            set { throw new InvalidOperationException(); }
        }

        public void ExcludeInterval(Interval interval){
            excludedIntervals.Add(interval);
        }

        public List<Interval> GetIntervals() {
            var result = new List<Interval>();
            // Sorting by start lets one pass walk the exclusions in time order; it reorders the
            // stored list in place.
            excludedIntervals.Sort((interval1, interval2) => interval1.From.CompareTo(interval2.From));

            DateTime start = AirTime.Value;
            foreach (var interval in excludedIntervals) {
                if (interval.From == interval.Until) {
                    continue;
                }

                // Adds the gap before each exclusion, then moves start past it only if it ends
                // later, which also covers overlapping and nested exclusions. Example: air at
                // 10:00, end at 12:00 and 10:30–11:00 excluded give 10:00–10:30 and 11:00–12:00, 1
                // h 30 min.
                if(interval.From > start){
                    result.AddRange(new Interval(start, interval.From).SplitDays());
                }

                if(interval.Until > start){
                    start = interval.Until;
                }
            }
            result.AddRange(new Interval(start, EndTime).SplitDays());
            return result;
        }
    }
}
