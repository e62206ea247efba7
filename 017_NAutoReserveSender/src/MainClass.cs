/*
 * A plugin that turns each configured schedule folder's day schedules into merged reserved time
 * intervals and sends them as AUTO_RESERVE_INFO events to the configured receiver. ProcessConfig
 * fills the receiver and the folder map. ConfigFinished then checks the receiver and asks each
 * folder to open ahead. SCHEDULE_CHANGED events re-read one day's blocks, and a day is sent only
 * when its intervals differ from the cached ones. A GET_AUTO_RESERVE_INFO event resends every
 * cached day of every folder. Days are keyed by their start, so all times within a day share one
 * cache entry.
 */
using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

#region Interface Implementation

namespace NAutoReserveSender
{
public class ScheduleInfo
{
	/// <summary>
	/// Times are milliseconds after the day start. A built list alternates start and end pairs in
	/// ascending time.
	/// </summary>
	public List< KeyValuePair<int, bool> >	Intervals;//pairs of time:started

	public ScheduleInfo()
	{
	}


	/// <summary>
	/// Drops the time of day and returns a value of Unspecified kind.
	/// </summary>
	public static DateTime	GetDayStart(DateTime date_time)
	{
		return new DateTime(date_time.Year, date_time.Month, date_time.Day);
	}
}

public class ScheduleFolderInfo
{
	public string							OutId;
	public Dictionary<DateTime, ScheduleInfo>	Schedules = new Dictionary<DateTime, ScheduleInfo>();

	public ScheduleFolderInfo()
	{
	}

	public ScheduleFolderInfo(string out_id)
	{
		OutId = out_id;
	}

	/// <summary>
	/// Drops cached days before today's local start. Keys are gathered first because removing
	/// entries while enumerating a Dictionary throws.
	/// </summary>
	public void	RemoveOldSchedules()
	{
		List<DateTime>	old = new List<DateTime>();
		DateTime	day_start = ScheduleInfo.GetDayStart(DateTime.Now);
		foreach (KeyValuePair<DateTime, ScheduleInfo> pair in Schedules)
		{
			if (pair.Key < day_start)
			{
				old.Add(pair.Key);
			}
		}
		foreach (DateTime dt in old)
		{
			Schedules.Remove(dt);
		}
	}
}

public class AutoReserveSender : IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint
{
	// BEGIN IBasePlugin Interface Implementation
	public	void		SetSite(IPluginSite site)
	{
		PluginSite = site;
		// Shutdown disconnects this subscription, so SetSite must run before it.
		EventSubscription = EventManager.Connect(this, "MAIN_THREAD");
		EventSubscription.Subscribe("SCHEDULE_CHANGED", null, null);
	}


	public void	Shutdown ()
	{
		EventSubscription.Disconnect();
		EventSubscription = null;
		PluginSite = null;
	}

	// END IBasePlugin Interface Implementation

	public	void	ConfigFinished()
	{
		// Dst defaults to "NOTIFY", so this throws only when a dst line set it to an empty string.
		if (string.IsNullOrEmpty(Dst))
			throw new DigiAssException("No destination was set");

		foreach(var pair in ScheduleFolders)
		{
			IScheduleFolder schedule_folder = ScheduleManager.GetScheduleFolder(pair.Key);
			if (schedule_folder != null)
			{
				schedule_folder.AskOpenAhead();
			}
			else
			{
				// A missing folder is only logged and keeps its entry, so later changes to it fail
				// in OnScheduleChanged and are logged there.
				DbgLogErr("Can not find schedule by path:" + pair.Key);
			}
		}
	}

	void	DbgLogErr(string str)
	{
		DebugLog.DoDbgLog("MAIN", "AutoReserveSender", str, EVT_LOG_TYPE.L_ERR);
	}

	void	DbgLogMsg(string str)
	{
		DebugLog.DoDbgLog("MAIN", "AutoReserveSender", str, EVT_LOG_TYPE.L_ALL);
	}

	// BEGIN IEventEndPoint Implementation
	public	string		EventEndPointName
	{
		get { return PluginSite.UniqueId; }
	}


