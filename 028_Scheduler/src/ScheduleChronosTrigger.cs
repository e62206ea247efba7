/*
 * Turns a PeriodicTimeSettings into concrete firing times for a chronos scheduler and reacts when
 * one of them fires. GetItems expands the settings over a requested time window into time marks on
 * axis X, optionally preceded by one missed event. Happend records the fired time under LastTime
 * in the personal settings container and raises OnHappend. Setting Enabled adds the trigger to the
 * scheduler or removes it, and assigning TunableSettings asks the scheduler to refresh.
 * SettingsLock is shared by the settings swap, the item expansion and the last-event update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Sys;
using D3API;
using D3API.Common;
using D3API.Common.Action;

namespace Scheduler
{
	public class ScheduleChronosTrigger : ITrigger, ImScheduler
	{
		IValueContainer PersonalSettings = null;

		PeriodicTimeSettings Settings = new PeriodicTimeSettings();

		// Guards Settings and LastHappendEvent; Settings itself is replaced on every change.
		readonly object SettingsLock = new object();

		/// <summary>
		/// Zero ticks mean no event has fired yet, and _GetItems then reports any earlier scheduled
		/// time as missed.
		/// </summary>
		DateTime LastHappendEvent;

		public virtual string UID
		{
			get;
			set;
		}

		internal DateTime PauseUntilThisTime
		{
			get
			{
				return Settings.TimeAfterProgramStart;
			}
		}

		public ScheduleChronosTrigger(string uid)
		{
		}

		public ScheduleChronosTrigger(IValueContainer personal_seetings, string uid)
		{
			UID = uid;
			PersonalSettings = personal_seetings;
			DebugLog.Register("ScheduleChronosTrigger", "ScheduleChronosTrigger", false);
            LastHappendEvent = D3API.Common.ValueContainer.VCLoader.Load(PersonalSettings, "LastTime", new DateTime(0));
		}

		public virtual object TunableSettings
		{
			get
			{
				return Settings.Clone();
			}
			set
			{
				// The incoming object is cloned so that later edits by the caller do not reach the
				// stored settings. An equal value changes nothing and causes no refresh.
				var store = (PeriodicTimeSettings)((PeriodicTimeSettings)value).Clone();
				if (!Settings.Equals(store))
				{
					lock (SettingsLock)
						Settings = store;
					if (Enabled)
						SolrovanEnvironment.DigiChronosImpl.RefreshScheduler(UID);
				}
			}
		}

		public virtual event Action OnHappend;



		public virtual List<ImScheduled> GetItems(DateTime req_from, DateTime req_to, bool prehistory)
		{
			return _GetItems(req_from, req_to, prehistory);
		}

		private void Log(string text)
		{
			DebugLog.DoDbgLog("ScheduleChronosTrigger", UID, text, (EVT_LOG_TYPE)(-1));
		}




		private class TimeMark : ImScheduled
		{
			public TimeMark(DateTime time)
			{
				_Time = time;
			}

			public virtual DateTime Time
			{
				get
				{
					return _Time;
				}
			}

			public virtual string Axis
			{
				get
				{
					return "X";
				}
			}

			internal void SetTime(DateTime time)
			{
				_Time = time;
			}

			private DateTime _Time;
		}

		private List<ImScheduled> _GetItems(DateTime req_from, DateTime req_to, bool prehistory)
		{
			lock (SettingsLock)
			{
				var result = new List<ImScheduled>();

				var day = new TimeSpan(1, 0, 0, 0);

				// The missed-event lookup calls GetPreviousEventTime, which enters GetItems again
				// on the same thread; a C# lock is reentrant, so this nested call does not block.
				if (prehistory && Settings.CheckMissedEvents)
				{
					var prev = GetPreviousEventTime(req_from);
					if (prev.Ticks != 0)
					{
						// A missed time is reported only if it is later than the last recorded
						// event, so an event that was already handled is not reported again.
						if (LastHappendEvent.Ticks == 0 || (LastHappendEvent.Ticks != 0 && prev > LastHappendEvent))
						{
							Log("Schedule missed event:" + prev.ToString());
							result.Add(new TimeMark(prev));
						}
					}
				}

				var t1 = Settings.WorksFrom > req_from ? Settings.WorksFrom : req_from;
				var t2 = Settings.WorksTo.Ticks > 0 && Settings.WorksTo < req_to ? Settings.WorksTo : req_to;

				// After the first pass, t jumps to the next midnight, so only the first day may
				// start part-way through, at t1.
				for (var t = t1; t < t2; t = t.Date + day)
				{
					var today = t.Date;
					if (!(Settings.Everyday || Settings.IsValidDay(today.DayOfWeek)))
						continue;

					// With no PeriodFrom the day starts at t, which is midnight or t1 on the first
					// day; with no PeriodTo it ends at the next midnight. Both ends are then
					// clamped to t1 and t2.
					var  dayStart = Settings.PeriodFrom != TimeSpan.Zero ? today.Add(Settings.PeriodFrom) : t;
					var dayEnd = Settings.PeriodTo != TimeSpan.Zero ? today.Add(Settings.PeriodTo) : today + day;
					if (t1 > dayStart)
						dayStart = t1;

					if (dayEnd > t2)
						dayEnd = t2;

					if (Settings.OnceInDay)
					{
						var fire = today + Settings.StartTime;
						if ((dayStart <= fire) && (fire < dayEnd))
							result.Add(new TimeMark(today + Settings.StartTime));
					}
					else if (Settings.EveryCount > 0)
					{
						// The value is turned into milliseconds, then into ticks, so 2 hours give
						// 72,000,000,000 ticks.
						long ms = Settings.EveryCount * 1000L;
						if (Settings.EveryUnits == TimeUnits.Hours)
							ms *= 3600;
						if (Settings.EveryUnits == TimeUnits.Minutes)
							ms *= 60;

						// Convert to ticks.
						ms *= 10000;

						var period = new TimeSpan(ms);

						DateTime now = today;
						// Rounds the day start up to the next multiple of the period counted from
						// midnight. With a 15-minute period, a start at 10:07 (607 minutes)
						// becomes 10:15, while a start of exactly 10:15 is kept.
						if (dayStart.TimeOfDay.Ticks % ms != 0)
							now += new TimeSpan(dayStart.TimeOfDay.Ticks + ms - (dayStart.TimeOfDay.Ticks % ms));
						else
							now += dayStart.TimeOfDay;

						for (; now < dayEnd; now += period)
							result.Add(new TimeMark(now));
					}
				}
				return result;

			}
		}

		internal DateTime GetPreviousEventTime(DateTime reftime)
		{
            if (reftime.Ticks == 0)
                throw new DigiAssException("Zero reference time");

			if (reftime <= Settings.WorksFrom)
				return new DateTime(0);

			// Looks back seven days from reftime and takes the latest generated time, or zero
			// ticks if there is none.
			var prev = GetItems(reftime - new TimeSpan(7, 0, 0, 0), reftime, false).LastOrDefault();
			if (prev == null)
				return new DateTime(0);

			return prev.Time;
		}



		/// <summary>
		/// Expects exactly one axis, named X, and uses the time of its first mark. That time is
		/// also stored under LastTime, the key the constructor loads LastHappendEvent from.
		/// </summary>
		public virtual void Happend(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<ImScheduled>> happend)
		{
			if (happend.Keys.Count != 1 || happend.Keys.First() != "X")
				throw new DigiAssException("Axis should be single and named X");
			var evt = (happend.Values.First().First());
			var timemark = (TimeMark)evt;
			lock (SettingsLock)
			{
				LastHappendEvent = evt.Time;
			}
			PersonalSettings.SetValue("LastTime", new DateTime(LastHappendEvent.Ticks));

			if (OnHappend != null)
			{
				Log("Call OnHappend");
				OnHappend.Invoke();
			}
			else
				Log("No event listeners");

		}

		public virtual string SchedulerId
		{
			get { return UID; }
		}

		#region ITrigger Members

		public virtual string Description
		{
			get { return Settings.Description; }
		}

		/// <summary>
		/// Adds the trigger to the scheduler or removes it only when the value actually changes.
		/// </summary>
		public virtual bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				if (_Enabled == value)
					return;

				if (value)
				{
					Log("Enable");
					SolrovanEnvironment.DigiChronosImpl.AddScheduler(this);
				}
				else
				{
					Log("Disable");
					SolrovanEnvironment.DigiChronosImpl.RemoveScheduler(SchedulerId);
				}
				_Enabled = value;

			}
		}

		private bool _Enabled = false;

		#endregion

		#region ImScheduler Members

		public virtual void OnInclude(ImChronos chronos)
		{	
		}

		public virtual void OnExclude()
		{
		}

		#endregion
	}
}
