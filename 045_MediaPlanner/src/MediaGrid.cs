/*
 * Loads a network's broadcast grid for a range of days and places stored spot positions into its
 * blocks, then writes edited positions and their per-schedule attributes back to the database.
 * Loading first picks, for each day, the grid whose begin date has passed and that grid's priority
 * day template, and turns the template's rows into GridBlock objects kept per date in a
 * reference-counted map. Each mp_positions row is then resolved to a phonogram of its media plan
 * and matched to a block by block id or by type, hour and ordinal position; rows without a usable
 * match are put into a temporary or borrowed-time block and listed as invalid. Several lookup
 * caches are shared by these steps and are cleared by age or by force before loads and saves.
 * Saving works either row by row or in batches sent as XML, after which the rows returned for
 * inserts are matched back to their in-memory spots by hash to assign database ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Globalization;
using Wintellect.PowerCollections;
using MediaPlanner.ObjectModel;
using MediaPlanner.DataAccess;
using MediaPlanner.Properties;
using D23API.Broadcasts.Models;
using D23API.Broadcasts.Helpers;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Diagnostics;

namespace MediaPlanner
{
	/// <summary>
	/// One instance serves one network; the loaded day lists, clocks and caches below live as long
	/// as the instance and are shared by every load and save method.
	/// </summary>
	public class MediaGrid
	{
		#region Local Variables
		/// <summary>
		/// Supplies the DataAccessor used for every query and the channels for alerts and error
		/// messages.
		/// </summary>
		private IMediaPlannerComponent component;
		/// <summary>
		/// Day lists keyed by the date at midnight; the indexer treats an entry whose RefCount has
		/// dropped to zero as not loaded and rebuilds it.
		/// </summary>
		private Dictionary<DateTime, GridBlockList> blocks = new Dictionary<DateTime, GridBlockList>();
		/// <summary>
		/// Clock objects keyed by clock id, so blocks from different days that use the same clock
		/// share one instance; RowToGridBlock refreshes its name each time a row mentions it.
		/// </summary>
		private Dictionary<int, Clock> clocks = new Dictionary<int, Clock>();
		/// <summary>
		/// Pairs of grid id and begin date, ascending by begin date as queried in GetAllGrids;
		/// refreshed by LoadBlocks and read by GetGrid.
		/// </summary>
		private List<KeyValuePair<int, DateTime?>> GridIds = new List<KeyValuePair<int, DateTime?>>();
		/// <summary>
		/// Day templates of every grid of the network, refreshed by LoadBlocks and filtered per
		/// grid in GetGridDay.
		/// </summary>
		private List<GridDay> GridDays = new List<GridDay>();
		private Network network;
		private Schedule schedule;
		// Cache for grid blocks data
		private Dictionary<int, MediaPlan> mediaplansCache = new Dictionary<int, MediaPlan>();
		private Dictionary<int, ExternalPhonogram> externalPhonogramsCache = new Dictionary<int, ExternalPhonogram>();
		/// <summary>
		/// Phonograms keyed by media plan id and plan number; GetPhonogram hands out clones on a
		/// hit so callers never share the cached object.
		/// </summary>
		private Dictionary<Pair<int, short>, Phonogram> phonogramsCache = new Dictionary<Pair<int, short>, Phonogram>();
		/// <summary>
		/// Position attributes keyed by position id; filled once while empty, emptied by
		/// ClearCache, and set to null when the background attribute query fails, so readers check
		/// for null.
		/// </summary>
		private Dictionary<int, List<PositionAttribute>> AttrsMap = new Dictionary<int, List<PositionAttribute>>();
		/// <summary>
		/// Raw block rows keyed by grid day id, so days that resolve to the same day template run
		/// the block query once; ClearCache leaves this map alone, and the load methods clear it
		/// themselves.
		/// </summary>
		private Dictionary<int, DataTable> gridBlocksCache = new Dictionary<int, DataTable>();
		/// <summary>
		/// Environment.TickCount value, in milliseconds, of the last time ClearCache emptied the
		/// lookup caches.
		/// </summary>
		private long cacheCreationTime = 0;
		#endregion

		/// <summary>
		/// Schedule stays null here and has to be assigned before any load with a version other
		/// than -1, because the versioned position query reads its Id.
		/// </summary>
		public MediaGrid(IMediaPlannerComponent component, Network network)
		{
			this.component = component;
			this.network = network;
			// By default position attributes are loaded together with the spots.
			SpotSimpleLoad = false;
		}

		#region Public Properties
		public IMediaPlannerComponent Component
		{
			get
			{
				return this.component;
			}
		}

		/// <summary>
		/// The live map itself is returned, so changes made through it affect every later lookup by
		/// date.
		/// </summary>
		public Dictionary<DateTime, GridBlockList> Blocks
		{
			get
			{
				return this.blocks;
			}
		}

        /// <summary>
        /// When true, the per-schedule position attributes are not queried and spots are loaded
        /// with their public parameters only.
        /// </summary>
        public bool SpotSimpleLoad { get; set; }

        public Network Network
		{
			get { return this.network; }
			set { this.network = value; }
		}

		/// <summary>
		/// Used by versioned loads to filter positions by schedule and to set the schedule of
		/// loaded media plans.
		/// </summary>
		public Schedule Schedule
		{
			get { return this.schedule; }
			set { this.schedule = value; }
		}
		#endregion

		#region Public Methods

        /// <summary>
        /// Returns one list per day that MediaPlannerUtils.EachDay yields between the two dates, in
        /// that day order, which TryFindSimilarBlock relies on when it steps back one day per list.
        /// Days missing from the map are loaded without spots and stored; days already present get
        /// one more reference on every call.
        /// </summary>
        private List<GridBlockList> GetAllGridBlockLists(DateTime first, DateTime last)
        {
            List<GridBlockList> lists = new List<GridBlockList>();

            IEnumerable<DateTime> eachDayRange = MediaPlannerUtils.EachDay(first, last);
            foreach (DateTime date in eachDayRange)
            {
                if (!this.blocks.ContainsKey(date))
                {
                    // Only the grid blocks are built here; the spots are added by the caller's
                    // LoadPhonograms pass.
                    GridBlockList list = new GridBlockList(this.LoadGridBlocks(date), date);
                    lists.Add(list);
                    // Marks the freshly built blocks as unchanged, so only later edits count as
                    // pending.
                    foreach (GridBlock block in list)
                        block.AcceptChanges();
                    this.blocks[date] = list;
                }
                else
                {
                    lists.Add(this.blocks[date]);
                    this.blocks[date].AddRef();
                }
            }

            return lists;
        }

		/// <summary>
		/// Load blocks
		/// </summary>
        public bool LoadBlocks(DateTime first, DateTime last, int version, bool showProgress, bool allowCancel = false)
		{
            // Forced clear, so media plans and attributes are re-read rather than taken from an
            // earlier load.
            this.ClearCache(true);

            // GridIds and GridDays must be refreshed before any day is built, because
            // LoadGridBlocks reads them through GetGrid and GetGridDay.
            this.GridIds = this.GetAllGrids(this.network.Id);
            this.GridDays = this.GetAllGridDays(this.network.Id);
            // This call builds the missing days; the calls in the branches below then find every
            // day present and return the same lists, adding one more reference each time.
            this.GetAllGridBlockLists(first, last);

            if (showProgress)
            {
                // A cancelled progress dialog ends the load with false; the day lists stay in the
                // map with whatever spots were placed before the cancel.
                if (!LoadPhonogramsWithProgress(first, last, GetAllGridBlockLists(first, last), version, allowCancel))
                {
                    return false;
                }
            }
            else
            {
                LoadPhonograms(first, last, GetAllGridBlockLists(first, last), version);
            }
			// Age-based clear plus an emptied block-row cache, so a later load queries the grid
			// templates again.
			this.ClearCache(false);
            this.gridBlocksCache.Clear();
            return true;
        }

		/// <summary>
		/// Gets all blocks of the grid.
		/// </summary>
        public GridBlockList this[DateTime date]
		{
			get
			{
				date = date.Date;

                GridBlockList list;
				// A list with RefCount zero is replaced by a new one, so unsaved edits held in the
				// old list are not carried over.
				if (!blocks.TryGetValue(date, out list) || list.RefCount == 0)
				{
                    // Clearing before and after keeps this single-day build from reading or
                    // leaving behind stale block rows and plan lookups.
                    this.ClearCache(false);
                    this.gridBlocksCache.Clear();
                    list = new GridBlockList(this.LoadGridBlocks(date), date);
                    this.LoadPhonograms(date, list);
                    blocks[date] = list;

                    // Spots just read from the database count as saved, so only later edits become
                    // pending changes.
                    foreach (GridBlock block in list)
                        block.AcceptChanges();
                    this.ClearCache(false);
                    this.gridBlocksCache.Clear();
                }
				else
				{
                    list.AddRef();
				}

				return list;
			}
		}

        /// <summary>
        /// Clears cache if it's too old
        /// </summary>
        private void ClearCache(bool force)
        {
            // TickCount counts milliseconds, so 10000 means ten seconds. Example: last clear at
            // 5000, now 16000; the difference 11000 exceeds 10000 and the caches are emptied and
            // the time reset to 16000.
            long now = Environment.TickCount;
            if (force || now - cacheCreationTime > 10000)
            {
                this.mediaplansCache.Clear();
                this.externalPhonogramsCache.Clear();
                this.phonogramsCache.Clear();
                this.AttrsMap.Clear();
                cacheCreationTime = now;
            }
        }

        /// <summary>
        /// Public way to force the clear, for example after the data was changed elsewhere.
        /// </summary>
        public void ResetCache()
        {
            this.ClearCache(true);
        }

        /// <summary>
		/// Clears all blocks and releases memory.
		/// </summary>

        public void ClearBlocks()
		{
            blocks.Clear();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Passes the load arguments through the dialog's UserObject; the dialog invokes
        /// OnLoadMediaplansUpdateStep, which does the actual placing. The handler is detached and
        /// the dialog disposed before the result is returned; any result other than Cancel counts
        /// as success.
        /// </summary>
        private bool LoadPhonogramsWithProgress(DateTime dateStart, DateTime dateEnd, List<GridBlockList> lists, int version, bool allowCancel)
        {
            // The maximum starts at zero and is set to the row count once the positions are read.
            var progress = new Forms.Progress(Resources.Str_BlockLoading, string.Format(Resources.Str_ProgressDone, "0", "X"))
            {
                ShowCancelButton = allowCancel,
                ProgressLine = { Maximum = 0 },
                UserObject = new object[]
                    {
                        dateStart, 
                        dateEnd,
                        lists,
                        version
                    }
            };
            progress.OnUpdateStep += new Forms.Progress.UpdateStep(this.OnLoadMediaplansUpdateStep);

            progress.ShowDialog();
            var result = !(progress.DialogResult == DialogResult.Cancel);
            progress.OnUpdateStep -= new Forms.Progress.UpdateStep(this.OnLoadMediaplansUpdateStep);
            progress.Dispose();

            return result;
        }

        /// <summary>
        /// Reads the network's positions in the half-open range from date_start up to but not
        /// including date_end. Version -1 returns every version, status and schedule; any other
        /// value narrows the rows to that version and to the current schedule.
        /// </summary>
        private DataTable GetSpotPositions(DateTime date_start, DateTime date_end, int version)
        {
            var pars = new Dictionary<string, object>
            { 
                {"date_start",date_start},
                {"date_end", date_end},
                {"network", this.network.Id}
            };

            var spotPositionsSelectQuery = @"
				SELECT mp_positions.* 
                FROM mp_positions
				    JOIN mp_mediaplans ON mp_positions.mediaplans_id = mp_mediaplans.id
				WHERE mp_mediaplans.network_id = @network 
                    AND date >= @date_start AND date < @date_end
            ";

            // The helper receives the ignoreByMediaPlaner condition and decides how to append it
            // to the query for this component.
            spotPositionsSelectQuery = MediaPlannerUtils.AppendIgnoreByMediaPlanerFilter(this.component, spotPositionsSelectQuery, false, "mp_mediaplans.ignoreByMediaPlaner = 0");

            // Versioned load: only plans with status 3 through 6 inclusive, linked to the current
            // schedule either directly or through mp_mediaplan_scheds; this reads
            // this.schedule.Id, so Schedule must be set.
            if (version != -1)
            {
                pars.Add("version", version);
                pars.Add("begin_status", 3);
                pars.Add("end_status", 6);
                pars.Add("scheduleId", this.schedule.Id);                
                spotPositionsSelectQuery += @" 
                    AND version = @version
                    AND mp_mediaplans.status >= @begin_status and mp_mediaplans.status <= @end_status                         
                    AND (mp_mediaplans.schedules_id = @scheduleId OR @scheduleId in (SELECT schedule_id from mp_mediaplan_scheds where mediaplan_id=mp_positions.mediaplans_id))                    
                ";
            }
            // The order by type, date, position and block number matters: the single-day
            // LoadPhonograms resets its counters when the type changes and walks the blocks
            // forward only.
            spotPositionsSelectQuery += " ORDER BY mp_positions.type, date, position, block_number;";
            
            return this.component.DataAccessor.Select(spotPositionsSelectQuery, pars);
        }

        /// <summary>
        /// Runs the attribute query on the thread pool; a failure is logged and the task yields
        /// null instead of throwing.
        /// </summary>
        private Task<Dictionary<int, List<PositionAttribute>>> GetSpotAttributesMap(int network_id, DateTime date_start, DateTime date_end)
        {                
            return Task.Run(() =>
            {
                try
                {
                    return this.component.DataAccessor.GetPositionsAttribute(network_id, date_start, date_end);
                }
                catch (Exception e)
                {
                    component.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, e.Message);
                }

                return null;
            });
        }

        /// <summary>
        /// Starts the attribute query and the position query in parallel and blocks until both
        /// finish. Attributes are queried only when not in simple mode and the map is still empty,
        /// so a second load inside one cache lifetime reuses the map already read.
        /// </summary>
        private DataTable GetSpotPositionsAndInitAttributes(DateTime date_start, DateTime date_end, int version)
        {
            Task<Dictionary<int, List<PositionAttribute>>> taskAttr = null;
            if (!this.SpotSimpleLoad && (this.AttrsMap == null || this.AttrsMap.Count == 0))
            {
                taskAttr = GetSpotAttributesMap(this.network.Id, date_start, date_end);
            }

            Task<DataTable> taskPosition = Task.Run(() =>
            {
                return GetSpotPositions(date_start, date_end, version);
            });
            // An exception in the position query surfaces here wrapped in an AggregateException.
            taskPosition.Wait();

            if (taskAttr != null)
            {
                taskAttr.Wait();
                // Can store null when the attribute query failed; the readers below check for
                // that.
                this.AttrsMap = taskAttr.Result;
            }

            return taskPosition.Result;
        }

        /// <summary>
        /// Does the same placing as the range LoadPhonograms, but reports progress, stops on cancel
        /// and asks for the media plan schedule replacement only on the first fetch of each plan.
        /// The end date is extended by one day because the position query excludes its end.
        /// </summary>
        private void OnLoadMediaplansUpdateStep(object sender, object userObject)
        {
            Forms.Progress progress = (Forms.Progress)sender;
            if (progress == null)
                return;
            ProgressBar ProgressLine = progress.ProgressLine;
            if (ProgressLine == null)
                return;
            object[] args = (object[])userObject;
            if (args == null)
                return;
            if (args.Length != 4)
                return;

            DateTime dateStart = (DateTime)args[0];
            DateTime dateEnd = (DateTime)args[1];
            List<GridBlockList> lists = (List<GridBlockList>)args[2];
            int version = (int)args[3];

            var allPositions = GetSpotPositionsAndInitAttributes(dateStart, dateEnd.AddDays(1), version);

            DateTime beginTime = DateTime.Now;

            int i = 0;
            // The bar's maximum becomes the number of position rows to place.
            Forms.Progress.SafeUpdateMaximum(progress, allPositions.Rows.Count);

            // Remembers the media plans already fetched in this pass. Example: the first row of
            // plan 7 misses the map, so the plan is fetched with the replace flag true; after that
            // row the entry is false, and later rows of plan 7 pass false.
            var loadedMediaplans = new Dictionary<int, bool>();

            foreach (DataRow row in allPositions.Rows)
            {
                // Returning here leaves the spots placed so far in their blocks; the dialog
                // reports the cancel.
                if (progress.IsProgressCancel)
                    return;
                // Refreshes the text and bar every 200 rows; with 450 rows it updates at rows 0,
                // 200 and 400.
                if (i % 200 == 0)
                {
                    Forms.Progress.SafeUpdateText(progress, string.Format(Resources.Str_ProgressDone, i, allPositions.Rows.Count));
                    Forms.Progress.SafeUpdateStep(progress, i);
                }
                ++i;

                // The stored date carries the time of day, which decides the hour used to find the
                // block.
                DateTime date = Convert.ToDateTime(row["date"]);

                TimeSpan time = date.TimeOfDay;
                int ePosition = Convert.ToInt32(row["position"]);
                GridBlockType blockType = (GridBlockType)Convert.ToInt32(row["type"]);

                ReferenceSet<Phonogram>.ReferenceItem phRef = new ReferenceSet<Phonogram>.ReferenceItem();
                phRef.Id = (int)row["id"];
                phRef.Number = (short)row["block_number"];

                // Missing block id or time stays unset here; TryAddPhonogramToBlock fills them
                // from the block it finds.
                if (!row.IsNull("grid_block_id"))
                {
                    phRef.BlockId = (int?)row["grid_block_id"];
                }
                if (!row.IsNull("block_time"))
                {
                    phRef.BlockTime = (TimeSpan?)row["block_time"];
                }

                this.component.DataAccessor.FillPositionAttributeFromRow(row, phRef.PublicParams);

                int mediaplanId = (int)row["mediaplans_id"];
                bool isNeedToReplaceSchedule = false;
                if (!loadedMediaplans.TryGetValue(mediaplanId, out isNeedToReplaceSchedule))
                    isNeedToReplaceSchedule = true;

                MediaPlan mediaplan = this.component.DataAccessor.GetMediaPlan(mediaplanId, isNeedToReplaceSchedule);
                short planNumber = (short)row["plan_number"];

                // A plan number unknown to the cached plan triggers one reload; if it is still
                // unknown the row is skipped with an alert, and the next row of that plan is
                // fetched with the replace flag again.
                if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
                {
                    mediaplan = this.component.DataAccessor.ReloadMediaPlan(mediaplanId);
                    if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
                    {
                        component.SendAlert(String.Format(Resources.Str_IncorrentSpotNumberFormat, mediaplan.Name));
                        continue;
                    }
                }
                // From here on rows of this plan fetch it without schedule replacement.
                loadedMediaplans[mediaplanId] = false;

                // In a versioned load every plan takes the grid's schedule, so attributes and
                // saves refer to that schedule.
                if (version != -1)
                {
                    mediaplan.Schedule = this.Schedule;
                }

                phRef.Value = mediaplan.NumberPhonogramsMap[planNumber];
                // A plan number mapped to a null phonogram drops the row without placing it or
                // reporting it as invalid.
                if (phRef.Value != null)
                {
                    phRef.Version = (int)row["version"];

                    // Attaches the stored per-schedule attributes of this position, keyed by their
                    // schedule id.
                    if (!this.SpotSimpleLoad && this.AttrsMap != null && this.AttrsMap.ContainsKey(phRef.Id))
                    {
                        foreach (var attr in this.AttrsMap[phRef.Id])
                        {
                            phRef.AddPrivateParam(attr.ScheduleId, attr);
                        }
                    }

                    TryAddPhonogramToBlock(phRef, lists, blockType, date, ePosition);
                }
            }
        }

        /// <summary>
        /// First tries the block found by id or by type, hour and position. If there is none, or
        /// that block has already removed this spot, it works out a time of day from a matching
        /// block on an earlier day or from the stored block time, puts the spot into the block at
        /// exactly that time or into a new temporary one, and records it as an invalid spot in
        /// either case.
        /// </summary>
        private void TryAddPhonogramToBlock(ReferenceSet<Phonogram>.ReferenceItem phRef, List<GridBlockList> lists, GridBlockType blockType, DateTime dateTime, int position)
        {
            GridBlock block = this.GetMediaplanBlock(lists, blockType, dateTime, position, phRef.BlockId);
            // A spot that the block holds as removed goes down the fallback path instead of being
            // added back to the same block.
            if (block != null && !block.Phonograms.IsRemoved(phRef))
            {
                // Saved rows without a block id or block time take them from the block that was
                // found.
                if (!phRef.BlockId.HasValue)
                {
                    phRef.BlockId = block.Id;
                }
                if (!phRef.BlockTime.HasValue)
                {
                    phRef.BlockTime = block.DayOffset;
                }
                block.Phonograms.Add(phRef);
            }
            else
            {
                int offset = 0;
                var list = lists.Find(x => x.Date == dateTime.Date);
                // A block matched on an earlier day only lends its time of day and offset; block
                // is reset so the search below runs in this day's own list.
                block = TryFindSimilarBlock(lists, blockType, dateTime, position, phRef.BlockId);
                if(block != null)
                {
					// Keeps the row's day and takes the time of day from the borrowed block.
					// Example: row on day D at 14:00, borrowed block at 14:30:00, giving D
					// 14:30:00.
					dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, block.DayOffset.Hours, block.DayOffset.Minutes, block.DayOffset.Seconds);
					offset = block.Offset;
					block = null;
				}
				else if(phRef.BlockTime != null)
				{
                    // Keeps the row's hour and takes minutes and seconds from the stored block
                    // time; the offset is milliseconds into the hour. Example: block time 14:25:10
                    // gives (25 * 60 + 10) * 1000 = 1510000.
                    dateTime = new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, phRef.BlockTime.Value.Minutes, phRef.BlockTime.Value.Seconds);
                    offset = (phRef.BlockTime.Value.Minutes * 60 + phRef.BlockTime.Value.Seconds) * 1000;
                }

                // Scans the day in order, stopping at an exact time match or at the first later
                // block, so i ends as the index that keeps the list ordered. Example: blocks at
                // 10:00, 10:30 and 11:00 with a target of 10:45 stop at 11:00 with i = 2.
                int i = 0;
                foreach (var current in list)
                {
                    if (current.DateTime == dateTime)
                    {
                        block = current;
                        break;
                    }
                    if (current.DateTime > dateTime)
                    {
                        break;
                    }
                    i++;
                }

                if (block != null)
                {
                    block.Phonograms.Add(phRef);
                }
				else 
				{
					try
					{
						// A temporary block has id -1, zero duration, type Undefined and a new
						// clock with id -1, named by its time and its block by its date, so it is
						// never confused with a grid block.
						block = new GridBlock(-1)
						{
							Date = dateTime.Date,
							Hour = dateTime.Hour,
							Duration = 0,
							Offset = offset,
							Type = GridBlockType.Undefined,
							RunTime = 0,
							Clock = new Clock(-1)
							{
								Name = dateTime.ToShortTimeString()
							},
							Name = dateTime.Date.ToShortDateString()
						};
						block.Phonograms.Add(phRef);
					   
						// Inserted at the index found above so the day list stays ordered by time.
						list.InsertBlock(i, block);
					}
					catch(Exception in_ex)
					{
						// A failure to create or insert the block is logged; the spot is still
						// recorded as invalid below.
						Component.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, $"Can`t create temporary block. Message: {in_ex.Message}");
					}
				}

                // Every spot that reached the fallback path is listed as invalid with its row's
                // block type and adjusted time, whether it landed in an existing block, a
                // temporary block, or none.
                list.InvalidPhonograms.Add(new GridBlockList.InvalidSpotInfo(blockType, dateTime, phRef));
            }
        }

		/// <summary>
		/// Finds mediaplan block
		/// </summary>
        /// <param name="lists">a set of blocks</param>
        /// <param name="blockType">block's type to look for</param>
        /// <param name="dateTime">item's datetime</param>
        /// <param name="position">approximate position in block</param>
        private GridBlock GetMediaplanBlock(List<GridBlockList> lists, GridBlockType blockType, DateTime dateTime, int position, int? block_id)
		{
            var list = lists.Find(x => x.Date == dateTime.Date);
            
			int cnt = 0, prevOffset = 0;

            var tmpEnum = list.Where(x => x.Hour == dateTime.Hour);
            foreach (var curBlock in tmpEnum)
            {
				if (block_id.HasValue)
				{
					if (block_id.Value != curBlock.Id)
                        continue;
                    else
                        return curBlock;
				}

				// The count restarts whenever the DayOffset hour changes, so positions are counted
				// within one hour.
				if (prevOffset != curBlock.DayOffset.Hours)
				{
					cnt = 0;
					prevOffset = curBlock.DayOffset.Hours;
				}

				if (curBlock.Type == blockType)
				{
					// Blocks are ordered by hour and start time, so a later hour means no match
					// can follow.
					if (curBlock.DayOffset.Hours > dateTime.TimeOfDay.Hours)
					{
						break;
					}
					if (curBlock.DayOffset.Hours == dateTime.TimeOfDay.Hours)
					{
						if (cnt == position)
						{
							return curBlock;
						}
						cnt++;
					}
				}
			}

            return null;
        }

        /// <summary>
        /// Steps back through the days before dateTime's day, one day per earlier list, and returns
        /// the first block GetMediaplanBlock finds for the same hour, type, position and block id.
        /// A day that is the first list or has no list gives null. Example: lists for days 1 to 5
        /// and a spot on day 4 (index 3) try days 3, 2 and 1.
        /// </summary>
        public GridBlock TryFindSimilarBlock(List<GridBlockList> lists, GridBlockType blockType, DateTime dateTime, int position, int? block_id)
        {
            int listIndex = lists.FindIndex(x => x.Date == dateTime.Date);

            if (listIndex <= 0)
                return null;

            int daysOffset = -1;
            for (int i = listIndex - 1; i >= 0; --i)
            {
                var list = lists[i];
                var similarBlock = GetMediaplanBlock(lists, blockType, dateTime.AddDays(daysOffset), position, block_id);
                if (similarBlock != null)
                {
                    return similarBlock;
                }
                --daysOffset;
            }

            return null;
        }

        /// <summary>
        /// Наталкиваемся на бейсовую проблему: загружаем блоки за указанный период, как в плей так и в медиаплане
        /// в заливке спотов нет далеко выстроенной системы связанности, и колонка GRID_BLOCK_ID будет указывать на 
        /// сетку из другого дня. В данном прототипе вычисляется дата, меняется у спота, и присылается ответ
        /// как неопознанный блок, по всей логике, он и будет таковым :)         
        /// </summary>
        /// <param name="dateStart"></param>
        /// <param name="dateEnd"></param>
        /// <param name="lists"></param>
        private void LoadPhonograms(DateTime dateStart, DateTime dateEnd, List<GridBlockList> lists, int version)
		{            
            DateTime beginTime = DateTime.Now;
            // Adding a day makes the last day inclusive, since the position query excludes its end
            // date.
            var result = GetSpotPositionsAndInitAttributes(dateStart, dateEnd.AddDays(1), version);

            foreach (DataRow row in result.Rows)
            {
                DateTime date = Convert.ToDateTime(row["date"]);

                int id = (int)row["id"];

                // Whether this position has stored attributes is decided before the row is
                // processed, from the map as it is at this point.
                bool needCheckAttributes = false;
                if (this.AttrsMap != null)
                    needCheckAttributes = this.AttrsMap.ContainsKey(id);

                TimeSpan time = date.TimeOfDay;
                int ePosition = Convert.ToInt32(row["position"]);
                GridBlockType blockType = (GridBlockType)Convert.ToInt32(row["type"]);

                ReferenceSet<Phonogram>.ReferenceItem phRef = new ReferenceSet<Phonogram>.ReferenceItem();
                phRef.Id = id;
                phRef.Number = (short)row["block_number"];

                if (!row.IsNull("grid_block_id"))
                {
                    phRef.BlockId = (int?)row["grid_block_id"];
                }
                if (!row.IsNull("block_time"))
                {
                    phRef.BlockTime = (TimeSpan?)row["block_time"];
                }

                this.component.DataAccessor.FillPositionAttributeFromRow(row, phRef.PublicParams);

                int mediaplanId = (int)row["mediaplans_id"];
                MediaPlan mediaplan = this.component.DataAccessor.GetMediaPlan(mediaplanId, true);
                short planNumber = (short)row["plan_number"];

                if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
                {
                    mediaplan = this.component.DataAccessor.ReloadMediaPlan(mediaplanId);
                    if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
                    {
                        component.SendAlert(String.Format(Resources.Str_IncorrentSpotNumberFormat, mediaplan.Name));
                        continue;
                    }
                }

                // Only MultiLocal plans are switched to the grid's schedule here; other plans keep
                // their own.
                if (version != -1 && mediaplan.Schedule.Id != this.Schedule.Id &&
                    mediaplan.PlanType == MediaPlanType.MultiLocal)
                {
                    mediaplan.Schedule = mediaplan.ScheduleItems.FirstOrDefault(x => x.Id == this.Schedule.Id);
                }

                phRef.Value = mediaplan.NumberPhonogramsMap[planNumber];
                if (phRef.Value != null)
                {
                    phRef.Version = (int)row["version"];
                    if (needCheckAttributes && this.AttrsMap != null)
                    {
                        foreach (var attr in this.AttrsMap[phRef.Id])
                        {                            
                            phRef.AddPrivateParam(attr.ScheduleId, attr);
                        }
                    }

                    TryAddPhonogramToBlock(phRef, lists, blockType, date, ePosition);
                }
			}
            Debug.WriteLine($"LoadMediaPlans, s:{(DateTime.Now - beginTime).Seconds}");
        }

		/// <summary>
		/// Removes from the block every saved spot (positive id) that has no position row in the
		/// table at exactly the block's DateTime; spots with id zero or below, such as unsaved
		/// ones, are kept. The removals are collected first because the set cannot change while it
		/// is being enumerated.
		/// </summary>
		private void UpdateBlock(DataTable dt, GridBlock block)
		{
			List<int> posIds = new List<int>();
			foreach (DataRow row in dt.Rows)
			{
				DateTime date = Convert.ToDateTime(row["date"]);
				if (date == block.DateTime)
				{
					posIds.Add((int)row["id"]);
				}
			}

			List<ReferenceSet<Phonogram>.ReferenceItem> phonogramsToRemove = new List<ReferenceSet<Phonogram>.ReferenceItem>();
			foreach (ReferenceSet<Phonogram>.ReferenceItem phRef in block.Phonograms)
			{
				if (phRef != null && !posIds.Contains(phRef.Id) && phRef.Id > 0)
				{
					phonogramsToRemove.Add(phRef);
				}
			}
			foreach (ReferenceSet<Phonogram>.ReferenceItem phField in phonogramsToRemove)
			{
				block.Phonograms.Remove(phField);
			}
		}

        /// <summary>
        /// Places one day's spots of all versions without the fallback of the range loaders: a row
        /// without a matching block goes straight to the invalid list and no temporary block is
        /// created. Attributes are read synchronously and replace the map whenever not in simple
        /// mode.
        /// </summary>
        private void LoadPhonograms(DateTime date, GridBlockList list)
		{
            var allPositions = GetSpotPositions(date, date.AddDays(1), -1);

            GridBlockType currentBlockType = GridBlockType.Undefined;
            int blockCount = 0, positionInBlock = 0, blockOffset = 0;

            if(!SpotSimpleLoad)
            {
                AttrsMap = this.component.DataAccessor.GetPositionsAttribute(network.Id, date, date.AddDays(1));
            }

            foreach (DataRow row in allPositions.Rows)
			{                
				DateTime positionDateTime = Convert.ToDateTime(row["date"]);			

				 TimeSpan time = positionDateTime.TimeOfDay;
				 int ePosition = Convert.ToInt32(row["position"]);
				 GridBlockType blockType = (GridBlockType)Convert.ToInt32(row["type"]);
				 // Counters restart for each block type because rows arrive ordered by type first.
				 if (blockType != currentBlockType)
				 {
					 blockCount = 0;
					 positionInBlock = 0;
					 blockOffset = 0;
					 currentBlockType = blockType;
				 }
				
				ReferenceSet<Phonogram>.ReferenceItem phRef = new ReferenceSet<Phonogram>.ReferenceItem();
				phRef.Id = (int)row["id"];
				phRef.Number = (short)row["block_number"];

				if (!row.IsNull("grid_block_id"))
				{
					phRef.BlockId = (int?)row["grid_block_id"];
				}
				if (!row.IsNull("block_time"))
				{
					phRef.BlockTime = (TimeSpan?)row["block_time"];
				}
				this.component.DataAccessor.FillPositionAttributeFromRow(row, phRef.PublicParams);

				int mediaplanId = (int)row["mediaplans_id"];
				MediaPlan mediaplan = this.component.DataAccessor.GetMediaPlan(mediaplanId, true);
				short planNumber = (short)row["plan_number"];

				if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
				{
					mediaplan = this.component.DataAccessor.ReloadMediaPlan(mediaplanId);
					if (!mediaplan.NumberPhonogramsMap.ContainsKey(planNumber))
					{
						component.SendAlert(String.Format(Resources.Str_IncorrentSpotNumberFormat, mediaplan.Name));
						continue;
					}
				}

				phRef.Value = mediaplan.NumberPhonogramsMap[planNumber];
				if (phRef.Value != null)
                {
					phRef.Version = (int)row["version"];
					int scheduleId = mediaplan.Schedule.Id;

					if (this.AttrsMap != null && this.AttrsMap.ContainsKey(phRef.Id))
					{
						foreach (var attr in this.AttrsMap[phRef.Id])
						{
							phRef.AddPrivateParam(attr.ScheduleId, attr);
						}
					}

					GridBlock block = null;

					// blockCount carries over between rows of the same type, so the search for the
					// next row resumes at the block where the previous one stopped; this holds
					// because rows are ordered by date and position within a type.
					for (; blockCount < list.Count; ++blockCount)
					{
						GridBlock currentBlock = list[blockCount];

						// The ordinal inside an hour restarts when the hour changes, mirroring
						// GetMediaplanBlock.
						if (blockOffset != currentBlock.DayOffset.Hours)
						{
							positionInBlock = 0;
							blockOffset = currentBlock.DayOffset.Hours;
						}

						if (currentBlock.Type == blockType)
						{
							if (currentBlock.DayOffset.Hours > positionDateTime.TimeOfDay.Hours)
							{
								break;
							}
							if (currentBlock.DayOffset.Hours == positionDateTime.TimeOfDay.Hours)
							{
								if (positionInBlock == ePosition)
								{
									block = currentBlock;
									break;
								}
								positionInBlock++;
							}
						}
					}

                    if (block != null)
                    {
                        block.Phonograms.Add(phRef);
                    }
                    else
                    {
                        // The invalid entry keeps the row's original time, unlike the range
                        // loaders which store the adjusted one.
                        list.InvalidPhonograms.Add(new GridBlockList.InvalidSpotInfo(blockType, positionDateTime, phRef));
                    }
                }
			}
		}

		/// <summary>
		/// Gets first GridBlock start date.
		/// </summary>
		/// <returns>Media plan first date.</returns>
		public DateTime? GetFirstDate(int mediaPlanID)
		{
			DateTime? ret = null;

			var firstDateQuery = string.Format("select min(date) as minDate from mp_positions where mediaplans_id = {0}", mediaPlanID);
			var firstDate = component.DataAccessor.Select(firstDateQuery);

			if (firstDate.Rows.Count > 0)
			{
				ret = firstDate.Rows[0]["minDate"] as DateTime?;
			}
			return ret;
		}

		/// <summary>
		/// Gets last GridBlock start date.
		/// </summary>
		/// <returns>Media plan last date.</returns>
		public DateTime? GetLastDate(int mediaPlanID)
		{
			DateTime? ret = null;

			var lastDateQuery = string.Format("select max(date) as maxDate from mp_positions where mediaplans_id = {0}", mediaPlanID);
			var lastDate = component.DataAccessor.Select(lastDateQuery);

			if (lastDate.Rows.Count > 0)
			{
				ret = lastDate.Rows[0]["maxDate"] as DateTime?;
			}
			return ret;
		}

		/// <summary>
		/// A cache hit returns a clone. On a miss the plan comes from mediaplansCache or the
		/// database, the last of its phonograms with the requested plan number is taken, and that
		/// object is cached and returned as is; null is returned and nothing cached when none
		/// matches.
		/// </summary>
		private Phonogram GetPhonogram(int mediaPlanID, short planNumber)
		{
			Phonogram node;
			var key = new Pair<int, short>(mediaPlanID, planNumber);
			if (phonogramsCache.TryGetValue(key, out node))
			{
				return node.Clone();
			}

			var phonogramsSelectQuery = string.Format("SELECT * FROM mp_phonograms WHERE mediaplan_id = {0} and plan_number = {1} ORDER BY plan_number_pos",
				mediaPlanID,
				planNumber.ToString(CultureInfo.InvariantCulture));

			var phonogramsData = component.DataAccessor.Select(phonogramsSelectQuery);

			MediaPlan mp;
			if (!mediaplansCache.TryGetValue(mediaPlanID, out mp))
			{
				mp = component.DataAccessor.GetMediaPlan(mediaPlanID, true);
				mediaplansCache[mediaPlanID] = mp;
			}

			foreach (Phonogram p in mp.Phonograms)
			{
				if (p.PlanNumber == planNumber)
				{
					node = p;
				}
			}

			if (node != null)
			{
				phonogramsCache[key] = node;
			}

			return node;
		}

		/// <summary>
		/// Returns no blocks when no grid or no day template applies to the date. Otherwise the
		/// template's rows, ordered by hour and start time, become blocks stamped with the
		/// requested date; the rows are cached per day template for the duration of a load.
		/// </summary>
		private IList<GridBlock> LoadGridBlocks(DateTime date)
		{
			int gridID = GetGrid(date);
			if (gridID < 0)
			{
				return new GridBlock[0];
			}

			int dayID = GetGridDay(date, gridID);
			if (dayID < 0)
			{
				return new GridBlock[0];
			}

			Dictionary<string, object> args = new Dictionary<string, object>();
			args.Add("day_id", dayID);

            DataTable gridBlocksData;
			if (!gridBlocksCache.TryGetValue(dayID, out gridBlocksData))
			{
				gridBlocksData = component.DataAccessor.Select(
					@"SELECT grid_blocks.id,
						  play_blocks.dur,
						  play_blocks.b_time,
						  play_blocks.type,
						  play_blocks.name AS blockName,
                          play_blocks.broadcast_id AS broadcast_id,
						  grid_blocks.clock_id,	
						  grid_clock_pos.hour_num,
						  grid_clock_pos.id AS posId,
						  grid_clocks.id AS clockId,
						  grid_clocks.name AS clockName,
				          play_blocks.runtime_ms AS runtime_ms
					 FROM play_blocks
                     JOIN grid_blocks ON play_blocks.id = grid_blocks.play_block_id
                     JOIN grid_clocks ON grid_blocks.clock_id = grid_clocks.id
                     JOIN grid_clock_pos ON grid_clocks.id = grid_clock_pos.clock_id
				     JOIN grid_days ON grid_clock_pos.day_id = grid_days.id 
					 WHERE grid_days.id = @day_id
					 ORDER BY grid_clock_pos.hour_num, play_blocks.b_time", args);

                gridBlocksCache[dayID] = gridBlocksData;
			}

            List<GridBlock> list = new List<GridBlock>();
			foreach (DataRow row in gridBlocksData.Rows)
            {
                GridBlock block = this.RowToGridBlock(row);
                block.Date = date;

                // A block whose DayOffset reaches a full day is reported and left out, so every
                // returned block starts within its own day.
                if (block.DayOffset.Days >= 1)
                {
                    component.CallbackTable.SendMessage(Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, string.Format("Clock {0} crosses day boundary at {1}", block.Clock.Name, date.ToShortDateString()));
                }
                else list.Add(block);
            }

            return list;
        }
		
		/// <summary>
		/// Maps one template row to a block: the hour from hour_num, the offset from b_time, a null
		/// runtime as zero, and a shared Clock from the clocks map.
		/// </summary>
		private GridBlock RowToGridBlock(DataRow row)
		{
			int id = (int)row["id"];

			GridBlock block = new GridBlock(id);
			block.Hour = (int)row["hour_num"];
			block.Duration = (int)row["dur"];
			block.Offset = (int)row["b_time"];
			block.Type = (GridBlockType)(int)row["type"];
			object r = row["runtime_ms"];
			block.RunTime = (r == DBNull.Value) ? 0 : (int)r;

			int clockId = Convert.ToInt32(row["clockId"]);
			Clock clock;
            if (!clocks.TryGetValue(clockId, out clock))
			{
				clock = new Clock(clockId);
				clocks[clockId] = clock;
			}
			clock.Name = Convert.ToString(row["clockName"]);

			block.Clock = clock;
			block.Name = Convert.ToString(row["blockName"]);

			if (!row.IsNull("broadcast_id"))
            {
                block.BroadcastId = (int)row["broadcast_id"];
            }
			
			return block;
		}

        /// <summary>
        /// Grids come back ascending by begin date, which GetGrid depends on; a null begin date is
        /// kept as null.
        /// </summary>
        private List<KeyValuePair<int, DateTime?>> GetAllGrids(int networkId)
		{
            List<KeyValuePair<int, DateTime?>> list = new List<KeyValuePair<int, DateTime?>>();

			DataTable grids = component.DataAccessor.Select(string.Format(
				"SELECT id, bdate FROM grids WHERE network_id = {0} ORDER BY bdate ASC",
				networkId
				));

			foreach (DataRow row in grids.Rows)
			{
				DateTime? bdate = row.IsNull("bdate") ? (DateTime?)null : Convert.ToDateTime(row["bdate"]);
				int id = Convert.ToInt32(row["id"]);
				list.Add(new KeyValuePair<int, DateTime?>(id, bdate));
			}

            return list;
        }

		/// <summary>
		/// Because GridIds is ascending by begin date, FindLast picks the newest grid that has
		/// begun by the date; grids without a begin date never match. Example: grids beginning on
		/// the 1st and the 15th give the second grid for the 20th.
		/// </summary>
		private int GetGrid(DateTime date)
		{
            try
            {
                var result = this.GridIds.FindLast(item => (item.Value.HasValue && item.Value <= date) );
                return result.Key;
            }
            catch (Exception )
            {
                
            }

			return -1;
		}

        /// <summary>
        /// Empty week day, month and month day columns become null, and an empty week column means
        /// PeriodicWeeks.Every.
        /// </summary>
        private List<GridDay> GetAllGridDays(int networkId)
        {
            List<GridDay> list = new List<GridDay>();
            DataTable data = component.DataAccessor.Select(string.Format("SELECT * FROM grid_days WHERE grid_id IN (SELECT id FROM grids WHERE network_id = {0})", networkId));
            foreach (DataRow row in data.Rows)
            {
                GridDay day = new GridDay();
                day.Id = Convert.ToInt32(row["id"]);
				day.GridId = Convert.ToInt32(row["grid_id"]);
				day.WeekDay = row["week_day"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["week_day"]);
				day.MonthNum = row["month_num"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["month_num"]);
				day.MonthDay = row["month_day"] == DBNull.Value ? (int?)null : Convert.ToInt32(row["month_day"]);
                day.PeriodWeek = row["week"] != DBNull.Value ? (D23API.Broadcasts.Models.PeriodicWeeks)Convert.ToInt32(row["week"]) : PeriodicWeeks.Every;
                list.Add(day);
            }
            return list;
        }

		/// <summary>
		/// DayHelpers.GetPriorityDay chooses among this grid's day templates for the date; -1 tells
		/// LoadGridBlocks there is no template.
		/// </summary>
		private int GetGridDay(DateTime date, int gridID)
		{
            var gridDays = this.GridDays.Where(x => x.GridId == gridID).Select(x => (ITemplateDay)x).ToList();
			var priorityDay = DayHelpers.GetPriorityDay(gridDays, date) as GridDay;
            return (priorityDay == null) ? -1 : priorityDay.Id;       
		}
        #endregion

        #region Save Methods

		/// <summary>
		/// Saves one plan's spots of a block row by row: the plan's removed spots are deleted,
		/// every spot in the block is renumbered from 1 in order, and only this plan's spots are
		/// inserted or updated together with their attributes.
		/// </summary>
		public void SaveBlock(int mediaplanId, GridBlock block)
		{
            this.ClearCache(true);

            int blockNum = 1;

			// Removed phonograms handling
			foreach (var deletedItem in block.Phonograms.RemovedItems)
			{
				if (deletedItem.Value.MediaPlan.Id == mediaplanId)
				{
					component.DataAccessor.ExecuteDeleteQuery("mp_positions", "id = " + deletedItem.Id.ToString());
				}
			}

			foreach (var item in block.Phonograms)
			{
				// Numbering counts every spot in the block, so a plan's spot keeps its slot number
				// among spots of other plans.
				item.Number = blockNum++;
                
				if (item.Value.MediaPlan.Id == mediaplanId)
				{
                    var pars = GetPositionParameters(block, item);
                    pars["plan_number"] = item.Value.PlanNumber;

					if (item.Id < 0)
                    {
                        // A new spot's temporary id is swapped for the database id and the set is
                        // re-keyed; if re-keying fails the user is alerted.
                        var oldItemId = item.Id;
                        item.Id = component.DataAccessor.ExecuteInsertQuery("mp_positions", pars);

                        component.DataAccessor.UpdatePositionAttribute(item.Id, item);
                        if (block.Phonograms.Contains(oldItemId) && !block.Phonograms.Update(oldItemId, item))
                        {
                            component.SendAlert(String.Format(Resources.AlertCantUpdateSpot, item.Id));
                        }
					}
					else
                    {
                        component.DataAccessor.ExecuteUpdateQuery("mp_positions",
							"id = " + item.Id.ToString(), pars
							);

                        component.DataAccessor.UpdatePositionAttribute(item.Id, item);
					}
				}
			}
			block.AcceptChanges(mediaplanId);
		}

        /// <summary>
        /// Builds the column values for one attribute row; the discounts column is included only
        /// when there are identifiers, joined with semicolons, for example 3 and 8 give "3;8".
        /// </summary>
        private Dictionary<string, object> GetPositionAttribute(PositionAttribute attr)
        {
            Dictionary<string, object> pars = new Dictionary<string, object>();

            pars.Add("position_id", attr.PositionId);
            pars.Add("schedules_id", attr.ScheduleId);
            pars.Add("release_date", attr.ReleaseDate);
            pars.Add("placementMethod", Convert.ToInt32(attr.Placement));
            pars.Add("released", attr.Released);
            pars.Add("is_bonus", attr.Bonus);
            pars.Add("sort_position", attr.SortPosition);
            if (attr.DiscountsIdentifiers.Count > 0)
            {
                pars.Add("discounts_enum", string.Join(";", attr.DiscountsIdentifiers.ToArray()));
            }
            pars.Add("id", attr.Id);

            return pars;
        }

        /// <summary>
        /// For each schedule the spot has private attributes for, skips schedules the plan does not
        /// cover (a SingleLocal plan must match its own schedule; other plans need ScheduleExists
        /// unless the id is -1), then queues an update or insert by the attribute's id and always
        /// queues a delete for that position and schedule.
        /// </summary>
        private void BuildUpdatePositionAttributeQuery(ReferenceSet<Phonogram>.ReferenceItem phRef,
            BindList bindInsertList, BindList bindUpdateList, BindList bindDeleteList)
        {
            foreach (int scheduleId in phRef.PrivateParameters)
            {
                if (phRef != null && phRef.Value != null && phRef.Value.MediaPlan != null)
                {
                    if (phRef.Value.MediaPlan.PlanType == MediaPlanType.SingleLocal)
                    {
                        if (phRef.Value.MediaPlan.Schedule != null && phRef.Value.MediaPlan.Schedule.Id != scheduleId)
                        {
                            Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", string.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", phRef.Value.MediaPlan.Name, scheduleId), Solrovan.Sys.EVT_LOG_TYPE.WRN);
                            continue;
                        }
                    }
                    else if (scheduleId != -1 && phRef.Value.MediaPlan.Network != null)
                    {
                        if (!phRef.Value.MediaPlan.ScheduleExists(scheduleId))
                        {
                            Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", string.Format("Mediaplan {0} contains other schedule (scheduleId:{1}) data", phRef.Value.MediaPlan.Name, scheduleId), Solrovan.Sys.EVT_LOG_TYPE.WRN);
                            continue;
                        }
                    }
                }

                // The stored attribute object itself is stamped with the schedule and the
                // position's current id before it is turned into parameters.
                PositionAttribute attr = phRef[scheduleId];
                attr.ScheduleId = scheduleId;
                attr.PositionId = phRef.Id;

                Dictionary<string, object> pars = GetPositionAttribute(attr);
                pars["version"] = phRef.Version;

                // A non-negative id means the row exists already; negative ids mark attributes not
                // saved yet.
                if (attr.Id >= 0)
                {
                    bindUpdateList.AddItem(new BindItem(phRef, pars));
                }
                else
                {
                    bindInsertList.AddItem(new BindItem(phRef, pars));
                }

                Dictionary<string, object> deleteParas = new Dictionary<string, object>();
                deleteParas["position_id"] = phRef.Id;
                deleteParas["schedules_id"] = scheduleId;

                bindDeleteList.AddItem(new BindItem(phRef, deleteParas));
            }
        }

        /// <summary>
        /// Batch save for one plan: queues deletes, updates and inserts for all blocks, sends them
        /// as three XML batches, matches the returned insert rows back to the spots by hash to
        /// assign ids, does the same for attributes when requested, and finally accepts this plan's
        /// changes. An empty set does nothing.
        /// </summary>
        public void SaveBlocks(int mediaplanId, Set<GridBlock> blocks, bool update_replacement_pos = true)
		{
            if (blocks.Count == 0)
                return;

            this.ClearCache(true);
            
            // Insert items are hashed over exactly these columns so the hash can be rebuilt from
            // each returned database row below; the key built there must concatenate the same
            // values in this same order.
            BindList bindPositionInsert = new BindList(new string[] { "date", "block_number", "plan_number",
            "release_date", "version", "type", "position", "placementMethod", "released", "is_bonus", "grid_block_id",
            "block_time", "clock_id", "discounts_enum", "sort_position"});
            // Update and delete items are hashed over all their parameters, since no returned rows
            // are matched against them.
            BindList bindPositionUpdate = new BindList();
            BindList bindPositionDelete = new BindList();

            DataTable result;

            // Removed phonograms handling
            foreach (GridBlock block in blocks)
            {
                foreach (var deletedItem in block.Phonograms.RemovedItems)
                {
                    if (deletedItem.Value.MediaPlan.Id == mediaplanId)
                    {
                        Dictionary<string, object> pars = new Dictionary<string, object>();
                        pars["id"] = deletedItem.Id;

                        bindPositionDelete.AddItem(new BindItem(deletedItem, pars));
                    }
                }

                // Numbering is per block and counts spots of every plan, as in SaveBlock.
                int blockNum = 1;
                foreach (var item in block.Phonograms)
                {
                    item.Number = blockNum++;

                    if (item.Value.MediaPlan.Id == mediaplanId)
                    {
                        var pars = GetPositionParameters(block, item);
                        // Only a positive id counts as saved; zero and negative ids are inserted.
                        if (item.Id > 0)
                        {
                            pars["id"] = item.Id;
                            bindPositionUpdate.AddItem(new BindItem(item, pars));
                        }
                        else
                        {
                            bindPositionInsert.AddItem(new BindItem(item, pars));
                        }
                    }
                }
            }

            // Only the insert batch's result is read: its rows carry the new ids together with the
            // inserted column values.
            result = this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsInsertQuery(), bindPositionInsert.GetFormatXmlData().ToString());
            this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsUpdateQuery(), bindPositionUpdate.GetFormatXmlData().ToString());
            this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsDeleteQuery(), bindPositionDelete.GetFormatXmlData().ToString());

            try
            {
                for (int i = 0; i < result.Rows.Count; ++i)
                {
                    DataRow row = result.Rows[i];
                
                    int id = Convert.ToInt32(row["id"]);
                    DateTime date = Convert.ToDateTime(row["date"]);
                    short block_number = Convert.ToInt16(row["block_number"]);
                    short plan_number = Convert.ToInt16(row["plan_number"]);
                    // Null columns become the text "null", matching what BindItem.GetHash writes
                    // for null parameters, so both sides of the hash agree.
                    string release_date = !row.IsNull("release_date") ? ((DateTime)row["release_date"]).ToString() : "null";
                    int version = Convert.ToInt32(row["version"]);
                    int type = Convert.ToInt32(row["type"]);
                    int position = Convert.ToInt32(row["position"]);
                    int placementMethod = Convert.ToInt32(row["placementMethod"]);
                    string released = !row.IsNull("released") ? Convert.ToBoolean(row["released"]).ToString() : "null";
                    bool is_bonus = Convert.ToBoolean(row["is_bonus"]);
                    string grid_block_id = !row.IsNull("grid_block_id") ? Convert.ToInt32(row["grid_block_id"]).ToString() : "null";
                    TimeSpan block_time = (TimeSpan)row["block_time"];
                    int clock_id = Convert.ToInt32(row["clock_id"]);
                    string discounts = !row.IsNull("discounts_enum") ? (string)row["discounts_enum"] : "null";
                    int sort_position = Convert.ToInt32(row["sort_position"]);

                    // Rebuilds the insert hash string in the column order given to
                    // bindPositionInsert. Example: a spot with no grid block id contributes "null"
                    // at that place in both this key and the stored item's hash.
                    string key = date.ToString() + block_number.ToString() + plan_number.ToString()
                        + release_date.ToString() + version.ToString() + type.ToString() + position.ToString()
                        + placementMethod.ToString() + released.ToString() + is_bonus.ToString()
                        + grid_block_id.ToString() + block_time.ToString() + clock_id.ToString() + discounts.ToString() + sort_position.ToString();

                    // An inserted row without a matching queued item is reported and skipped; its
                    // spot keeps its temporary id.
                    BindItem findItem = bindPositionInsert.FindItem(key.GetHashCode());
                    if (findItem == null)
                    {
                        this.component.SendAlert(string.Format(Resources.AlertSpotCantBeFound2,
                            id));
                        continue;
                    }

                    int oldItemId = findItem.spotItem.Id;

                    // The id is changed before re-keying so the set stores the spot under its new
                    // database id.
                    findItem.spotItem.Id = id;
                    // Every block in the set that still holds the temporary id is re-keyed, since
                    // a spot may appear in more than one block.
                    blocks.ForEach(gridBlock =>
                    {
                        if (!gridBlock.Phonograms.Contains(oldItemId))
                            return;

                        if (!gridBlock.Phonograms.Update(oldItemId, findItem.spotItem))
                        {
                            this.component.SendAlert(string.Format(Resources.AlertCantUpdateSpot,
                                id));
                        }
                    });
                }
            }
            catch (Exception e)
            {
                this.component.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, e.Message);
                // Returning here skips the attribute save and AcceptChanges, so the blocks'
                // pending changes remain.
                return;
            }

            // Attributes are saved only after the positions have their database ids, because each
            // attribute row refers to its position id.
            if (update_replacement_pos)
            {
                BindList bindReplacementInsert = new BindList(new string[] { "position_id", "schedules_id", "version" });
                BindList bindReplacementUpdate = new BindList();
                BindList bindReplacementDelete = new BindList();


                foreach (GridBlock block in blocks)
                {
                    int positionInBlock = 1;
                    foreach (var phNode in block.Phonograms)
                    {
                        phNode.Number = positionInBlock++;

                        if (phNode.Value.MediaPlan.Id == mediaplanId)
                        {
                            var pars = GetPositionParameters(block, phNode);
                            // Spots that still have no positive id after the position save have no
                            // row to attach attributes to and are reported instead.
                            if (phNode.Id > 0)
                            {
                                pars["id"] = phNode.Id;
                                this.BuildUpdatePositionAttributeQuery(phNode, bindReplacementInsert, bindReplacementUpdate, bindReplacementDelete);
                            }
                            else
                            {
                                this.component.SendAlert(string.Format(Resources.AlertSpotWasntModified,
                                    phNode.Value.Text, block.DateTime.ToString()));
                            }
                        }
                    }
                }

                result = this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsReplacementInsertQuery(), bindReplacementInsert.GetFormatXmlData().ToString());
                this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsReplacementUpdateQuery(), bindReplacementUpdate.GetFormatXmlData().ToString());
                this.component.DataAccessor.BindArrayUpdate(MediaPlanDBAccessor.GetMpPositionsReplacementDeleteQuery(), bindReplacementDelete.GetFormatXmlData().ToString());

                try
                {
                    for (int i = 0; i < result.Rows.Count; ++i)
                    {
                        DataRow row = result.Rows[i];

                        int id = Convert.ToInt32(row["id"]);
                        int position_id = Convert.ToInt32(row["position_id"]);
                        int schedules_id = Convert.ToInt32(row["schedules_id"]);
                        int version = Convert.ToInt32(row["version"]);

                        // Rebuilds the attribute insert hash from position id, schedule id and
                        // version, the three columns given to bindReplacementInsert.
                        string key = position_id.ToString() + schedules_id.ToString() + version.ToString();

                        BindItem findItem = bindReplacementInsert.FindItem(key.GetHashCode());
                        if (findItem == null)
                        {
                            this.component.SendAlert(string.Format(Resources.AlertSpotNotFound,
                                id, position_id));
                            continue;
                        }

                        PositionAttribute attr = findItem.spotItem[schedules_id];
                        // Storing the new id makes the next save update this attribute row instead
                        // of inserting it again.
                        attr.Id = Convert.ToInt32(row["id"]);
                    }
                }
                catch (Exception e)
                {
                    this.component.SendMessage((int)Solrovan.Sys.EVT_LOG_TYPE.EVT_ERROR, e.Message);
                }
            }
            // Runs only after both batches have been sent, so RemovedItems and other pending
            // changes stay available for the whole save. Removed spots of other plans stay
            // pending for their own save.
            foreach (var block in blocks)
            {
                block.AcceptChanges(mediaplanId);
            }
        }

		/// <summary>
		/// Saves every spot of the block whatever its plan: all removed spots are deleted, each
		/// spot is renumbered and inserted or updated row by row, and all pending changes are
		/// accepted.
		/// </summary>
		public void SaveBlock(GridBlock block)
		{
			this.ClearCache(true);

            int blockNum = 1;

            // Removed phonograms handling
			foreach( var deletedItem in block.Phonograms.RemovedItems)
			{
				component.DataAccessor.ExecuteDeleteQuery("mp_positions", "id = " + deletedItem.Id.ToString());
			}

			foreach (var item in block.Phonograms)
			{
				item.Number = blockNum++;

				var pars = GetPositionParameters(block, item);
				pars["plan_number"] = item.Value.PlanNumber;

				if (item.Id < 0)
				{
					var oldItemId = item.Id;
                    item.Id = component.DataAccessor.ExecuteInsertQuery("mp_positions", pars);
                    this.component.DataAccessor.UpdatePositionAttribute(item.Id, item);
				    if (block.Phonograms.Contains(oldItemId) && !block.Phonograms.Update(oldItemId, item))
				    {
                        component.SendAlert(String.Format(Resources.AlertCantUpdateSpot, item.Id));				        
				    }
				}
				else
				{
					component.DataAccessor.ExecuteUpdateQuery("mp_positions",
						"id = " + item.Id.ToString(), pars
						);
                    this.component.DataAccessor.UpdatePositionAttribute(item.Id, item);
				}
			}
			block.AcceptChanges();
		}

		/// <summary>
		/// Forces a cache clear and discards the block's pending changes.
		/// </summary>
		public void RestoreBlock(GridBlock block)
		{
			this.ClearCache(true);
			block.RejectChanges();
		}

		/// <summary>
		/// Builds the mp_positions column values for one spot in a block. The date is the block's
		/// date truncated to the hour, the position counts earlier same-type blocks in that hour, a
		/// null bonus counts as false, and no discounts give an empty string. Also stores the
		/// block's id on the spot when it has none and the block id is positive.
		/// </summary>
		private Dictionary<string, object> GetPositionParameters(GridBlock block, ReferenceSet<Phonogram>.ReferenceItem phRef)
		{
			var pars = new Dictionary<string, object>();

			pars["mediaplans_id"] = phRef.Value.MediaPlan.Id;
			pars["users_id"] = phRef.Value.MediaPlan.UserCreator.Id;
			
            var date = block.DateTime;
            pars["date"] = new DateTime(date.Year, date.Month, date.Day, date.Hour, 0, 0);
			
			pars["block_number"] = phRef.Number;
			
            pars["plan_number"] = phRef.Value.PlanNumber;
			pars["first"] = false;
			if (phRef.PublicParams.ReleaseDate != null)
			{
				pars["release_date"] = phRef.PublicParams.ReleaseDate.Value;
			}
			else
            {
				pars["release_date"] = null;
			}

			pars["version"] = phRef.Version;
			pars["type"] = (int)block.Type;

			// The indexer adds a reference to the day list, or rebuilds it when released, and the
			// using block releases it again. A block not found in the returned list gives an index
			// of -1, so the loop does not run and the position is 0.
			using (GridBlockList blockList = this[block.Date])
			{
				// Look at previous blocks. If same type block accounted - update position in the block
				int blockCldx = blockList.IndexOf(block) - 1;
				int position = 0;
				// Example: in hour 14 the earlier blocks are types C, P and C, and this block is
				// type C, giving position 2.
				for (; blockCldx >= 0; blockCldx--)
				{
					GridBlock blk = blockList[blockCldx];

					// Blocks are ordered by time, so the first block of another hour ends the
					// count.
					if (blk.DateTime.Hour != date.Hour)
					{
						break;
					}
					if (blk.Type == block.Type)
					{
						position++;
					}
				}
				pars["position"] = position;
			}

			pars["placementMethod"] = (int)phRef.PublicParams.Placement;

			if (phRef.PublicParams.Released != null)
			{
				pars["released"] = phRef.PublicParams.Released.Value;
			}
			else
			{
				pars["released"] = null;
			}
			
            pars["is_bonus"] = phRef.PublicParams.Bonus.HasValue ? phRef.PublicParams.Bonus.Value : false;
			
            if (!phRef.BlockId.HasValue && block.Id > 0)
            {
                phRef.BlockId = block.Id;
            }
			pars["grid_block_id"] = phRef.BlockId;

			pars["block_time"] = block.DayOffset;
			pars["clock_id"] = block.Clock.Id;
			pars["discounts_enum"] = phRef.PublicParams.DiscountsIdentifiers.Count > 0 ? string.Join(";", phRef.PublicParams.DiscountsIdentifiers.ToArray()) : "";

            pars["sort_position"] = phRef.PublicParams.SortPosition;
			
			return pars;
		}

        /// <summary>
        /// Eliminates the plan's spots from every day of its date range whose list is loaded and
        /// still referenced; days not loaded or already released are left untouched. The spots are
        /// collected first because the set cannot change while it is being enumerated.
        /// </summary>
        public void EliminateMediaPlanPhonograms(MediaPlan mp)
        {
            foreach (DateTime date in MediaPlannerUtils.EachDay(mp.BeginDate, mp.EndDate))
            {
                GridBlockList list;
                if (blocks.TryGetValue(date, out list) && list.RefCount > 0)
                {
                    foreach (GridBlock block in list)
                    {
                        var phonogramsToEliminate = new LinkedList<ReferenceSet<Phonogram>.ReferenceItem>();
                        foreach (var phRef in block.Phonograms)
                        {
                            if (phRef.Value.MediaPlan.Id == mp.Id)
                            {
                                phonogramsToEliminate.AddLast(phRef);
                            }
                        }
                        foreach (var phRef in phonogramsToEliminate)
                        {
                            block.Phonograms.Eliminate(phRef);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs a spot with the column values queued for it, so rows returned by a batch can be
        /// traced back to the spot.
        /// </summary>
        private class BindItem
        {
            public ReferenceSet<Phonogram>.ReferenceItem spotItem;
            public Dictionary<string, object> parameters = new Dictionary<string, object>();

            public BindItem(ReferenceSet<Phonogram>.ReferenceItem spot, Dictionary<string, object> pars)
            {
                spotItem = spot;
                parameters = pars;
            }

            /// <summary>
            /// Concatenates the values of the given keys, or of all parameters in dictionary order
            /// when no keys are given, writing "null" for null values, and hashes the text.
            /// Example: keys a and b with values 5 and null give "5null". A listed key missing from
            /// the parameters throws KeyNotFoundException.
            /// </summary>
            public int GetHash(string[] param)
            {
                string buffer = string.Empty;
                if (param != null)
                {
                    foreach (string key in param)
                    {
                        if (parameters[key] == null)
                            buffer += "null";
                        else
                            buffer += parameters[key].ToString();
                    }
                    return buffer.GetHashCode();
                }            

                foreach (var it in parameters)
                {
                    if (it.Value == null)
                        buffer += "null";
                    else
                        buffer += it.Value.ToString();
                }
                return buffer.GetHashCode();
            }
        }

        private class BindList
        {     
            /// <summary>
            /// Items keyed by their hash; BindList keeps one item per hash.
            /// </summary>
            private Dictionary<int, BindItem> bindItemsList = new Dictionary<int, BindItem>();
            private string[] availableHashParams = null;

            public BindList()
            {
                
            }

            public BindList(string[] hashParams)
            {
                availableHashParams = hashParams;
            }

            /// <summary>
            /// A second item with a hash already present is logged and not added, so it is neither
            /// sent nor found later.
            /// </summary>
            public void AddItem(BindItem bindItem)
            {
                int key = bindItem.GetHash(availableHashParams);
                if (this.bindItemsList.ContainsKey(key))
                {
                    Solrovan.Sys.DebugLog.DoDbgLog("MEDIA_PLANNER", "MSG", "BindItem key already contains", Solrovan.Sys.EVT_LOG_TYPE.WRN);
                    return;
                }                
                this.bindItemsList.Add(key, bindItem);
            }

            public void Clear()
            {
                this.bindItemsList.Clear();
            }

            /// <summary>
            /// Builds one position element per item, with one child element per parameter named
            /// after its key. Booleans and placement values are written as integers, dates as
            /// yyyy-MM-dd HH:mm:ss, time spans as hours, minutes and seconds with the days left
            /// out, and nulls as empty elements. Example: true gives 1 and 1:05:09 gives 01:05:09.
            /// No items give an empty string.
            /// </summary>
            public string GetFormatXmlData()
            {
                if (this.bindItemsList.Count == 0)
                {
                    return "";
                }

                StringBuilder buffer = new StringBuilder();
                buffer.Append("<positions>");

                foreach (var param in this.bindItemsList)
                {
                    buffer.Append("<position>");
                    foreach (var item in param.Value.parameters)
                    {
                        string value = "";
                        if (item.Value is bool || item.Value is TrailerPlacementMethod)
                        {
                            value = Convert.ToInt32(item.Value).ToString();
                        }
                        else if (item.Value is DateTime)
                        {
                            value = ((DateTime)item.Value).ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        else if (item.Value is TimeSpan)
                        {
                            TimeSpan ts = (TimeSpan)item.Value;
                            value = string.Format("{0:00}:{1:00}:{2:00}", ts.Hours, ts.Minutes, ts.Seconds);
                        }
                        else if(item.Value != null)
                        {
                            value = item.Value.ToString();
                        }

                        buffer.AppendFormat("<{0}>{1}</{0}>", item.Key, value);
                    }
                    buffer.Append("</position>");
                }
                buffer.Append("</positions>");

                return buffer.ToString();
            }

            /// <summary>
            /// Null when no queued item has this hash; the save loops report such rows and skip
            /// them.
            /// </summary>
            public BindItem FindItem(int hash)
            {
                if (!bindItemsList.ContainsKey(hash))
                {
                    return null;
                }
                return bindItemsList[hash];
            }
        }

        #endregion
    }
}