	public bool OnAcceptEvent(IEvent evt)
	{
		return true;
	}


	public IEvent OnEvent(IEvent evt)
	{
		if (evt.Type == "SCHEDULE_CHANGED")
		{
			// The path is lowercased to match the keys stored by ProcessConfig.
			string	schedule_folder_path = Path.GetDirectoryName(Convert.ToString(evt.GetValue("schedule_path")));
			ScheduleFolderInfo	schedule_folder_info;
			if (ScheduleFolders.TryGetValue(schedule_folder_path.ToLower(), out schedule_folder_info))
			{
				long	schedule_date_file_time = 0;
				// schedule_date holds a FILETIME tick count. A parse failure leaves 0, and the
				// event is then dropped.
				long.TryParse(evt.GetValue("schedule_date").ToString(), out schedule_date_file_time);
				if (schedule_date_file_time == 0)
				{
					DbgLogMsg("SCHEDULE_CHANGED Bad schedule_date");
					return null;
				}
				// The day is taken from the UTC date of that FILETIME.
				DateTime	schedule_date = ScheduleInfo.GetDayStart(DateTime.FromFileTimeUtc(schedule_date_file_time));
				OnScheduleChanged(schedule_folder_info, schedule_folder_path, schedule_date);
			}
		}
		else if (evt.Type == "GET_AUTO_RESERVE_INFO")
		{
			// Past days are pruned before resending. A folder with no cached day sends nothing and
			// is only logged.
			foreach(var pair in ScheduleFolders)
			{
				//remove old schedules
				pair.Value.RemoveOldSchedules();

				foreach (var cached_day in pair.Value.Schedules)
				{
					FireNotifyEvent(pair.Value.OutId, cached_day.Value, cached_day.Key);
				}
				if (pair.Value.Schedules.Count() == 0)
				{
					DbgLogMsg("GET_AUTO_RESERVE_INFO Schedule is not ready:" + pair.Key);
				}
			}
		}
		return null;
	}
	// END IEventEndPoint Implementation

	static int	MaxBlockTime = 24*60*60*1000;//to prevent split this block into two half hour blocks (23:30 - 23:59 and 00:00 - 00:29)

	/// <summary>
	/// Opens the day's schedule, builds the intervals through the overload below, then disposes the
	/// schedule.
	/// </summary>
	public	bool	OnScheduleChanged(ScheduleFolderInfo schedule_folder_info, string schedule_folder_path, DateTime date_time)
	{
		//remove old schedules
		schedule_folder_info.RemoveOldSchedules();

		IScheduleFolder	schedule_folder = ScheduleManager.GetScheduleFolder(schedule_folder_path);
		if (schedule_folder == null)
		{
			DbgLogErr("OnScheduleChanged failed ScheduleManager.GetScheduleFolder(schedule_folder_path):" + schedule_folder_path);
			return false;
		}

		ISchedule schedule = schedule_folder.OpenSchedule(date_time);
		if (schedule == null)
		{
			DbgLogErr("OnScheduleChanged failed schedule_folder.OpenSchedule path="+ schedule_folder_path + " date=" + date_time);
			return false;
		}

		bool result = OnScheduleChanged(schedule_folder_info, schedule);
		schedule.Dispose();
		return result;
	}


