using System;
using System.Linq;
using D3API.Common.ValueContainer;

namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	/// <summary>
	/// A ScheduleBatch as values of a container: the batch schedules one a line.
	/// </summary>
	public static class ScheduleBatchSerializer
	{
		public static ScheduleBatch LoadBatch(IValueContainer src)
		{
			var batch = new ScheduleBatch();
			batch.Name = VCLoader.Load(src, "BatchName", batch.Name);
			batch.Schedules = VCLoader.Load(src, "BatchSchedules", "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
			var setup = batch.ProcSetup;
			setup.MainSchedule = VCLoader.Load(src, "MainSchedule", setup.MainSchedule);
			setup.Desc = VCLoader.Load(src, "Desc", setup.Desc);
			setup.FillCommBlkWithItems.Enabled = VCLoader.Load(src, "FillCommBlkWithItems", false);
			setup.FillCommBlkWithItems.MediaType = VCLoader.LoadEnum(src, "FillMediaType", MediaType.eUndefined);
			setup.ModifyBlockPlanSizes = VCLoader.Load(src, "ModifyBlockPlanSizes", false);
			setup.DeleteZeroPlanedBlocks = VCLoader.Load(src, "DeleteZeroPlanedBlocks", false);
			return batch;
		}

		public static void SaveBatch(ScheduleBatch batch, IValueContainer dst)
		{
			dst.SetValue("BatchName", batch.Name);
			dst.SetValue("BatchSchedules", string.Join("\n", batch.Schedules));
			dst.SetValue("MainSchedule", batch.ProcSetup.MainSchedule);
			dst.SetValue("Desc", batch.ProcSetup.Desc);
			dst.SetValue("FillCommBlkWithItems", batch.ProcSetup.FillCommBlkWithItems.Enabled);
			dst.SetValue("FillMediaType", (int)batch.ProcSetup.FillCommBlkWithItems.MediaType);
			dst.SetValue("ModifyBlockPlanSizes", batch.ProcSetup.ModifyBlockPlanSizes);
			dst.SetValue("DeleteZeroPlanedBlocks", batch.ProcSetup.DeleteZeroPlanedBlocks);
		}
	}
}
