using System;

using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Solrovan;
using Solrovan.Sys;
using Solrovan.AirSchedule;
using Solrovan.Actions;


namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	internal class AdjustCommercialBlkSizes
	{
		private delegate void BlockOperation(IScheduleBlock block, IScheduleBlockEditable block_ed, int block_size_param);

		private ScheduleBatch _batch = null;
		private DateTime _schDate = DateTime.Today;

		private ProgressCallbackProxy _prog = null;

		private List<IScheduleFolder> _batchSchFolders = null;
		private IScheduleFolder _mainSchFolder = null;

		/// <summary>
		/// Maps a commercial block start time to the largest RealSize seen at that time across all
		/// batch schedules.
		/// </summary>
		private Dictionary<int, int> _commercialBlocks = null;

		private const string _logID = "AdjustCommercialBlkSizes";


		public DateTime ScheduleDate
		{
			get { return _schDate; }
		}
		public ScheduleBatch Batch
		{
			get { return _batch; }
		}
		internal ProgressCallbackProxy TaskProgress
		{
			get { return _prog; }
		}



		public AdjustCommercialBlkSizes(ScheduleBatch batch, DateTime sch_date, IProgressCallback ipc)
		{
			_batch = batch;

			_schDate = sch_date;

			_prog = new ProgressCallbackProxy(ipc);

			_prog.Title = _batch.Name + string.Format(" [{0}]", _schDate.ToShortDateString());
		}
		public AdjustCommercialBlkSizes(object target, object args, IProgressCallback ipc)
		{
			var argument = (AdjustBlkSizesArgs)args; ;

			_batch = argument.BatchArgs;

			_schDate = DateTime.Today.AddDays(argument.DaysAhead);

			_prog = new ProgressCallbackProxy(ipc);

			_prog.Title = _batch.Name + string.Format(" [{0}]", _schDate.ToShortDateString());
		}



		public Task ExecuteAsync()
		{
			var task = this.DoExecuteAsync();

			if (task == null || _prog.IsCancelled())
				DbgLog("Processing", "Execution was cancelled", EVT_LOG_TYPE.LOG_LEVEL_WARNING);
				
			return task;
		}
		public void ExecuteSync()
		{
			if (!this.DoExecuteSync())
				DbgLog("Processing", "Execution was cancelled", EVT_LOG_TYPE.LOG_LEVEL_WARNING);
		}

		private Task DoExecuteAsync()
		{
			if (!ExecutePreparationStep())
				return null;

			if (_prog.IsCancelled())
				return null;

			return Task.Factory.StartNew(() => { ExecuteMainStep(); });
		}
		private bool DoExecuteSync()
		{
			if (!ExecutePreparationStep())
				return false;

			if (_prog.IsCancelled())
				return false;

			return ExecuteMainStep();
		}

		private bool ExecutePreparationStep()
		{
			// With none of the three methods enabled, a run could change nothing, so it stops
			// early and reports a failure.
			if (!_batch.ProcSetup.FillCommBlkWithItems.Enabled && !_batch.ProcSetup.ModifyBlockPlanSizes && !_batch.ProcSetup.DeleteZeroPlanedBlocks)
			{
				DbgLog("Processing issue", "Processing config does not allow either of the block adjusting methods, will not do anything", EVT_LOG_TYPE.LOG_LEVEL_ERROR);
				return false;
			}

			DbgLog("Processing", "Begin executing preparation step", EVT_LOG_TYPE.LOG_LEVEL_WARNING);

			// Progress runs from 0 to 1: gathering statistics takes 0.25 and processing the main
			// schedule takes 0.75.
			_prog.From = 0;
			_prog.To = 1;
			_prog.Position = 0;

			return GatherScheduleFolders();
		}
		private bool ExecuteMainStep()
		{
			DbgLog("Processing", "Begin executing main step", EVT_LOG_TYPE.LOG_LEVEL_WARNING);

			if (!GatherStats(_schDate))
				return false;

			if (_prog.IsCancelled())
				return false;

			if (!ProcessMainSchedule(_schDate))
				return false;

			_prog.Position = _prog.To;   // finalize progress
			DbgLog("Processing", "End execution", EVT_LOG_TYPE.LOG_LEVEL_WARNING);

			return true;
		}
		private void DbgLog(string subject, string comment, EVT_LOG_TYPE type)
		{
			DebugLog.DoDbgLog(_logID, subject, comment, type);
		}
		private bool GatherScheduleFolders()
		{
			_prog.Text = @"Initializing";

			//
			// init batch consecutive schedules info
			//
			_batchSchFolders = new List<IScheduleFolder>();
			foreach (var sch_name in _batch.Schedules)
			{
				// The folder list is fetched again for every name; a missing name throws rather
				// than being skipped.
				var folder = ScheduleManager.GetScheduleFolders(true).FirstOrDefault(x => x.Name == sch_name);
				if (folder == null)
					throw new DigiException(string.Format("Cannot find batch schedule with name='{0}'", sch_name));

				_batchSchFolders.Add(folder);

				if (_prog.IsCancelled())
					return false;
			}

			//
			// init main schedule folder objects
			//
			_mainSchFolder = ScheduleManager.GetScheduleFolders(true).FirstOrDefault(x => x.Name == _batch.ProcSetup.MainSchedule);
			if (_mainSchFolder == null)
				throw new DigiException(string.Format("Cannot find main schedule with name='{0}''", _batch.ProcSetup.MainSchedule));


			return true;
		}
		private bool GatherStatsFromSchedule(ISchedule sch)
		{
			var commBlocks = sch.Blocks.Cast<IScheduleBlock>().Where(x => x.Type == (sbyte)BlockTypes.BLOCK_TYPE_COMM).ToList();

			foreach (var block in commBlocks)
			{
				int blockSize;
				// Duplicate start times keep the maximum, e.g. blocks of 120 and 150 at the same
				// time give a target of 150.
				if (_commercialBlocks.TryGetValue(block.Time, out blockSize))
				{
					// pick biggest block size

					_commercialBlocks[block.Time] = Math.Max(blockSize, block.RealSize);
				}
				else
				{
					_commercialBlocks.Add(block.Time, block.RealSize);
				}				

				if (_prog.IsCancelled())
					return false;
			}

			return true;
		}
		private bool GatherStats(DateTime date)
		{
			_prog.Text = @"Analysing batch schedules";

			// algo:
			//   - in each schedule get 'commercial' blocks
			//   - add commercial block events to dictionary to block start time - block size correlation)
			//
			const double progressItem = 0.25;

			_commercialBlocks = new Dictionary<int, int>();

			// With no batch schedules the dictionary stays empty, so no main-schedule block will
			// match.
			if (_batchSchFolders.Count == 0)
			{
				// n/a, still adjusting progress
				_prog.Position += progressItem;
				return true;
			}

			// progress for n schedules (like binning split the progress range into n sub-ranges)

			double progressStep = progressItem / _batchSchFolders.Count;

			double origPosition = _prog.Position;
			
			foreach (var folder in _batchSchFolders)
			{
				if (_prog.IsCancelled())
					return false;

				using (var sch = folder.OpenScheduleExclusive(date))
				{
					if (sch == null)
						throw new DigiException(string.Format("Cannot open exlusive schedule copy: name='{0}', path='{1}', date={2}", folder.Name, folder.Path, date.Date));

					if (!GatherStatsFromSchedule(sch))
						return false;
				}

				_prog.Position += progressStep;
			}

			// finalize state (end range for this range)

			_prog.Position = origPosition + progressItem;

			return true;
		}
		private void PerformBlockOperation(IScheduleBlock block, FileEditInfo edit_info, int block_size_param, BlockOperation op)
		{
			var block_editable = block as IScheduleBlockEditable;
			if (block_editable == null)
				throw new DigiException(string.Format("Block with name:{0} and type:{1} can`t be editable", block.FileName, block.Type));

			if (!block_editable.BeginEdit(edit_info))
				throw new DigiException(string.Format("Begin edit failed for block with name:{0} and type:{1}", block.FileName, block.Type));

			try
			{
				op(block, block_editable, block_size_param);

				block_editable.EndEdit();
			}
			catch (Exception ex)
			{
				// Edit is cancelled only while still open, so a failure after EndEdit is wrapped
				// without a second cancel.
				if (block_editable.IsEdit())
					block_editable.CancelEdit();

				throw new DigiException(string.Format("Modify block failed for block with name:{0} and type:{1}", block.FileName, block.Type), ex);
			}
		}
		private void AdjustCommercialBlock(IScheduleBlock block, IScheduleBlockEditable block_ed, int target_size)
		{
			// Negative when the block already plays longer than the target; only a positive gap
			// gets a pause item.
			int adjustOffset = target_size - block.RealSize;
			if (_batch.ProcSetup.FillCommBlkWithItems.Enabled && adjustOffset > 0)
			{
				var pause = SolrovanEnvironment.MdbEngineImpl.CreateNewMediaElem();
				pause.Name = "PAUSE (Adjust commercial block size)";
				pause.PhonoType = PhonoTypes.PHONO_TYPE_PAUSE;
				pause.Type = _batch.ProcSetup.FillCommBlkWithItems.MediaType;
				pause.PlanSize = adjustOffset;

				// The pause is inserted at the front of the block, sized to fill the gap exactly,
				// e.g. target 180 and real 150 give a 30 pause.
				block_ed.InsertElement(pause, 0, 0);
			}
			if (_batch.ProcSetup.ModifyBlockPlanSizes)
			{
				block.Size = target_size;
			}		
		}
		private void AdjustFollowUpBlock(IScheduleBlock block, IScheduleBlockEditable block_ed, int size_diff)
		{
			// shift start time with block time difference, so that it's end time is preserved

			block.Time -= size_diff;
			block.Size += size_diff;
		}
		private void ProcessSingleBlock(IScheduleBlock block, IScheduleBlock next_block, int target_size)
		{
			int blockEndTime;

			//
			// operation #1, modifying commercial block (block.Type == BLOCK_TYPE_COMM)
			//

			blockEndTime = block.Time + block.Size;

			var fileEditInfo = new FileEditInfo();
			fileEditInfo.Operation = _batch.ProcSetup.Desc;
			fileEditInfo.Reason = "System";
			fileEditInfo.Comment = "Add pause item to increase block's real duration";

			PerformBlockOperation(block, fileEditInfo, target_size, AdjustCommercialBlock);

			//
			// operation #2, modifying follow-up block (next_block.Type != BLOCK_TYPE_COMM), optionally
			//

			if (next_block != null && _batch.ProcSetup.ModifyBlockPlanSizes)
			{
				//
				// require that there has to be no change in assumed interval relation: comm block - follow up block
				//    - comm block duration change is allowed
				//    - follow up block duration change is allowed
				//    - but require gap / overlap constraints to be ensured after changes
				//    - except that we may decrease size of follow up block but cannot extend it
				// don't modify follow up block if assumed block relation broke 
				// otherwise, if calculated follow up block size is positive value then apply it

				bool isOrigAssumptionCorrect = (blockEndTime == next_block.Time);
				// Uses the size after the resize: if the blocks were adjacent this is minus the
				// size change; otherwise only an overlap (negative value) is corrected.
				int followUpBlockDurOffset = next_block.Time - (block.Time + block.Size);

				// When the blocks touched before, the follow-up block may also grow backward to
				// fill a shrunken commercial block; when they did not touch, it is only shortened
				// to remove an overlap.
				if (isOrigAssumptionCorrect || (followUpBlockDurOffset < 0))
				{
					fileEditInfo = new FileEditInfo();
					fileEditInfo.Operation = _batch.ProcSetup.Desc;
					fileEditInfo.Reason = "System";
					fileEditInfo.Comment = "Adjust block's start time and plan size, keeping end time the same";

					PerformBlockOperation(next_block, fileEditInfo, followUpBlockDurOffset, AdjustFollowUpBlock);
				}
			}			
		}
		private bool ProcessMainSchedule(DateTime date)
		{
			//
			// process all consecutive commercial blocks in main schedule
			//

			using (var sch = _mainSchFolder.OpenScheduleExclusive(date))
			{
				if (sch == null)
					throw new DigiException(string.Format("Cannot open exlusive schedule copy: name='{0}', path='{1}', date={2}", _mainSchFolder.Name, _mainSchFolder.Path, date.Date));

				_prog.Text = @"Processing main schedule";

				// The blocks are copied into a list so that deleting a block from the schedule
				// does not disturb the walk.
				var schBlocks = new LinkedList<IScheduleBlock>(sch.Blocks.Cast<IScheduleBlock>()); ;

				if (!schBlocks.Any())
				{
					// n/a, still adjusting progress
					_prog.Position += 0.75;					
					return true;
				}

				// progress for n blocks (like binning split the progress range into n sub-ranges)

				double progressStep = 0.75/schBlocks.Count;

				double origPosition = _prog.Position;
				var node = schBlocks.First;
				while (node != null)
				{
					if (_prog.IsCancelled())
						return false;

					// process commercial blocks, given that there are start time entries found in adjust dictionary)

					var block = node.Value;
					if (block.Type == (sbyte)BlockTypes.BLOCK_TYPE_COMM)
					{
						int adjustTargetSize;

						if (_commercialBlocks.TryGetValue(block.Time, out adjustTargetSize))
						{
							// Only a directly following non-commercial block is shifted; a
							// following commercial block is left to its own pass.
							ProcessSingleBlock(block, (node.Next != null && node.Next.Value.Type != (sbyte)BlockTypes.BLOCK_TYPE_COMM) ? node.Next.Value : null, adjustTargetSize);

							//
							// operation #3, given that after resize commercial block is empty and does not have anything in real size
							//               then delete it
							//

							if (block.Size == 0 && _batch.ProcSetup.DeleteZeroPlanedBlocks)
							{
								sch.DeleteBlock(block.GlobalId, new FileEditInfo() { Operation = _batch.ProcSetup.Desc, Reason = "System", Comment = "Delete zero planed size blocks" });
							}
						}
					}

					node = node.Next;

					// Progress advances for every block, whether or not it was adjusted, so the
					// total always reaches 0.75.
					_prog.Position += progressStep;
				}

				// finalize state (end range for this range)

				_prog.Position = origPosition + 0.75;

			}

			return true;
		}
	}
}
