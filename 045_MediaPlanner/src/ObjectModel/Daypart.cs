/*
 * Defines a daypart of a tariff scale: a named time window with optional bounds, a set of enabled
 * weekdays kept as bit flags, and a set of grid block types. New instances allow every weekday and
 * the five block types listed in Initialize. The Set and Check methods change and test single
 * flags, and Clone copies the core fields.
 */
using System;
using System.ComponentModel;
using MediaPlanner.DataAccess;

	namespace MediaPlanner.ObjectModel {

    using TimeSpanNullable = Nullable<TimeSpan>;

	public class Daypart : BusinessEntity, ICloneable {

		public int TariffScaleId { get; set; }
		public string Name { get; set; }
		public TimeSpanNullable TimeStart { get; set; }
		public TimeSpanNullable TimeEnd { get; set; }

		[Browsable(false)]
		public GridBlockType BlockTypes { get; set; }

		[Browsable(false)]
		public int WeekDays { get; set; }
		public bool HideEmptyRows { get; set; }
		public bool HideEmptyColumns { get; set; }

		public Daypart() {
			Initialize();
		}

		public Daypart(int id)
			: base(id) {
			Initialize();
		}

		private void Initialize() {
			// Bits 0 to 6 stand for Monday to Sunday, so the starting value 127 enables the whole
			// week.
			WeekDays = 1 << 0 |
					   1 << 1 |
					   1 << 2 |
					   1 << 3 |
					   1 << 4 |
					   1 << 5 |
					   1 << 6;
			BlockTypes = GridBlockType.Advertisement | GridBlockType.News | GridBlockType.Show | GridBlockType.Music | GridBlockType.Undefined;
		}

		public void SetWeekDay(DayOfWeek day_of_week, bool enabled) {
			int day_of_week_position = DayOfWeekToPosition(day_of_week);
			// For example, clearing Sunday on 127 gives 127 & ~64 = 63, and setting Sunday again
			// gives back 127.
			WeekDays = enabled ? WeekDays | 1 << day_of_week_position : WeekDays & ~(1 << day_of_week_position);
		}

		public bool CheckWeekDay(DayOfWeek day_of_week) {
			int day_of_week_position = DayOfWeekToPosition(day_of_week);
			return (WeekDays & 1 << day_of_week_position) != 0;
		}

		public void SetBlockType(GridBlockType grid_block_type, bool enabled) {
			BlockTypes = enabled ? BlockTypes | grid_block_type : BlockTypes & ~grid_block_type;
		}

		public bool CheckBlockType(GridBlockType grid_block_type) {
			return BlockTypes.HasFlag(grid_block_type);
		}

		/// <summary>
		/// Both bounds are inclusive, and a null bound leaves that side open: with 06:00 to 10:00,
		/// 10:00 passes and 10:00:01 fails.
		/// </summary>
		public bool CheckTime(TimeSpan time) {
			if (TimeStart != null && time < TimeStart
									||
				TimeEnd != null && time > TimeEnd)
				return false;
			return true;
		}

		/// <summary>
		/// Maps Monday through Sunday onto bits 0 to 6, unlike DayOfWeek, where Sunday is 0.
		/// </summary>
		private int DayOfWeekToPosition(DayOfWeek day_of_week) {
			switch (day_of_week) {
				case DayOfWeek.Monday:
					return 0;
				case DayOfWeek.Tuesday:
					return 1;
				case DayOfWeek.Wednesday:
					return 2;
				case DayOfWeek.Thursday:
					return 3;
				case DayOfWeek.Friday:
					return 4;
				case DayOfWeek.Saturday:
					return 5;
				case DayOfWeek.Sunday:
					return 6;
				default:
					return 0;
			}
		}

		/// <summary>
		/// Copies Id, Name, both times, the block types and the week days into a new Daypart.
		/// </summary>
		public object Clone() {
			return new Daypart {
				Id = Id,
				Name = Name,
				TimeStart = TimeStart,
				TimeEnd = TimeEnd,
				BlockTypes = BlockTypes,
				WeekDays = WeekDays,
			};
		}
	}
}
