/*
 * Keeps per-output reserve on/off schedules that a configured sender delivers as AUTO_RESERVE_INFO
 * events, and hands them to a scheduler, which later calls Happend to send SWITCH_BY_SCH events to
 * a configured switcher. Configuration lines set both addresses. ConfigFinished then registers
 * with DigiChronos, subscribes to events and starts a timer that asks the sender again whenever no
 * answer has come for AnswerTimeout. Each received day replaces that day's points in a sorted
 * per-output timeline. GetItems reads those timelines back as state changes for a time window, and
 * both sides lock Timelines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Solrovan;
using Solrovan.Events;
using Solrovan.Plugins;
using Solrovan.Sys;

namespace AutoReserveReceiver
{
    public class Receiver : IBasePlugin, IConfigMember, IConfigPart, IEventEndPoint, ImScheduler
    {
        /// <summary>
        /// Once this long passes without an AUTO_RESERVE_INFO answer, TimerTester sends a new
        /// request.
        /// </summary>
        private static TimeSpan AnswerTimeout = new TimeSpan(0, 0, 60);
        /// <summary>
        /// One switch point of a reserve output, where On is the state that starts at Time. Date
        /// and time of day are kept apart so a point at 24:00 can belong to the day that ends
        /// there.
        /// </summary>
        internal class TimelineItem: ImScheduled, ImTextSource, IComparable<TimelineItem>
        {
          internal DateTime _DateOnly;
          internal TimeSpan _TimeOnly;
          internal string _Axis;
          public bool On;

          /// <summary>
          /// The time of day may equal a whole day, so a 24:00 point has the same Time as the next
          /// day's 00:00 point.
          /// </summary>
          public DateTime Time { get { return _DateOnly + _TimeOnly; } }
          public string Axis { get { return _Axis; } }
          public TimelineItem(DateTime date_only, TimeSpan time_only, bool on, string axis)
          {
            _DateOnly = date_only;
            _TimeOnly = time_only;
            _Axis = axis;
            On = on;
          }
          /// <summary>
          /// A null or empty field gives the localized Enable or Disable label, "axis" gives the
          /// output id, and any other field gives null.
          /// </summary>
          public string GetText(string field_name)
          {
            switch (field_name)
            {
              case null:
              case "":
                if(On)
                  return TextTranslator.RET("Резерв: Разрешить", "Reserve: Enable");
                else
                  return TextTranslator.RET("Резерв: Запретить", "Reserve: Disable");
              case "axis":
                return Axis;
            }
            return null;
          }
          /// <summary>
          /// Orders by date first and only then by time of day. A point at 24:00 on day d therefore
          /// sorts after every other point of d but before d+1 at 00:00, though both have the same
          /// Time. The BinarySearch calls below rely on this order.
          /// </summary>
          public int CompareTo(TimelineItem y)
          {
            var ret = _DateOnly.CompareTo(y._DateOnly);
            if (ret != 0)
              return ret;
            return _TimeOnly.CompareTo(y._TimeOnly);
          }
          public override string ToString()
          {
            // The days part is shown in parentheses only when the time of day reaches a whole day,
            // as for 24:00.
            return Time.ToString()+ (_TimeOnly.Days==0?"":"("+ _TimeOnly.Days.ToString()+") ") +" \t "+ On.ToString();
          }
        } //TimeLineItem

        private IPluginSite PluginSite;
        private IEventServerConnection EventSubscription;
        private EvtAddress SenderAddress;
        private EvtAddress SwitcherAddress;
        private System.Threading.Timer Timer;
        private ImChronos Chronos;

        private System.TimeSpan OneDay = new System.TimeSpan(1,0,0,0);
        /// <summary>
        /// Keyed by out_id. Each list is kept sorted by TimelineItem.CompareTo and is touched only
        /// under lock(Timelines).
        /// </summary>
        private Dictionary<string, List<TimelineItem>> Timelines = new Dictionary<string, List<TimelineItem>>();
        /// <summary>
        /// Starts one timeout in the past, so the first tick 10 s after ConfigFinished finds 70 s
        /// elapsed and sends a request.
        /// </summary>
        private DateTime LastAnswer = DateTime.UtcNow - AnswerTimeout;
        /// <summary>
        /// Latest window end passed to GetItems. The early default means nothing has been handed to
        /// the scheduler yet.
        /// </summary>
        private DateTime WasAskedTill = new DateTime(1900, 1, 1);

        public Receiver()
        {
        }

        public void SetSite(IPluginSite site)
        {
            PluginSite = site;
        }

        /// <summary>
        /// SchedulerId reads PluginSite, so the scheduler is removed before PluginSite is cleared.
        /// </summary>
        public void Shutdown()
        {
            if (Timer != null)
            {
              Timer.Dispose();
              Timer = null;
            }
            DigiChronos.RemoveScheduler(SchedulerId);
            if (EventSubscription != null)
              EventSubscription.Disconnect();
            EventSubscription = null;
            PluginSite = null;
        }

        /// <summary>
        /// If either address is missing or invalid, the method logs and returns, leaving the plugin
        /// with no scheduler, subscription or timer.
        /// </summary>
        public void ConfigFinished()
        {
            if (SenderAddress == null || !SenderAddress.IsValid)
            {
                DebugLog.DoDbgLog("MAIN", "AutoReserveReceiver", "Sender address was not set", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                return;
            }

            if (SwitcherAddress == null || !SwitcherAddress.IsValid)
            {
                DebugLog.DoDbgLog("MAIN", "AutoReserveReceiver", "Switcher address was not set", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                return;
            }

            DigiChronos.AddScheduler(this);
            EventSubscription = EventManager.Connect(this, "AutoReserveReceiver");
            EventSubscription.Subscribe("AUTO_RESERVE_INFO", null, null, SenderAddress.Host);
            if (!SenderAddress.IsLocal)
            {
              // For a remote sender, HOST_CONNECTED lets OnHostConnected force a fresh request
              // when that host connects.
              EventSubscription.Subscribe("HOST_CONNECTED", null, null);
            }
            // First check after 10 s, then every 30 s.
            Timer = new System.Threading.Timer(TimerTester, null, 10000, 30000);
        }

        /// <summary>
        /// Each line must be exactly a key and a value, and the key is matched case-insensitively.
        /// A bad address still overwrites the field, so ConfigFinished later refuses to start.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            if (strings.Length != 2)
                return false;

            switch (strings[0].ToLower())
            {
                case "sender":
                  SenderAddress = new EvtAddress(strings[1]);
                  if (!SenderAddress.IsValid)
                    return false;
                  break;
                case "switcher":
                  SwitcherAddress = new EvtAddress(strings[1]);
                  if (!SwitcherAddress.IsValid)
                    return false;
                  break;
                default:
                    return false;
            }

            return true;
        }

        #region IEventEndPoint Members
        /// <summary>
        /// Reads PluginSite, so SetSite must have run first.
        /// </summary>
        public string EventEndPointName { get { return PluginSite.UniqueId; } }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        private void OnHostConnected(IEvent evt)
        {
          var host = evt.GetValue("HOST_NAME").ToString();
          if (host != SenderAddress.Host)
            return;
          // Set two timeouts back, so the next timer tick sends a request.
          LastAnswer = DateTime.UtcNow - AnswerTimeout - AnswerTimeout;
        }

        /// <summary>
        /// Turns one day of blocks for one output into sorted switch points, then swaps them in for
        /// that date in the output's timeline.
        /// </summary>
        private void OnReserveInfo(IEvent evt)
        {
            // Any answer, even one with no blocks, pauses polling for AnswerTimeout.
            LastAnswer = DateTime.UtcNow;
            var outp = evt.GetValue("out_id").ToString();

            var date_only = DateTime.ParseExact(evt.GetValue("date").ToString(), "yyyy-MM-dd", null);
            var blocks = evt.FindNode("blocks");
            var timeLineItems = new List<TimelineItem>();

            foreach (IValueContainer block in blocks)
            {
                bool state = int.Parse(block.GetValue("state").ToString())!=0;
                // The first character of the node name is dropped. For a name like "x09:30", hours
                // is 9 and "00:30" parses to 30 minutes, giving 09:30.
                var time = block.ContainerName.Substring(1);
                var hours = int.Parse(time.Substring(0, 2));
                var on_time = new TimeSpan(hours, 0, 0);
                TimeSpan time_inside_the_hour;
                if (!TimeSpan.TryParse("00" + time.Substring(2), out time_inside_the_hour))
                {
                    DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "Can't parse time:"+time, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                    continue;
                }
                // A block at hour 24 or later is accepted only as an OFF point.
                if (on_time >= OneDay && state==true)
                {
                    DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "Block starts ater day end. Ignored. Time:" + time, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
                    continue;
                }
                on_time+= time_inside_the_hour;
                // Capped at 24:00, so an OFF block "x24:30" becomes exactly 24:00.
                if (on_time > OneDay)
                  on_time = OneDay;

                timeLineItems.Add(new TimelineItem(date_only, on_time, state, outp));
                // A point at 24:00 ends the day, and no later block is read.
                if (on_time >= OneDay)
                    break;
            }

            timeLineItems.Sort();
            if (timeLineItems.Count>0)
            {
              // These checks only log; the points are still stored.
              if ((timeLineItems.Count % 2) == 1)
                DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "Number of points should be EVEN", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
              if (timeLineItems.First().On == false || timeLineItems.Last().On == true)
                DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "First point should be ON and last OFF", EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
            }
            //add state 0:00-0:00 to timeline to make sure Timelines holds day previos request
            if (timeLineItems.Count == 0 || timeLineItems.First().Time > date_only)
              timeLineItems.Insert(0, new TimelineItem(date_only, new TimeSpan(), false, outp));
            // Set when the scheduler has to read the items again: for a new output, or when the
            // new day starts before the window it has already been given.
            var added = false;
            lock (Timelines)
            {
              List<TimelineItem> timeline = null;
              Timelines.TryGetValue(outp, out timeline);
              if (timeline == null)
              {
                timeline = new List<TimelineItem>();
                Timelines.Add(outp, timeline);
                added = true;
              }

              //refresh chronos yet now
              if (!added)
                added = timeLineItems.Count>0 && timeLineItems[0].Time < WasAskedTill;

              // Because dates are compared first, the previous day's 24:00 point sorts below
              // daystart and this day's 24:00 point below nextd. The removed range is thus exactly
              // this date's old points.
              var daystart = new TimelineItem(date_only, new TimeSpan(), false, null); //null!!!!
              var nextd = new TimelineItem(date_only + OneDay, new TimeSpan(), false, null);
              var start_at = timeline.BinarySearch(daystart);
              var at = (start_at >= 0 ? start_at : ~start_at);
              var end_at = timeline.BinarySearch(nextd);
              var count_to_remove = (end_at >= 0 ? end_at : ~end_at) - at;
              if (count_to_remove > 0)
                timeline.RemoveRange(at, count_to_remove);

              // The batch is sorted and lies between the two bounds, so inserting it at 'at' keeps
              // the list sorted.
              timeline.InsertRange(at, timeLineItems);

              // Old days are trimmed against the local date.
              var yesterday = new TimelineItem(DateTime.Now.Date - OneDay, new TimeSpan(), false, null); //null!!!!
              var last_to_remove = timeline.BinarySearch(yesterday);

              // If yesterday's midnight is missing, the last point before it is kept as the state
              // in force. Example: with insertion point 2, last_to_remove is 1 and only index 0
              // goes.
              if (last_to_remove < 0)
                last_to_remove = ~last_to_remove - 1;
              if (last_to_remove > 0)
                timeline.RemoveRange(0, last_to_remove);

              string text = outp;
              foreach (var item in timeline)
              {
                text += "\n\t" + item.ToString();
              }
              DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "Current state is:\n"+ text, EVT_LOG_TYPE.EVT_LOG_TYPE_ANY);
            }
            // Refresh runs after the lock is released.
            if (added)
              Chronos.Refresh(this);
        }

        public IEvent OnEvent(IEvent evt)
        {
          switch(evt.Type)
          {
            case "AUTO_RESERVE_INFO":
              OnReserveInfo(evt);
              break;
            case "HOST_CONNECTED":
              OnHostConnected(evt);
              break;
            default:
              DebugLog.DoDbgLog("MAIN", PluginSite.UniqueId, "Unknown event:"+evt.Type, EVT_LOG_TYPE.EVT_LOG_TYPE_ERROR);
              break;
          }
          return null;
        }

        #endregion
        #region ImSchedule

        /// <summary>
        /// For each output, returns the points in [from, to) with repeated states dropped. With
        /// prehistory, it also returns the point just before from that sets the state in force.
        /// </summary>
        public virtual List<ImScheduled> GetItems(DateTime from, DateTime to, bool prehistory)
        {
            var ret = new List<ImScheduled>();
            lock(Timelines)
            {
              foreach (var timelinep in Timelines)
              {
                var timeline = timelinep.Value;
                // A midnight bound becomes the previous date at 24:00. It then matches that day's
                // 24:00 point, which has the same instant, and sorts before all points of the new
                // date.
                var min = from.TimeOfDay == new TimeSpan() ? new TimelineItem(from.Date - OneDay, OneDay, false, null) : new TimelineItem(from.Date, from.TimeOfDay, false, null);
                var max = to.TimeOfDay == new TimeSpan() ? new TimelineItem(to.Date - OneDay, OneDay, false, null) : new TimelineItem(to.Date, to.TimeOfDay, false, null);
                int start_at = timeline.BinarySearch(min);
                int startIndex = start_at >= 0 ? start_at : ~start_at;
                int end_at = timeline.BinarySearch(max);
                int endIndex = end_at >= 0 ? end_at : ~end_at;
                // Steps back one point so the state in force at 'from' is included.
                if (startIndex > 0 && prehistory)
                    startIndex--;

                var happend = new List<TimelineItem>();
                for (int i = startIndex; i < endIndex; i++)
                {
                  var item = timeline[i];

                  //inside
                  if (happend.Count == 0)
                  {
                    happend.Add(item);
                    continue;
                  }

                  //remove old
                  if (happend.Last().Time == item.Time)
                  {
                    // When two points share an instant, such as d 24:00 and d+1 00:00, the earlier
                    // one is dropped. The --i makes the loop check the later point again against
                    // the new last entry.
                    happend.RemoveAt(happend.Count - 1);
                    --i;
                    continue;
                  }

                  //add if valid
                  if (happend.Last().On != item.On)
                    happend.Add(item);
                }

                foreach (var item in happend)
                  ret.Add(item);
              }
              // Records the horizon that OnReserveInfo compares new data against.
              WasAskedTill = to;
            }//lock

            return ret;
        }//GetItems

        /// <summary>
        /// Sends one SWITCH_BY_SCH event to the switcher, with one node per output that has points
        /// due.
        /// </summary>
        public virtual void Happend(Dictionary<string, List<ImScheduled>> happend)
        {
            var evt = EventManager.CreateDigiEvent();
            evt.Type = "SWITCH_BY_SCH";
            evt.Receiver = SwitcherAddress.Address;
            evt.Sender = PluginSite.UniqueId;
            var index = 0;
            foreach (var item in happend)
            {
                // Only the first due item of each output sets its reserve state.
                var val = item.Value[0] as TimelineItem;
                // Nodes are named by position: "0000", "0001" and so on.
                var subitem = evt.CreateNode(index.ToString("D4"), "");
                subitem.SetValue("Output", item.Key);
                subitem.SetValue("ReserveSet", 1);
                subitem.SetValue("ReserveOn", val.On?1:0);
                ++index;
            }
            EventManager.FireEvent(evt);
        }

        public virtual string SchedulerId { get { return PluginSite.UniqueId; } }

        public virtual void OnInclude(ImChronos chronos)
        {
          Chronos = chronos;
        }

        public virtual void OnExclude()
        {
        }
        #endregion //ImScheduler

        //METHODS
        private void TimerTester(object state)
        {
            // Polls only while answers are overdue, so a sender that keeps answering is not asked
            // again.
            if (DateTime.UtcNow - LastAnswer > AnswerTimeout)
              RequestState();
        }
        /// <summary>
        /// Fire-and-forget; the reply arrives later as AUTO_RESERVE_INFO and is handled in
        /// OnReserveInfo.
        /// </summary>
        private void RequestState()
        {
          var evt = EventManager.CreateDigiEvent();
          evt.Type = "GET_AUTO_RESERVE_INFO";
          evt.Receiver = SenderAddress.Address;
          evt.Sender = PluginSite.UniqueId;
          EventManager.FireEvent(evt);
        }

    }
}
