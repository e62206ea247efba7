/*
 * Records a day closed for a network. ClosedDayPred holds one network and one day and tests
 * ClosedDay entries against them.
 */
using System;

namespace MediaPlanner.ObjectModel {
    public class ClosedDay {
		private int id;
		private int networkId;
		private DateTime day;

		public ClosedDay() { }

		/// <summary>
		/// The first argument is stored as NetworkId.
		/// </summary>
		public ClosedDay(int scheduleId, DateTime day) {
			networkId = scheduleId;
			this.day = day;
		}

		public int Id {
			get { return id; }
			set { id = value; }
		}

		public int NetworkId {
			get { return networkId; }
			set { networkId = value; }
		}

		public DateTime Day {
			get { return day; }
			set { day = value; }
		}
	}

    public class ClosedDayPred {
        private int NetworkId;
        private DateTime Day;

		public ClosedDayPred(int networkId, DateTime day) {
            this.NetworkId = networkId;
            this.Day = day;
        }
        /// <summary>
        /// Matches only when both the network and the full DateTime are equal, so a Day with a time
        /// part does not match the same date at midnight.
        /// </summary>
        public bool ContainsDay(ClosedDay closedDay) {
            return closedDay.NetworkId == this.NetworkId && closedDay.Day == this.Day;
        }
    }
}
