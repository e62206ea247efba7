/*
 * Holds one recurring-schedule definition: which weekdays are active, a daily time window, and
 * either one start time per day or a repeat interval, plus a date range and a start-up pause. The
 * scheduling trigger clones it, compares copies with Equals to decide whether to reschedule, and
 * reads its flags to produce firing times, with IsValidDay and GetAllowedWeekDays choosing the
 * days. GetDescription turns the same flags into localized text, and SaveTo and LoadFrom persist
 * every settable property under a key of the same name.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Solrovan;
using Resources = Scheduler.Properties.Scheduler;
using System.Diagnostics;
using NetHelpers.Localized;

namespace Scheduler
{
	[Editor(typeof(PeriodicTimeEditor), typeof(UserControl))]
	public class PeriodicTimeSettings : ICloneable, IVCSerializable, IVCDeserializable, IEquatable<PeriodicTimeSettings>
	{
		/// <summary>
		/// New settings fire every hour on every day, starting today, with no end date. These
		/// defaults differ from the ones LoadFrom uses for missing keys: Everyday false, EveryCount
		/// 0 and minutes.
		/// </summary>
		public PeriodicTimeSettings()
		{
			EveryUnits = TimeUnits.Hours;

			WorksFrom = DateTime.Now.Date;
			// A zero-tick WorksTo means no end date, because the trigger only clamps to WorksTo
			// when its Ticks are above zero.
			WorksTo = new DateTime(0);

			EveryCount = 1;
			OnceInDay = false;
			Everyday = true;
		}

		[LocalizedDisplayName("col_Description", "Scheduler")]
		public string Description
		{
			get
			{
				return GetDescription(this);
			}
		}

		/// <summary>
		/// Builds the text in three parts: a day prefix, then the day names when not every day is
		/// active, then either the daily start time or the repeat interval with an optional time
		/// window. With no active day it returns the never text at once.
		/// </summary>
		public static string GetDescription(PeriodicTimeSettings periodicTimeSettings)
		{
			var weekDays = periodicTimeSettings.GetAllowedWeekDays();
			var enabledDaysCount = weekDays.Count(x => x);
			if (enabledDaysCount == 0)
				return Resources.txt_Never;

			// Seven active days count as every day even when the Everyday flag is clear, so Monday
			// to Sunday all set reads the same as Everyday.
			bool everyday = periodicTimeSettings.Everyday || enabledDaysCount == 7;

			string descr = "";
			if (everyday)
				descr = Resources.txt_Everyday + " ";
			else if (enabledDaysCount == 1)
				descr = Resources.txt_Every + " ";
			else
				descr = Resources.txt_Every_m + " ";

			string days = "";
			if (!everyday)
			{
				for (int i = 0; i < weekDays.Length; ++i)
				{
					if (weekDays[i])
					{
						// The allowed-days array starts at Monday but DayNames starts at Sunday,
						// so index i maps to (i + 1) % 7: Monday 0 gives 1, and Sunday 6 gives 0.
						int dayNameIdx = (i + 1) % 7;
						// Exactly two days are joined by the localized and word, as in Monday and
						// Friday; three or more are separated by commas.
						if (days.Length != 0)
							days += enabledDaysCount == 2 ? " " + Resources.txt_And + " " : ", ";
						days += System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.DayNames[dayNameIdx];
					}
				}
			}

			descr += days;
			if (periodicTimeSettings.OnceInDay)
				descr += " " + Resources.txt_In + " " + periodicTimeSettings.StartTime.ToString();
			else
			{
				descr += " " + Resources.txt_Every_m.ToLower() + " " + periodicTimeSettings.EveryCount.ToString() + " " + GetUnitsName(periodicTimeSettings.EveryUnits, periodicTimeSettings.EveryCount, Padez.Accusative);
				// The window part is added only when PeriodTo is non-zero, so a PeriodFrom on its
				// own does not show in the text.
				if (periodicTimeSettings.PeriodTo.TotalHours != 0)
					descr += ", " + string.Format(Resources.txt_PeriodFormat, periodicTimeSettings.PeriodFrom, periodicTimeSettings.PeriodTo);
			}
			return descr;
		}

		[LocalizedDisplayName("txt_WorksFrom", "Scheduler")]
		public DateTime WorksFrom { get; set; }

		[LocalizedDisplayName("txt_WorksTo", "Scheduler")]
		public DateTime WorksTo { get; set; }

		[LocalizedDisplayName("txt_Everyday", "Scheduler")]
		public bool Everyday { get; set; }

		[LocalizedDisplayName("txt_Monday", "Scheduler")]
		public bool Monday { get; set; }

		[LocalizedDisplayName("txt_Tuesday", "Scheduler")]
		public bool Tuesday { get; set; }

		[LocalizedDisplayName("txt_Wednesday", "Scheduler")]
		public bool Wednesday { get; set; }

		[LocalizedDisplayName("txt_Thursday", "Scheduler")]
		public bool Thursday { get; set; }

		[LocalizedDisplayName("txt_Friday", "Scheduler")]
		public bool Friday { get; set; }

		[LocalizedDisplayName("txt_Saturday", "Scheduler")]
		public bool Saturday { get; set; }

		[LocalizedDisplayName("txt_Sunday", "Scheduler")]
		public bool Sunday { get; set; }

		[LocalizedDisplayName("txt_Workdays", "Scheduler")]
		public bool Workdays { get; set; }

		[LocalizedDisplayName("txt_Weekend", "Scheduler")]
		public bool Weekend { get; set; }

		public TimeSpan PeriodFrom { get; set; }

		public TimeSpan PeriodTo { get; set; }

		[LocalizedDisplayName("txt_OnceInDay", "Scheduler")]
		public bool OnceInDay { get; set; }

		[LocalizedDisplayName("txt_StartTime", "Scheduler")]
		public TimeSpan StartTime { get; set; }

		[LocalizedDisplayName("txt_EveryCount", "Scheduler")]
		public int EveryCount { get; set; }

		[LocalizedDisplayName("txt_EveryUnits", "Scheduler")]
		public TimeUnits EveryUnits { get; set; }

		[LocalizedDisplayName("txt_CheckMissedEvents", "Scheduler")]
		public bool CheckMissedEvents { get; set; }

		[LocalizedDisplayName("txt_PauseAfterProgramStart", "Scheduler")]
		public TimeSpan PauseAfterProgramStart { get; set; }

		/// <summary>
		/// Computed on each read from the current process's start time plus PauseAfterProgramStart;
		/// a start at 09:00 with a 5-minute pause gives 09:05.
		/// </summary>
		internal DateTime TimeAfterProgramStart
		{
			get
			{
				return Process.GetCurrentProcess().StartTime + PauseAfterProgramStart;
			}
		}

		/// <summary>
		/// Returns seven flags, Monday first. A day is allowed if Everyday, its own flag, or its
		/// group flag is set, where Workdays covers Monday to Friday and Weekend covers Saturday
		/// and Sunday.
		/// </summary>
		private bool[] GetAllowedWeekDays()
		{
			return new bool[]
			{
				Everyday | Monday | Workdays,
				Everyday | Tuesday | Workdays,
				Everyday | Wednesday | Workdays,
				Everyday | Thursday | Workdays,
				Everyday | Friday | Workdays,
				Everyday | Saturday | Weekend,
				Everyday | Sunday | Weekend
			};
		}

		/// <summary>
		/// Picks a word ending from a comma-separated resource list by the last digit of the count,
		/// so 21 uses entry 1 and 5 uses entry 5, while counts 10 to 20 are forced to entry 9.
		/// Padez only chooses between the two minute lists, and an unknown unit yields an empty
		/// string.
		/// </summary>
		private static string GetUnitsName(TimeUnits units, int value, Padez padez)
		{
			if (value >= 10 && value <= 20)
				value = 9;

			var hourNames = Resources.h_edings.Split(',');
			string[] minuteNames;
			if (padez == Padez.Accusative)
				minuteNames = Resources.ms_edings_accusative.Split(',');
			else
				minuteNames = Resources.ms_edings.Split(',');

			switch (units)
			{
				case TimeUnits.Hours:
					return string.Format(Resources.txt_Hour_pFormat, hourNames[value % 10]);
				case TimeUnits.Minutes:
					return string.Format(Resources.txt_Minute_pFormat, minuteNames[value % 10]);
				case TimeUnits.Seconds:
					return string.Format(Resources.txt_Second_pFormat, minuteNames[value % 10]);
			}
			return "";
		}

		internal bool Valid
		{
			get
			{
				return true;
			}
		}

		#region IEquatable<PeriodicTimeSettings> Members

		/// <summary>
		/// Compares every stored property, so the trigger skips rescheduling when an assigned copy
		/// matches. Description is computed from the other properties and is not compared.
		/// </summary>
		public virtual bool Equals(PeriodicTimeSettings other)
		{
			if (other == null)
				return false;

			return Everyday == other.Everyday
				&& Workdays == other.Workdays
				&& Weekend == other.Weekend
				&& Monday == other.Monday
				&& Tuesday == other.Tuesday
				&& Wednesday == other.Wednesday
				&& Thursday == other.Thursday
				&& Friday == other.Friday
				&& Saturday == other.Saturday
				&& Sunday == other.Sunday
				&& OnceInDay == other.OnceInDay
				&& StartTime == other.StartTime
				&& EveryCount == other.EveryCount
				&& EveryUnits == other.EveryUnits
				&& WorksFrom == other.WorksFrom
				&& WorksTo == other.WorksTo
				&& PeriodFrom == other.PeriodFrom
				&& PeriodTo == other.PeriodTo
				&& CheckMissedEvents == other.CheckMissedEvents
				&& PauseAfterProgramStart == other.PauseAfterProgramStart;
		}

		#endregion

		public bool IsValidDay(DayOfWeek day)
		{
			int dayIdx = (int)day;
			// DayOfWeek counts Sunday as 0, while the allowed-days array starts at Monday, so (d +
			// 6) % 7 shifts the index: Sunday 0 gives 6, and Monday 1 gives 0.
			dayIdx = (dayIdx + 7 - 1) % 7;
			return GetAllowedWeekDays()[dayIdx];
		}

		/// <summary>
		/// All properties are value types, so a memberwise copy is fully independent of the source.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		/// <summary>
		/// TimeSpan and DateTime values are written as tick counts, and the enum as its integer
		/// value.
		/// </summary>
		public virtual void SaveTo(IValueContainer dst, ISerializeOptions opt)
		{
			dst.SetValue("Everyday", Everyday);
			dst.SetValue("Workdays", Workdays);
			dst.SetValue("Weekend", Weekend);
			dst.SetValue("Monday", Monday);
			dst.SetValue("Tuesday", Tuesday);
			dst.SetValue("Wednesday", Wednesday);
			dst.SetValue("Thursday", Thursday);
			dst.SetValue("Friday", Friday);
			dst.SetValue("Saturday", Saturday);
			dst.SetValue("Sunday", Sunday);
			dst.SetValue("OnceInDay", OnceInDay);
			dst.SetValue("StartTime", StartTime.Ticks);
			dst.SetValue("EveryCount", EveryCount);
			dst.SetValue("EveryUnits", (int)EveryUnits);
			dst.SetValue("WorksFrom", WorksFrom.Ticks);
			dst.SetValue("WorksTo", WorksTo.Ticks);
			dst.SetValue("CheckMissedEvents", CheckMissedEvents);
			dst.SetValue("PeriodFrom", PeriodFrom.Ticks);
			dst.SetValue("PeriodTo", PeriodTo.Ticks);
			dst.SetValue("PauseAfterProgramStart", PauseAfterProgramStart.Ticks);
		}

		public virtual void LoadFrom(IValueContainer src)
		{
			WorksFrom = D3API.Common.ValueContainer.VCLoader.Load(src, "WorksFrom", DateTime.Now.Date);
			WorksTo = D3API.Common.ValueContainer.VCLoader.Load(src, "WorksTo", new DateTime(0));
			Everyday = D3API.Common.ValueContainer.VCLoader.Load(src, "Everyday", false);
			Workdays = D3API.Common.ValueContainer.VCLoader.Load(src, "Workdays", false);
			Weekend = D3API.Common.ValueContainer.VCLoader.Load(src, "Weekend", false);
			Monday = D3API.Common.ValueContainer.VCLoader.Load(src, "Monday", false);
			Tuesday = D3API.Common.ValueContainer.VCLoader.Load(src, "Tuesday", false);
			Wednesday = D3API.Common.ValueContainer.VCLoader.Load(src, "Wednesday", false);
			Thursday = D3API.Common.ValueContainer.VCLoader.Load(src, "Thursday", false);
			Friday = D3API.Common.ValueContainer.VCLoader.Load(src, "Friday", false);
			Saturday = D3API.Common.ValueContainer.VCLoader.Load(src, "Saturday", false);
			Sunday = D3API.Common.ValueContainer.VCLoader.Load(src, "Sunday", false);
			OnceInDay = D3API.Common.ValueContainer.VCLoader.Load(src, "OnceInDay", false);
			StartTime = D3API.Common.ValueContainer.VCLoader.Load(src, "StartTime", TimeSpan.Zero);
			// A missing EveryCount loads as 0, and the trigger produces no repeating times for a
			// count of 0, so only OnceInDay can still produce a time.
			EveryCount = D3API.Common.ValueContainer.VCLoader.Load(src, "EveryCount", 0);
			EveryUnits = (TimeUnits)D3API.Common.ValueContainer.VCLoader.Load(src, "EveryUnits", (int)TimeUnits.Minutes);
			CheckMissedEvents = D3API.Common.ValueContainer.VCLoader.Load(src, "CheckMissedEvents", false);

			PeriodFrom = D3API.Common.ValueContainer.VCLoader.Load(src, "PeriodFrom", TimeSpan.Zero);
			PeriodTo = D3API.Common.ValueContainer.VCLoader.Load(src, "PeriodTo", TimeSpan.Zero);

			PauseAfterProgramStart = D3API.Common.ValueContainer.VCLoader.Load(src, "PauseAfterProgramStart", TimeSpan.Zero);

		}
	}


}
