using System;
using System.Collections.Generic;

namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	/// <summary>
	/// A batch of schedules whose commercial blocks are adjusted together: the schedules that
	/// give the sizes (Schedules, by folder name) and how the main schedule is processed.
	/// </summary>
	public class ScheduleBatch : ICloneable
	{
		public string Name = "";
		public List<string> Schedules = new List<string>();
		public ProcessingSetup ProcSetup = new ProcessingSetup();

		public class ProcessingSetup
		{
			/// <summary>
			/// Folder name of the schedule whose blocks are adjusted.
			/// </summary>
			public string MainSchedule = "";
			/// <summary>
			/// The operation named in the edits' FileEditInfo.
			/// </summary>
			public string Desc = "";
			public FillItems FillCommBlkWithItems = new FillItems();
			public bool ModifyBlockPlanSizes;
			public bool DeleteZeroPlanedBlocks;
		}

		/// <summary>
		/// Fill a commercial block up to its size with an item of this media type.
		/// </summary>
		public class FillItems
		{
			public bool Enabled;
			public MediaType MediaType;
		}

		public object Clone()
		{
			return new ScheduleBatch
			{
				Name = Name,
				Schedules = new List<string>(Schedules),
				ProcSetup = new ProcessingSetup
				{
					MainSchedule = ProcSetup.MainSchedule,
					Desc = ProcSetup.Desc,
					FillCommBlkWithItems = new FillItems { Enabled = ProcSetup.FillCommBlkWithItems.Enabled, MediaType = ProcSetup.FillCommBlkWithItems.MediaType },
					ModifyBlockPlanSizes = ProcSetup.ModifyBlockPlanSizes,
					DeleteZeroPlanedBlocks = ProcSetup.DeleteZeroPlanedBlocks,
				},
			};
		}
	}
}
