/*
 * Adds a scheduled-task action that finds which schedule blocks have actually aired and records
 * each one not yet in the loudness journal. The action checks the database tables, loads the task
 * arguments and lists the schedule folders. It then calls ControlBlock, which keeps only folders
 * tied to loudness-enabled logger streams. GetAiredBlocksToControl walks each folder's played
 * blocks in order and sets their playback start and end from play history or element timing. The
 * provider adds the journal records that are missing and logs each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solrovan;
using Solrovan.Actions;
using Solrovan.Helpers;
using Solrovan.Plugins;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using D3API.Common;
using D3API.Common.Helpers;
using D3API.Helpers;
using NetHelpers.Localized;
using D3API.Common.Action;
using D3API.Common.ValueContainer;
using LoudnessComponent.Properties;
using LoudnessComponent.Models;

namespace LoudnessComponent.TaskScheduler
{
	[DependsFrom(typeof(TaskLoudnessCalculation))]
	[Extender("ScheduledTasks")]
	[LocalizedDisplayName("BlockControlTitle", typeof(Resources))]
	[LocalizedDescription("BlockControlDescription", typeof(Resources))]
	[LocalizedCategory("txt_Category_Task_automation", typeof( D3API.Common.Properties.Resources ))]
	[LocalizedHelpURI("HelpUri", typeof(Resources))]
	[ResourceImage("document", typeof(Resources))]
	public class TaskLoudnessBlockControl : D3API.Common.Plugin.BasePlugin, IActionExtender
	{
		private static Provider _provider;
		/// <summary>
		/// Created once and shared across instances, using a double-checked lock. If the connection
		/// string is empty, it logs an error and returns null without caching, so the next access
		/// tries again.
		/// </summary>
		private static Provider Provider
		{
			get
			{
				if (_provider != null)
					return _provider;

				lock (_lock)
				{
					if (_provider != null)
						return _provider;

					string connection_string;

					if (String.IsNullOrEmpty(connection_string = ConnectionString.GetEFConnectionString("Models.Loudness_EF")))
					{
						DebugLog.DoDbgLog("LoudnessComponents", "Create MainWindowViewModel", String.Format("{0}: Connection string is empty! Can not create database provider", TASK_LOUDNESS_BLOCK_CONTROL_PROP), EVT_LOG_TYPE.Error);
						return null;
					}
					_provider = new Provider(connection_string, true);
				}
				return _provider;
			}
		}

		const string TASK_LOUDNESS_BLOCK_CONTROL_PROP = "TaskLoudnessBlockControl";
		private static readonly object _lock = new object();

		protected override void OnCreate()
		{
			base.OnCreate();
			// Registers the "LoudnessComponents" debug category that every log call in this class
			// writes to.
			DebugLog.Register("LoudnessComponents", Resources.LoundnessComponent, true);
		}

		#region IActionExtender_members

		/// <summary>
		/// The object argument is ignored. One action is always returned, running
		/// ControlBlockAction with arguments created by DoArg.
		/// </summary>
		public IEnumerable<IAction> GetActionsFor(object any_object)
		{
			return new List<IAction> {
				new DelegateAction(null, ControlBlockAction, DoArg, GetType() + ".ControlBlockAction", Resources.SchTitle, Resources.SchDesc)};
		}

		ICloneable DoArg(IAction action)
		{
			return new LoudnessBlockControlArgs( );
		}

		/// <summary>
		/// Stops quietly if the table version check fails, and stops with a log entry if it throws.
		/// Otherwise it controls the blocks of the current time with freshly loaded arguments,
		/// as_task false.
		/// </summary>
		[Requirement("Thread", "Main")]
		void ControlBlockAction(IAction act, object obj,
			object param,
			IProgressCallback progress
			)
		{
			progress.Cancellable = new CancellableImpl();

			try
			{
				string error;

				//Check for tables existence
				if (!Provider.CheckTablesByVersion(out error))
					return;
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("Failed to check component", ex);
				return;
			}
			if (progress.Cancellable.IsCancelRequested)
				return;

			try
			{
				var date = DateTime.Now;
				var param_args = new LoudnessBlockControlArgs();
				param_args.LoadParams();


				var sch_folders = ScheduleManager.GetScheduleFolders( true );
				if (sch_folders.Length == 0)
				{
					DebugLog.DoDbgLog("LoudnessComponents", "ControlBlockAction stop", "There is no schedule in the system.", EVT_LOG_TYPE.Warning);
					return;
				}

				if (progress.Cancellable.IsCancelRequested)
					return;

				ControlBlock(date, param_args, sch_folders, false, new ProgressCallbackProxy(progress));
			}
			catch (Exception ex)
			{
				DigiException.AssertAndLog("Failed to control of block", ex);
			}
		}
		#endregion

		/// <summary>
		/// A schedule block together with its schedule day. BlockHistory must be assigned before
		/// GetLatestElemEndTime is called.
		/// </summary>
		class SchBlock : AirBlock
		{
			public IScheduleBlock Block;
			public DateTime ScheduleDay;

			public IEnumerable<IMediaElem> Items
			{
				get
				{
					if (Block == null)
						return Enumerable.Empty<IMediaElem>();

					return Block.Elements.Cast<IMediaElem>();
				}
			}
			public IEnumerable<PH_PLAY_HISTORY> BlockHistory;

			/// <summary>
			/// PlanStartTime is the schedule day's midnight plus Block.Time in milliseconds, e.g.
			/// Time 3600000 gives 01:00 of that day.
			/// </summary>
			public SchBlock(IScheduleBlock blk, DateTime date, IScheduleFolder folder )
			{
				if (date.Year < 1900)
					throw new ArgumentException("Date is not valid", "date");

				if (folder == null)
					throw new ArgumentException("Schedule folder must not be null", "folder");

				if (blk == null)
					throw new ArgumentException("Block must not be null", "blk");

				Block = blk;
				ScheduleDay = date.Date;
				PlanStartTime = ScheduleDay + TimeSpan.FromMilliseconds(Block.Time);
				
				ScheduleDbId = (int)folder.DbId;
				ScheduleName = folder.Name;
				BlockId = blk.PlayHistoryBlockId();
			}
			/// <summary>
			/// For each played element, the end is its full start plus its duration, replaced by
			/// the stop time of the last matching history record if there is one. The latest of
			/// these wins, and DateTime.MinValue is returned when nothing was played.
			/// </summary>
			public DateTime GetLatestElemEndTime()
			{
				var end_time = DateTime.MinValue;
				foreach (var elem in Items)
				{
					if (elem.IsPlayed())
					{
						var elem_end_time = elem.GetFullStartTime(Block, ScheduleDay) + elem.GetDuration();
						var history = BlockHistory.LastOrDefault(x => x.ElemInBlockId == elem.IdInScheduleBlock);
						if (history != null)
							elem_end_time = history.GetStopTime();
						if (elem_end_time > end_time)
							end_time = elem_end_time;
					}
				}
				if (end_time == DateTime.MinValue)
				{
					DigiException.AssertAndLog("Strange, should not happens");
					return DateTime.MinValue;
				}
				return end_time;
			}
		}
		/// <summary>
		/// Runs the given action on the first Dispose only. Later Dispose calls do nothing.
		/// </summary>
		class DisposableDelegate : IDisposable
		{
			private Action OnDispose;
			public DisposableDelegate(Action action)
			{
				OnDispose = action;
			}
			#region IDisposable members
			public void Dispose()
			{
				if (OnDispose == null)
					return;

				OnDispose();
				OnDispose = null;
			}
			#endregion
		}

		/// <summary>
		/// Minutes to wait past a block's end, from "SyncAfterPlannedTimeMin" in the CAT_SYNC
		/// shared settings node. Defaults to 15 when the node or key is missing.
		/// </summary>
		private static int BlockTimeOut
		{
			get
			{
				var sync_group = SolrovanEnvironment.ConfigurationImpl.GetSharedSettings().GetSharedSettings().FindNode("CAT_SYNC");
				var sync_timeout = 15;
				if (sync_group != null)
					sync_timeout = sync_group.Load("SyncAfterPlannedTimeMin", 15);
				return sync_timeout;
			}
		}
		public static void ControlBlock(DateTime date, LoudnessBlockControlArgs param_args, IScheduleFolder[] sch_folders, bool as_task, ProgressCallbackProxy progress)
		{
			if (param_args == null)
				throw new ArgumentNullException("LoudnessBlockControlArgs param_args");
			
			var provider = Provider;

			var logger_streams = provider.GetLoudnessEnableStreams();

			if (logger_streams.Length == 0)
			{
				DebugLog.DoDbgLog("LoudnessComponents", "ControlBlockAction stop", "There is no logger streams in the system.", EVT_LOG_TYPE.Info);
				return;
			}
			if (progress.IsCancelled())
				return;

			// Lazily evaluated and re-enumerated for each folder. A folder matches when its DbId
			// cast to int equals a stream's schedule id.
			var sch_to_control = logger_streams.Where(stream => stream.SchId.HasValue).Select(stream => stream.SchId.Value);
			var all_control = Array.FindAll(sch_folders, folder => sch_to_control.Contains((int)folder.DbId));

			var aired_blocks = GetAiredBlocksToControl(provider, all_control, date, param_args, as_task, progress);

			if (!aired_blocks.Any())
			{
				DebugLog.DoDbgLog("LoudnessComponents", "ControlBlockAction stop", String.Format("There is no aired blocks for {0:yyyy-MM-dd}.", date.Date), EVT_LOG_TYPE.Info);
				return;
			}
			if (progress.IsCancelled())
				return;

			// Only records the provider reports as newly added are logged.
			foreach (var block in provider.AddNotExisingJournalRecords(aired_blocks))
				DebugLog.DoDbgLog("LoudnessComponents", "ControlBlockAction new record", String.Format("Block has been added to the LoudnessJournal:\r\nSchedule:{0}; Block id:{1}; Plan start time:{2}", block.ScheduleName, block.BlockId, block.PlanStartTime), EVT_LOG_TYPE.Info);
		}

		/// <summary>
		/// in_past (as_task from ControlBlock) opens the day's schedule exclusively, skips
		/// adjacent-day schedules and accepts the last open block without waiting for the sync
		/// timeout.
		/// </summary>
		private static IEnumerable<AirBlock> GetAiredBlocksToControl(Provider provider, IScheduleFolder[] all_control, DateTime date, LoudnessBlockControlArgs param, bool in_past, ProgressCallbackProxy progress)
		{
			var sync_timeout = TimeSpan.FromMinutes(BlockTimeOut);   //minutes

			// With an unset range, each folder gets one unit of progress. A proxy that already has
			// a range is replaced with one built on null.
			if (progress.From == 0 && progress.To == 0)
				progress.To = all_control.Length;
			else
				progress = new ProgressCallbackProxy( null );

			var result = new List<AirBlock>();

			// Play history is fetched from 23:00 of the previous day to 01:00 of the next day, so
			// blocks crossing midnight still find their records.
			foreach (var folder in all_control)
			{
				if (progress.IsCancelled())
					break;

				//Get play history (from one skd schedule)
				var play_history = provider.PlayHistory((int)folder.DbId, date.Date.Subtract(new TimeSpan(0, 1, 0, 0)), date.Date.Add(new TimeSpan(1, 1, 0, 0)));

				var schedules = new List<ISchedule>();
				// Every schedule opened for this folder is disposed when the block ends, including
				// when a cancellation breaks out.
				using (new DisposableDelegate(()=> { foreach (var sch in schedules) sch.Dispose(); } ))
				{
					progress.Text = "Opening schedule for:" + date.Date;
					var schedule = in_past ? folder.OpenScheduleExclusive(date.Date) : folder.OpenSchedule(date.Date);
					schedules.Add(schedule);

					if (progress.IsCancelled())
						break;

					ISchedule gap_schedule = null;
					if (!in_past)
					{
						// Near midnight (hour 23 or 0), the adjacent day's schedule is opened too:
						// the next day is appended and the previous day is put first, keeping
						// blocks in time order across the boundary.
						if (date.Hour == 23 || date.Hour == 0)
						{
							//Check the begining/end of next day scheduke
							var gap_sch_day = date.Hour == 23 ? date.Date.AddDays(1) : date.Date.Subtract(TimeSpan.FromDays(1));
							progress.Text = "Opening gap schedule for:" + gap_sch_day.Date;
							gap_schedule = folder.OpenSchedule(gap_sch_day);
							if (date.Hour == 23)
								schedules.Add(gap_schedule);	//Push it to end of list
							else
								schedules.Insert(0, gap_schedule);	//Push to begining of list
						}
					}

					//Create block list
					progress.Text = "Building block list";
					var blocks = new List<SchBlock>();

					foreach (var sch in schedules)
					{
						foreach (IScheduleBlock block in sch.Blocks)
						{
							if (progress.IsCancelled())
								break;

							// Blocks whose type is unchecked in the arguments, and blocks with no
							// played element, are skipped.
							if (!param.IsBlockChecked(block.Type))
								continue;

							if (!block.Elements.Cast<IMediaElem>().Any(x => x.IsPlayed()))
								continue;

							var blk = new SchBlock(block, sch.Date, folder);
							blocks.Add(blk);
						}
					}
					progress.Text = "Searching for played schedule blocks";
					SchBlock current_block = null;

					var cnt = 0;
					// Position rises by 1/blocks.Count per block, so each folder adds up to one
					// unit to the saved base.
					var position = progress.Position;
					foreach (var block in blocks)
					{
						cnt++;
						if (progress.IsCancelled())
							break;

						progress.Position = position + (double)cnt / blocks.Count;

						var played_elems = block.Items.Where(x => x.IsPlayed()).ToList();
						if (!played_elems.Any())
						{
							DigiException.AssertAndLog("Should not be: at least must be played");
							continue;
						}

						// Elements that count towards completeness are those not skipped, plus any
						// played ones.
						var items = block.Items.Where(x => !x.IsSkiped() || x.IsPlayed()).ToList();

						var played_start_time = played_elems.Min(x => x.GetFullStartTime(block.Block, block.ScheduleDay));
						if (played_start_time == DateTime.MinValue)
						{
							DigiException.AssertAndLog("Incorrect start time - should be not zero");
							continue;
						}
						block.PlaybackStartTime = played_start_time;
						
						// A block held back as incomplete is closed when the next played block
						// starts. Its end is its latest element end, capped at that start, e.g. an
						// estimated 10:05 end becomes 10:03 if the next block starts at 10:03.
						if (current_block != null)	//latest block
						{
							var end = current_block.GetLatestElemEndTime();
							if (end > played_start_time)
								end = played_start_time;

							current_block.PlaybackEndTime = end;
							result.Add(current_block);
							current_block = null;
						}
						//History records of block
						var block_history = play_history.Where(x => (x.BlockId == block.Block.PlayHistoryBlockId())).ToList();
						block.BlockHistory = block_history;

						// When every counted element has a history record, the block ends at the
						// latest history stop time. Otherwise it waits as current_block for the
						// next block or the final check.
						if (items.All(el => block_history.Any(h => el.IdInScheduleBlock == h.ElemInBlockId)))	//all items are in history
						{
							block.PlaybackEndTime = block_history.Max(x => x.GetStopTime() );
							result.Add(block);
						}
						else
							current_block = block;
					}
					if (current_block != null)
					{
						current_block.PlaybackEndTime = current_block.GetLatestElemEndTime();

						// A last incomplete block is added in past mode, or once the current time
						// passes its end plus the sync timeout. E.g. an end of 10:00 with 15
						// minutes is accepted only after 10:15; before that it is left for a later
						// run.
						if (in_past)
						{
							result.Add(current_block);
							current_block = null;
						}
						else if (date > (current_block.PlaybackEndTime + sync_timeout))
						{
							result.Add(current_block);
							current_block = null;
						}
					}
				}
			}
			//GC
			foreach (var item in result)
				((SchBlock)item).Block = null;

			// Each result's schedule block reference has been cleared just above, so opened
			// schedules are not held. Items on these blocks is therefore empty.
			return result;
		}

		/// <summary>
		/// Start of the first played element, converted from milliseconds to a TimeSpan. Returns
		/// TimeSpan.MinValue when none was played.
		/// </summary>
		static TimeSpan AirBlockTime(IEnumerable<IMediaElem> elems)
		{
			var played_header = elems.FirstOrDefault(elem => elem.IsPlayed());
			if (played_header == null)
				return TimeSpan.MinValue;
			return TimeSpan.FromMilliseconds(played_header.StartTime);
		}
	}
}