	public	bool	OnScheduleChanged(ScheduleFolderInfo schedule_folder_info, ISchedule schedule)
	{
		DateTime	schedule_date = ScheduleInfo.GetDayStart(schedule.Date);
		// Past days are skipped but still count as success.
		if (schedule_date < ScheduleInfo.GetDayStart(DateTime.Now))
		{
			return true;
		}

		List<KeyValuePair<int, bool>>	new_intervals = new List<KeyValuePair<int, bool>>();
		int	last_interval_end = -1;

		// Blocks are merged in the order given, so the merging assumes ascending start times.
		// Example: blocks 0–1000, 500–2000 and 3000–4000 yield (0,true) (2000,false) (3000,true)
		// (4000,false). A block starting exactly at the current end extends the interval.
		foreach (IScheduleBlock schedule_block in schedule.Blocks)
		{
			//this block for early reservation hase no sence
			if (schedule_block.BlockBehaviour == EBlockBehaviour.BLOCK_BEHAV_JINGLE_FOR_MUSIC)
				continue;

			if (schedule_block.Size == 0)
				continue;

			//make time not excide 24 hourse
			int after_start = Math.Min(MaxBlockTime, schedule_block.Time);
			int after_end = Math.Min(MaxBlockTime, schedule_block.Time + schedule_block.Size);

			//ignore blocks inside the last interval
			if (after_end <= last_interval_end)
				continue;
			else if (after_start <= last_interval_end)
			{
				//append new interval to the end of the last interval
				if (last_interval_end < after_end)
					last_interval_end = after_end;
				continue;
			}

			//finish last interval
			if (last_interval_end >= 0)
			{
				new_intervals.Add(new KeyValuePair<int, bool>(last_interval_end, false));
			}
			
			//start new interval
			new_intervals.Add(new KeyValuePair<int, bool>(after_start, true));
			last_interval_end = after_end;
		}

		//finish last interval
		if (last_interval_end >= 0)
		{
			new_intervals.Add(new KeyValuePair<int, bool>(last_interval_end, false));
		}

		ScheduleInfo	cached_schedule;
		// KeyValuePair compares by value, so an unchanged day sends no event. A first-seen day is
		// always sent.
		if (!schedule_folder_info.Schedules.TryGetValue(schedule_date, out cached_schedule))
		{
			cached_schedule = new ScheduleInfo();
			schedule_folder_info.Schedules.Add(schedule_date, cached_schedule);
		}
		else if (cached_schedule.Intervals.SequenceEqual(new_intervals))
		{
			return true;
		}
		cached_schedule.Intervals = new_intervals;
		FireNotifyEvent(schedule_folder_info.OutId, cached_schedule, schedule_date);
		return true;
	}


	void FireNotifyEvent(string out_id, ScheduleInfo schedule_info, DateTime schedule_date)
	{
		IEvent	new_event = EventManager.CreateDigiEvent();
		
		new_event.Type = "AUTO_RESERVE_INFO";
		new_event.Receiver = Dst;
		new_event.Sender = PluginSite.UniqueId;

		new_event.SetValue("out_id", out_id);
		new_event.SetValue("date", schedule_date.ToString("yyyy-MM-dd"));
		IValueContainer	blocks_container = new_event.CreateNode("blocks", null);
		foreach (var pair in schedule_info.Intervals)
		{
			// The 24-hour offset is written literally because adding it to the day start would
			// format as 00:00 of the next day.
			DateTime	block_scheduled_start = (schedule_date + new TimeSpan(Convert.ToInt64(pair.Key) * TimeSpan.TicksPerMillisecond));

			IValueContainer	interval_state = blocks_container.CreateNode(
				pair.Key == MaxBlockTime ? "i24:00:00.000" : block_scheduled_start.ToString("iHH:mm:ss.fff"), null);

			//reserved
			interval_state.SetValue("state", pair.Value? 1:0);
		}

		EventManager.FireEvent(new_event);
	}


	public bool ProcessConfig(string[] strings)
	{
		// Keywords are case-insensitive. A wrong argument count or an unknown keyword returns
		// false.
		switch (strings[0].ToLower())
		{
		case "dst":
			if (strings.Length != 2)
				return false;
			Dst = strings[1];
			break;
		case "sch"://schedule folder
			if (strings.Length != 3)
				return false;
			string	out_id = strings[1];
			string	folder_path = strings[2].ToLower();
			// Dictionary.Add throws if the same folder path appears twice.
			ScheduleFolders.Add(folder_path, new ScheduleFolderInfo(out_id));
			break;
		default:
			return false;
		}
		return true;
	}
	string	Dst = "NOTIFY";

	private IPluginSite PluginSite = null;
	private IEventServerConnection EventSubscription = null;
	/// <summary>
	/// Keyed by lowercased folder path.
	/// </summary>
	Dictionary<string, ScheduleFolderInfo>	ScheduleFolders = new Dictionary<string, ScheduleFolderInfo>();
}
}
#endregion
