/*
 * Forwards player state from notification events to a value server. It asks each configured player
 * module for progress notifications and renews those requests on a background thread. For each
 * incoming NOTIFY event it copies the player parameters to the item's value, sends one progress
 * value per loaded element, and sends a queue value built from schedule block and element data.
 * The queue is rebuilt only when the list of loaded elements changes. Opened schedules are cached
 * per date and old dates are disposed on the UI thread, and every schedule access is marshalled to
 * the parent control's thread through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using D3API.Common;
using D3API.Generic;
using Solrovan.AirSchedule;
using Solrovan.Events;
using Solrovan.Sys;

namespace Solrovan.Plugins
{
    class DoPlayerInfoSource : IEventEndPoint
	{
        /// <summary>
        /// Lifetime in milliseconds requested in every ASK_NOTIFY (NOTIFY_MS). The renewal thread
        /// in Start resends at half of this, so each request is repeated twice within one requested
        /// period.
        /// </summary>
        private const int TO_PROGRESS_SUBSCRIBE_DURATION_MS = 30000;

        /// <summary>
        /// Used as the event endpoint name and as the Sender of every outgoing event. The
        /// constructor replaces this default value.
        /// </summary>
        public string UniqueID = "DoIndicatorInfoSource";
        string LogEventID = "MAIN";

        /// <summary>
        /// Connection created in the constructor and released in Shutdown. UpdateItem uses it to
        /// subscribe again to NOTIFY with a per-host filter.
        /// </summary>
        IEventServerConnection EventSubscription;
        /// <summary>
        /// Control whose thread runs all schedule and folder access. Calls from other threads are
        /// passed through Invoke, and they are skipped once destroy is set or the control is
        /// disposing.
        /// </summary>
        Control ParentCtrl;

        public volatile SettingItemCollection<SettingItem> Items = new SettingItemCollection<SettingItem>();
        /// <summary>
        /// Set by Stop and never cleared. After that, Invoke calls are skipped, so pending schedule
        /// lookups come back empty.
        /// </summary>
        volatile bool destroy;
        ManualResetEvent eventSubscribeUpdate;
        Thread thrSubscribeUpdate;
        /// <summary>
        /// Modules whose ASK_NOTIFY was sent successfully, which the renewal thread resends to. It
        /// is also the lock object for that thread and for subscribeToProgress.
        /// </summary>
        volatile HashSet<string> subscribe_to_progress = new HashSet<string>();
        /// <summary>
        /// Progress value ids whose SET_VALUE_OPTIONS event has already been sent. Options go out
        /// once per id for the life of the instance.
        /// </summary>
        volatile HashSet<string> set_value_options = new HashSet<string>();

        /// <summary>
        /// Cache of element lists, keyed by module, value name and schedule. It holds the last list
        /// of loaded elements and any queue event not yet sent.
        /// </summary>
        volatile Dictionary<string, ElemsCacheData> playersElmsCache = new Dictionary<string, ElemsCacheData>();

        /// <summary>
        /// Time of the last eviction check in elementInfoMethod. Together with
        /// _ClearCacheWaitMinutes it limits cache eviction to once a minute.
        /// </summary>
        private DateTime _ClearCacheDT = DateTime.Now;
        private int _ClearCacheWaitMinutes = 1;
        /// <summary>
        /// Schedules opened per calendar date and then per schedule name. SortedDictionary keeps
        /// the dates in ascending order, so Keys.First() is the oldest cached date.
        /// </summary>
        private volatile SortedDictionary<DateTime, Dictionary<string, ISchedule>> schedulesCacheByDate = new SortedDictionary<DateTime, Dictionary<string, ISchedule>>();


        /// <summary>
        /// Hooks item updates and connects to the event manager. It subscribes to NOTIFY with no
        /// sender filter until UpdateItem narrows this per item.
        /// </summary>
        public DoPlayerInfoSource(string uniqueID, string log_event_id, Control parent_control)
        {
            UniqueID = uniqueID; LogEventID = log_event_id;
            ParentCtrl = parent_control;

            Items.Update += UpdateInfoByItem;
            DebugLog.Register(LogEventID, "Player InfoSource plugin", false);

            EventSubscription = EventManager.Connect(this,"PluginThread");
            EventSubscription.Subscribe("NOTIFY", null, null);
        }

        /// <summary>
        /// Stops the renewal thread before disconnecting, so no ASK_NOTIFY is sent on a connection
        /// that has been released.
        /// </summary>
        internal void Shutdown()
        {
            Stop();

            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        internal void Add(SettingItem item)
        {
            if (item == null) return;
            Items.Add(item);
        }

        /// <summary>
        /// Starts the renewal thread. Because the loop is a do-while, the first round of ASK_NOTIFY
        /// events is sent at once, and later rounds every 15000 ms (30000 / 2). The loop ends when
        /// Stop sets eventSubscribeUpdate, which makes WaitOne return true.
        /// </summary>
        internal void Start()
        {
            eventSubscribeUpdate = new ManualResetEvent(false);
            thrSubscribeUpdate = new Thread(() =>
            {
                int wait_time_ms = TO_PROGRESS_SUBSCRIBE_DURATION_MS / 2;

                do
                {
                    // subscribeToProgress takes the same lock again, which Monitor allows on the
                    // same thread. For modules already in the set it adds nothing, so the set is
                    // not changed while it is being enumerated.
                    lock (subscribe_to_progress)
                    {
                        foreach (string player_mid in subscribe_to_progress)
                            subscribeToProgress(player_mid);
                    }
                } while (!eventSubscribeUpdate.WaitOne(wait_time_ms, true));
            });
            thrSubscribeUpdate.Start();
        }
        /// <summary>
        /// Can be called before Start, because the wait handle is checked for null. The thread gets
        /// 5000 ms to leave its loop before it is aborted.
        /// </summary>
        internal void Stop()
        {
            destroy = true;
            if (eventSubscribeUpdate != null)
            {
                eventSubscribeUpdate.Set();
                if (!thrSubscribeUpdate.Join(5000))
                {
                    DebugLog.DoDbgLog(LogEventID, UniqueID, "Thread SubscribeUpdate is Aborted!", EVT_LOG_TYPE.LOG_WARNING);
                    thrSubscribeUpdate.Abort();
                }
                eventSubscribeUpdate.Close();
            }
            eventSubscribeUpdate = null;
        }

        //Update SettingItem
        internal void UpdateInfoByItem(ISettingItem item)
        {
            if (item == null) return;
            UpdateItem((SettingItem)item);

            subscribeToProgress(((SettingItem)item).PlayerAddress);
        }
        /// <summary>
        /// Sends an ASK_NOTIFY asking module_name for PROGRESS notifications directly for 30000 ms.
        /// The module joins the renewal set only when FireEvent succeeds, and a module already in
        /// the set stays there after a failed send. Null or empty names are ignored.
        /// </summary>
        void subscribeToProgress(string module_name)
        {
            if (string.IsNullOrEmpty(module_name)) return;

            lock (subscribe_to_progress)
            {
                IEvent evt = EventManager.CreateDigiEvent();
                evt.Type = "ASK_NOTIFY";
                evt.Receiver = module_name;
                evt.Sender = UniqueID;
                evt.SetValue("NOTIFY_NAME", "PROGRESS");
                evt.SetValue("NOTIFY_MS", TO_PROGRESS_SUBSCRIBE_DURATION_MS);
                evt.SetValue("NOTIFY_DIRECT", 1);

                if (EventManager.FireEvent(evt))
                {
                    if (!subscribe_to_progress.Contains(module_name)) subscribe_to_progress.Add(module_name);    
                }
                else DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event ASK_NOTIFY. Player module name is \"" + module_name + "\".", EVT_LOG_TYPE.LOG_WARNING);
            }
        }


        //IEventEndPoint
        public string EventEndPointName { get { return UniqueID; } }
        /// <summary>
        /// Accepts every event here. OnEvent then drops anything that is not NOTIFY.
        /// </summary>
        public bool OnAcceptEvent(IEvent evt) { return true; }
        /// <summary>
        /// Processes a NOTIFY from a player and always returns null, so no reply event is produced.
        /// Items match when their PlayerAddress equals the event's Sender and they have both a
        /// ValueName and a Schedule. Any exception ends the loop over the remaining items and is
        /// only logged.
        /// </summary>
        public IEvent OnEvent(IEvent incoming)
        {
            if (incoming == null || incoming.Type != "NOTIFY") return null;
            try
            {
                IValueContainer notify_params = incoming.FindNode("PARAMS");
                IValueContainer notify_progress = incoming.FindNode("PROGRESS");

                string module_mid = incoming.Sender;
                ISettingItem[] items = Items.Fixed;
                foreach (SettingItem item in items)
                {
                    if (item.PlayerAddress != module_mid) continue;
                    if (string.IsNullOrEmpty(item.ValueName)) continue;
                    if (string.IsNullOrEmpty(item.Schedule)) continue;

                    SendPlayerInfo(notify_params, item);

                    // The cache is per player module, value name and schedule. The queue event is rebuilt only when the
                    // identity of the loaded elements changes, not on every progress tick.
                    ElemsCacheData elm_cache_data = null;
                    if (notify_progress != null)
                    {
                        // If ELEMS is missing, Convert.ToInt32(null) gives 0, which leads to an
                        // empty element list. A negative count makes the array allocation in
                        // GetElemsCache throw, and the catch below handles it.
                        int elems_count = Convert.ToInt32(notify_progress.GetValue("ELEMS"));

                        ElemsCache[] newElemsCache = GetElemsCache(elems_count, notify_progress, item.Schedule);

                        ElemsCache[] oldElemsCache = null;
                        // The newline separators keep the parts apart, so module "A" with value
                        // "BC" and module "AB" with value "C" produce different keys.
                        string cache_key = module_mid + "\n" + item.ValueName + "\n" + item.Schedule;
                        lock (playersElmsCache)
                        {
                            if (playersElmsCache.ContainsKey(cache_key))
                            {
                                elm_cache_data = playersElmsCache[cache_key];
                                oldElemsCache = elm_cache_data.ElemsCache;
                            }

                            // Rebuilds the queue event only when the element list differs in
                            // length, order, name, file (ignoring case), ID or block ID. GetElems
                            // may open schedules on the UI thread while this lock is held.
                            if (oldElemsCache == null || !ElmsCacheEqual(oldElemsCache, newElemsCache))
                            {
                                IEvent evtElems = GetElems(newElemsCache, notify_progress, item.Schedule);
                                if (elm_cache_data == null)
                                {
                                    elm_cache_data = new ElemsCacheData();
                                    playersElmsCache.Add(cache_key, elm_cache_data);
                                }
                                elm_cache_data.ElemsCache = newElemsCache;

                                elm_cache_data.EventElems = evtElems;
                            }
                        }

                        if (elm_cache_data != null)
                        {
                            // Sends one progress value per element, named ValueName.progress.N,
                            // where N is the element's index.
                            for(int i=0; i< elm_cache_data.ElemsCache.Length; i++)
                            {
                                ElemsCache elemCache = elm_cache_data.ElemsCache[i];

                                IValueContainer notify_progress_elem = null;
                                if (notify_progress_elem == null) notify_progress_elem = notify_progress.FindNode(elemCache.elem_name);
                                if (notify_progress_elem == null)
                                {
                                    DebugLog.DoDbgLog("MAIN", UniqueID, "Element name \"" + elemCache.elem_name + "\" is not found in node \"PROGRESS\".", EVT_LOG_TYPE.LOG_WARNING);
                                    continue;
                                }

                                // For example, with ValueName "P1" the element at index 2 sends
                                // "P1.progress.2".
                                var value_name_progress = string.Format("{0}.progress.{1}", item.ValueName, i);
                                if (!set_value_options.Contains(value_name_progress))
                                {
                                    IEvent so_evt = EventManager.CreateDigiEvent();
                                    so_evt.Type = "SET_VALUE_OPTIONS";
                                    so_evt.Receiver = item.GetValueServerEventAddress();
                                    so_evt.Sender = UniqueID;
                                    so_evt.SetValue("ValueId", value_name_progress);
                                    // Progress values are configured with StoreValue 0 before the
                                    // first SET_VALUE to that id. If this send fails, the whole
                                    // notification is abandoned, including the queue and any
                                    // remaining items.
                                    so_evt.SetValue("StoreValue", 0);
                                    if (EventManager.FireEvent(so_evt))
                                    {
                                        lock(set_value_options) set_value_options.Add(value_name_progress);
                                    }
                                    else
                                    {
                                        DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event SET_VALUE_OPTIONS. Value ID = \"" + value_name_progress + "\".", EVT_LOG_TYPE.LOG_WARNING);
                                        return null;
                                    }
                                }
                                // POS_S10 and SIZE_S10 are in tenths, so both are divided by 10.
                                // Example: SIZE_S10 = 1200 and POS_S10 = 300 give State Active,
                                // StartPos 120.0 and Position 90.0, which is the remaining amount.
                                // POS_S10 = 0 gives StateNotActivated.
                                uint elem_pos = Convert.ToUInt32(notify_progress_elem.GetValue("POS_S10"));
                                uint elem_size = Convert.ToUInt32(notify_progress_elem.GetValue("SIZE_S10"));

                                IEvent evt = EventManager.CreateDigiEvent();
                                evt.Type = "SET_VALUE:" + value_name_progress;
                                evt.Receiver = item.GetValueServerEventAddress();
                                evt.Sender = UniqueID;
                                evt.SetValue("State", (elem_pos == 0) ? ETimerState.StateNotActivated.ToString() : ETimerState.StateActive.ToString());
                                evt.SetValue("StartPos", Convert.ToSingle(elem_size) / 10.0F);
                                // The subtraction is done in float, so a position larger than the
                                // size gives a negative Position instead of a wrapped uint.
                                evt.SetValue("Position", (Convert.ToSingle(elem_size) - Convert.ToSingle(elem_pos)) / 10.0F);
                                if (EventManager.FireEvent(evt))
                                {
                                    lock (set_value_options) set_value_options.Add(value_name_progress);
                                }
                                else DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event "+evt.Type+".", EVT_LOG_TYPE.LOG_WARNING);
                            }


                            // With no elements, calling with elmNum -1 only runs cache eviction
                            // and creates an empty event. The empty queue is therefore sent on
                            // every notification, whereas a non-empty queue is sent only after a
                            // change.
                            if ((elm_cache_data.ElemsCache == null) || (elm_cache_data.ElemsCache.Length == 0))
                            {
                                elementInfoMethod(null, 0, 0, - 1, false, item.Schedule, ref elm_cache_data.EventElems);
                            }

                            if (elm_cache_data.EventElems != null)
                            {
                                elm_cache_data.EventElems.Type = string.Format("SET_VALUE:{0}.queue", item.ValueName);
                                elm_cache_data.EventElems.Receiver = item.GetValueServerEventAddress();
                                elm_cache_data.EventElems.Sender = UniqueID;
                                if (!EventManager.FireEvent(elm_cache_data.EventElems))
                                {
                                    DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event " + elm_cache_data.EventElems.Type + ".", EVT_LOG_TYPE.LOG_WARNING);
                                }
                                // Cleared after one send, so an unchanged element list does not
                                // send the queue again on later progress ticks.
                                elm_cache_data.EventElems = null;
                            }
                        }
                    }
                } 
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", UniqueID, ex.ToString(), EVT_LOG_TYPE.LOG_WARNING);
            }
            return null;
        }

        /// <summary>
        /// Adds the node ELEM_{elmNum} to elements, holding the element's status and the serialized
        /// block and element found in the named schedule for today. It creates elements when null.
        /// It first evicts the oldest cached date's schedules when more than one date is cached,
        /// the local hour is 1 or later, and at least one minute has passed since the last check.
        /// It returns false when the schedule cannot be opened or the lookup throws.
        /// </summary>
        private bool elementInfoMethod(string blk_filename, uint blockID, uint elmID, int elmNum, bool playing, string scheduleName, ref IEvent elements)
        {
            DateTime dt = DateTime.Now;
            if(dt.Hour >= 1)
            {
                TimeSpan ts = DateTime.Now - _ClearCacheDT;
                if (ts.TotalMinutes >= _ClearCacheWaitMinutes)
                {
                    _ClearCacheDT = DateTime.Now;
                    // Only the oldest date is removed per check, and the newest date is always
                    // kept. Eviction never runs between 00:00 and 00:59.
                    if(schedulesCacheByDate.Count > 1)
                    {
                        DateTime oldest_dt = schedulesCacheByDate.Keys.First();
                        lock(schedulesCacheByDate)
                        {
                            Dictionary<string, ISchedule> oldest_schedules = schedulesCacheByDate[oldest_dt];
                            schedulesCacheByDate.Remove(schedulesCacheByDate.Keys.First());
                            DebugLog.DoDbgLog(LogEventID, EventEndPointName, string.Format("Clear cache for schedules {0}, schedules count = {1}.", oldest_dt, oldest_schedules.Count), EVT_LOG_TYPE.DL_NONE);

                            lock (oldest_schedules)
                            {
                                foreach (string name in oldest_schedules.Keys)
                                {
                                    try
                                    {
                                        ISchedule cached = oldest_schedules[name];
                                        DateTime dtSchedule = cached.Date;
                                        // Schedules are disposed on the UI thread, like every
                                        // other schedule access. A failure to dispose one schedule
                                        // is logged and the rest are still disposed.
                                        MethodInvoker invoker = new MethodInvoker(delegate ()
                                        {
                                            cached.Dispose();
                                        });
                                        if (ParentCtrl.InvokeRequired)
                                        {
                                            if ((!destroy) && !ParentCtrl.Disposing) ParentCtrl.Invoke(invoker);
                                        }
                                        else invoker();
                                        DebugLog.DoDbgLog(LogEventID, EventEndPointName, string.Format("Schedule {0} \"{1}\" disposed.", name, dtSchedule.ToString("dd.MM.yyyy")), EVT_LOG_TYPE.DL_NONE);
                                    }
                                    catch (Exception ex)
                                    {
                                        DebugLog.DoDbgLog("MAIN", EventEndPointName, ex.ToString(), EVT_LOG_TYPE.LOG_WARNING);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (elements == null) elements = EventManager.CreateDigiEvent();
            // elmNum -1 is the call from OnEvent for an empty list: the elements event is created,
            // and no element node is added.
            if (elmNum == -1) return true;

            if (blk_filename == null) blk_filename = string.Empty;

            IScheduleBlock sch_block = null;
            IMediaElem bl_elem = null;

            // getBlkDateTime returns today's date at midnight, so every element is looked up in
            // the schedule for today.
            DateTime schedule_dt = getBlkDateTime(blk_filename);
            ISchedule schedule = null;

            lock (schedulesCacheByDate)
            {
                Dictionary<string, ISchedule> schedules = null;
                if (schedulesCacheByDate.ContainsKey(schedule_dt))
                {
                    schedules = schedulesCacheByDate[schedule_dt];
                    if (schedules.ContainsKey(scheduleName))
                    {
                        schedule = schedules[scheduleName];
                    }    
                }
                else
                {
                    schedules = new Dictionary<string, ISchedule>();  
                    schedulesCacheByDate.Add(schedule_dt, schedules);
                }

                // A schedule that could not be opened is not cached, so the next call tries to
                // open it again.
                if ((schedule == null) && (schedules != null))
                {
                    try
                    {
                        // Opens the schedule from the folder whose name matches exactly, on the UI
                        // thread. If the Invoke is skipped because destroy is set or the control
                        // is disposing, schedule stays null and the method returns false.
                        MethodInvoker invoker = new MethodInvoker(delegate ()
                        {
                            IScheduleFolder[] schFolders = getScheduleFolders();
                            if (schFolders != null)
                            {
                                foreach (IScheduleFolder folder in schFolders)
                                {
                                    if(folder.Name == scheduleName)
                                    {
                                        schedule = folder.OpenSchedule(schedule_dt);

                                        DebugLog.DoDbgLog(LogEventID, EventEndPointName, string.Format("OpenSchedule: {0} \"{1}\"", schedule_dt, scheduleName), EVT_LOG_TYPE.DL_NONE);
                                        break;
                                    }
                                }
                            }
                        });
                        if (ParentCtrl.InvokeRequired)
                        {
                            if ((!destroy) && !ParentCtrl.Disposing) ParentCtrl.Invoke(invoker);
                        }
                        else invoker();
                    }
                    catch (Exception ex)
                    {
                        schedule = null;
                        DebugLog.DoDbgLog("MAIN", EventEndPointName, ex.ToString(), EVT_LOG_TYPE.LOG_WARNING);
                    }

                    if (schedule != null)
                    {
                        schedules.Add(scheduleName, schedule);
                    }
                }
            }

            if (schedule == null)
            {
                DebugLog.DoDbgLog("MAIN", EventEndPointName, string.Format("Schedule \"{0}\" not found.", scheduleName), EVT_LOG_TYPE.LOG_WARNING);
                return false;
            }

            try
            {
                MethodInvoker invoker = new MethodInvoker(delegate ()
                {
                    // Block file names are compared ignoring case. If no matching block holds an
                    // element with IdInScheduleBlock equal to elmID, sch_block ends up as the last
                    // matching block and bl_elem stays null.
                    foreach (IScheduleBlock block in schedule.Blocks)
                    {
                        if(String.Compare(block.FileName, blk_filename, true) == 0)
                        {
                            sch_block = block;

                            foreach (IMediaElem mediaElem in block.Elements)
                            {
                                if (mediaElem.IdInScheduleBlock == elmID)
                                {
                                    bl_elem = mediaElem;
                                    break;
                                }
                            }
                            if ((sch_block != null) && (bl_elem != null)) break;
                        }
                    }

                    // Clone runs on the UI thread, and the clones, not the objects found in the
                    // schedule, are serialized after the Invoke on the calling thread.
                    sch_block = sch_block == null ? null : (IScheduleBlock)sch_block.Clone();
                    if (bl_elem != null) bl_elem = (IMediaElem)bl_elem.Clone();

                    System.Windows.Forms.Application.DoEvents();
                });
                if (ParentCtrl.InvokeRequired)
                {
                    if ((!destroy) && !ParentCtrl.Disposing) ParentCtrl.Invoke(invoker);
                }
                else invoker();
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("MAIN", EventEndPointName, ex.ToString(), EVT_LOG_TYPE.LOG_WARNING);
                return false;
            }

            // The node name uses the element's index, so ELEM_N in the queue lines up with the
            // ELEM_N element in PROGRESS.
            IValueContainer elem = elements.CreateNode(string.Format("ELEM_{0}", elmNum));
            elem.SetValue("Status", playing ? "Playing" : "Loaded");

            if (sch_block != null)
            {
                IValueContainer node = elem.CreateNode("Block");
                sch_block.SaveTo(node, _serializeOptions);
            }

            if (bl_elem != null)
            {
                IValueContainer node = elem.CreateNode("Elem");
                bl_elem.SaveTo(node, _serializeOptions);
            }
            return true;
        }

        /// <summary>
        /// Returns the date part of the current local time. The file name does not affect the
        /// result.
        /// </summary>
        private DateTime getBlkDateTime(string blk_filename)
        {
            DateTime dt = DateTime.Now;

            return dt.Date;
        }
        /// <summary>
        /// Returns null when the call throws or when the Invoke is skipped because destroy is set
        /// or the control is disposing. Callers treat that as no folders.
        /// </summary>
        private IScheduleFolder[] getScheduleFolders()
        {
            IScheduleFolder[] schFolders = null;
            try
            {
                MethodInvoker invoker = new MethodInvoker(delegate ()
                {
                    bool loadTag = false;
                    schFolders = ScheduleManager.GetScheduleFolders(loadTag);
                });
                if (ParentCtrl.InvokeRequired)
                {
                    if ((!destroy) && !ParentCtrl.Disposing) ParentCtrl.Invoke(invoker);
                }
                else invoker();
            }
            catch
            {
                schFolders = null;
            }

            return schFolders;
        }

        /// <summary>
        /// An item naming a schedule that has no folder is logged and leaves the NOTIFY
        /// subscription as it was. An item with a null Schedule skips the check.
        /// </summary>
        private void UpdateItem(SettingItem item)
        {
            if (item.Schedule != null)
            {
                bool scheduleFound = false;
                IScheduleFolder[] schFolders = getScheduleFolders();
                if (schFolders != null)
                {
                    foreach (IScheduleFolder folder in schFolders)
                    {
                        if (folder.Name == item.Schedule)
                        {
                            scheduleFound = true;
                            break;
                        }
                    }
                }
                if (!scheduleFound)
                {
                    DebugLog.DoDbgLog("MAIN", EventEndPointName, string.Format("Schedule \"{0}\" is not found", item.Schedule), EVT_LOG_TYPE.LOG_WARNING);
                    return;
                }
            }

            // With a host given, NOTIFY is subscribed for that module on that host. Otherwise it
            // falls back to the unfiltered subscription made in the constructor.
            if (!string.IsNullOrEmpty(item.PlayerAddressMID.Host))
                EventSubscription.Subscribe("NOTIFY", item.PlayerAddressMID.Module, null, item.PlayerAddressMID.Host);
            else EventSubscription.Subscribe("NOTIFY", null, null);
        }


        /// <summary>
        /// Identity of one loaded element, as reported in PROGRESS, that decides whether the queue
        /// must be rebuilt.
        /// </summary>
        struct ElemsCache
        {
            public string elem_name;
            public string blk_filename;
            public uint ID;
            public uint blockID;

            /// <summary>
            /// Names must match exactly, file names match ignoring case, and both IDs must be
            /// equal.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj == null || !(obj is ElemsCache)) return false;
                ElemsCache other = (ElemsCache)obj;
                return (elem_name == other.elem_name) && (string.Compare(blk_filename, other.blk_filename, true) == 0) && (ID == other.ID) && (blockID == other.blockID);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }
        /// <summary>
        /// Per-key cache entry. EventElems holds a rebuilt queue event until OnEvent sends it and
        /// sets it back to null.
        /// </summary>
        class ElemsCacheData
        {
            public ElemsCache[] ElemsCache;
            public IEvent EventElems;
        }

        /// <summary>
        /// Compares position by position, so the same elements in another order count as a change.
        /// A null on either side also counts as a change and causes a rebuild.
        /// </summary>
        bool ElmsCacheEqual(ElemsCache[] oldElemsCache, ElemsCache[] newElemsCache)
        {
            if ((oldElemsCache == null) || (newElemsCache == null) || (newElemsCache.Length != oldElemsCache.Length))
                return false;

            for (int i = 0; i < oldElemsCache.Length; i++)
            {
                if (!oldElemsCache[i].Equals(newElemsCache[i])) return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the queue event by calling elementInfoMethod for each element with its index and
        /// a playing flag that is true when POS_S10 is not 0. It returns null for an empty array,
        /// for an empty schedule name, or when no element node is found. A false result from
        /// elementInfoMethod leaves that element out of the queue.
        /// </summary>
        IEvent GetElems(ElemsCache[] elemsCache, IValueContainer notify_progress, string schedule_name)
        {
            if (elemsCache == null || string.IsNullOrEmpty(schedule_name)) return null;

            IEvent evt = null;
            for (int i = 0; i < elemsCache.Length; i++)
            {
                ElemsCache elemCache = elemsCache[i];

                IValueContainer notify_progress_elem = null;
                if (notify_progress_elem == null) notify_progress_elem = notify_progress.FindNode(elemCache.elem_name);
                if (notify_progress_elem == null)
                {
                    DebugLog.DoDbgLog("MAIN", UniqueID, "Element name \"" + elemCache.elem_name + "\" is not found in node \"PROGRESS\".", EVT_LOG_TYPE.LOG_WARNING);
                    continue;
                }

                uint elem_pos = Convert.ToUInt32(notify_progress_elem.GetValue("POS_S10"));
                uint elem_size = Convert.ToUInt32(notify_progress_elem.GetValue("SIZE_S10"));

                elementInfoMethod(elemCache.blk_filename, elemCache.blockID, elemCache.ID, i, (elem_pos != 0), schedule_name, ref evt);
            }

            return evt;
        }

        /// <summary>
        /// Reads ELEM_0 to ELEM_{count-1} from PROGRESS. If a node is missing, its entry keeps the
        /// name but has a null file name and zero IDs. A missing BLK_FILE_NAME, ID or BLOCK_ID
        /// becomes an empty string or 0.
        /// </summary>
        ElemsCache[] GetElemsCache(int elems_count, IValueContainer notify_progress, string schedule_name)
        {
            ElemsCache[] elemsCache = new ElemsCache[elems_count];
            for (int i = 0; i < elems_count; i++)
            {
                elemsCache[i].elem_name = "ELEM_"+ i.ToString();

                IValueContainer notify_progress_elem = null;
                if (notify_progress_elem == null) notify_progress_elem = notify_progress.FindNode(elemsCache[i].elem_name);
                if (notify_progress_elem == null)
                {
                    DebugLog.DoDbgLog("MAIN", UniqueID, "Element name \"" + elemsCache[i].elem_name + "\" is not found in node \"PROGRESS\".", EVT_LOG_TYPE.LOG_WARNING);
                    continue;
                }

                object val = notify_progress_elem.GetValue("BLK_FILE_NAME");
                elemsCache[i].blk_filename = val == null ? string.Empty : val.ToString();
                val = notify_progress_elem.GetValue("ID");
                elemsCache[i].ID = val == null ? 0 : Convert.ToUInt32(val);
                val = notify_progress_elem.GetValue("BLOCK_ID");
                elemsCache[i].blockID = val == null ? 0 : Convert.ToUInt32(val);
            }

            return elemsCache;
        }



        internal enum PlayerMode : uint
        {
            PM_AUTO_NONE = 0,
            PM_AUTO_AUTO = 1,
            PM_AUTO_LIVE = 2,
            /// <summary>
            /// SendPlayerInfo compares MODE against this value and sends nothing when they are
            /// equal.
            /// </summary>
            UNKNOWN = UInt32.MaxValue
        }

        /// <summary>
        /// Copies every value under PARAMS into a SET_VALUE for the item's ValueName. A missing
        /// MODE converts to 0 and is sent. A MODE that cannot be converted throws before the try,
        /// which ends OnEvent's loop through its catch. Failures after that point are ignored.
        /// </summary>
        void SendPlayerInfo(IValueContainer notify_params, SettingItem settingItem)
        {
            if (notify_params == null) return;
            uint mode = Convert.ToUInt32(notify_params.GetValue("MODE"));

            if (mode == (uint)PlayerMode.UNKNOWN) return;

            try
            {
                IEvent evt = EventManager.CreateDigiEvent();
                evt.Type = "SET_VALUE:" + settingItem.ValueName;
                evt.Receiver = settingItem.GetValueServerEventAddress();
                evt.Sender = UniqueID;

                foreach (IValue val in notify_params.Values)
                {
                    evt.SetValue(val.Name, val.Value);
                }

                if (!EventManager.FireEvent(evt))
                    DebugLog.DoDbgLog("MAIN", UniqueID, "Failed to send event " + evt.Type + ".", EVT_LOG_TYPE.LOG_WARNING);
            }
            catch { }
        }


        public delegate void SettingItemHandler(DoPlayerInfoSource sender, SettingItem item);
        /// <summary>
        /// Shared by all instances for serializing blocks and elements into the queue. Blocks are
        /// saved without children or gain list, with their file name and calculated fields, and the
        /// matching element is saved as its own node.
        /// </summary>
        private static ScheduleSerializeOptions _serializeOptions = new ScheduleSerializeOptions()
        {
            PElemSaveSubjectText = true,
            PElemSaveCalculatedFields = true,
            SaveBlockCalculatedFields = true,
            BlkSaveFileName = true,
            SaveChildren = false,
            SaveGainlist = false
        };
    }
}
