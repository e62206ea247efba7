/*
 * Entity that places a grid block by day id, clock id and hour, with its own id set through the
 * base class.
 */
using MediaPlanner.DataAccess;

namespace MediaPlanner.ObjectModel {
	public class GridBlockPosition : BusinessEntity {
		private int dayId;
		private int clockId;
		private int hour;

		public GridBlockPosition(int id)
			: base(id) { }

		public int ClockId {
			get { return clockId; }
			set { clockId = value; }
		}

		public int DayId {
			get { return dayId; }
			set { dayId = value; }
		}

		public int Hour {
			get { return hour; }
			set { hour = value; }
		}
	}
}
