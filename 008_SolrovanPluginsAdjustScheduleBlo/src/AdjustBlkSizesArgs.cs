/*
 * Holds the batch and day offset that set up a block size adjustment job, and reads or writes them
 * through a value container, with the batch handled by the batch serializer. Clone builds a new
 * instance through the private copying constructor.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;

using D3API.Gui;
using Solrovan.Sys;


namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	// args object for setting up block size adjustment job(s)
	[Editor(typeof(TunableEditor), typeof(UserControl))]
	internal class AdjustBlkSizesArgs : ICloneable, IVCSerializable, IVCDeserializable
	{
		public ScheduleBatch BatchArgs;
		/// <summary>
		/// The job's schedule date is today plus this many days, so 1 means tomorrow.
		/// </summary>
		public int DaysAhead;   // schedule date related to current date

		public AdjustBlkSizesArgs()
		{
			BatchArgs = new ScheduleBatch();
			DaysAhead = 0;   // today
		}
		private AdjustBlkSizesArgs(AdjustBlkSizesArgs src)
		{
			BatchArgs = src.BatchArgs.Clone() as ScheduleBatch;
			DaysAhead = src.DaysAhead;
		}

		public void LoadFrom(IValueContainer src)
		{
			BatchArgs = ScheduleBatchSerializer.LoadBatch(src);
			// If the container has no "DaysAhead" value, it becomes 1 rather than the
			// constructor's 0.
			DaysAhead = global::D3API.Common.ValueContainer.VCLoader.Load(src, "DaysAhead", 1);
		}
		public void SaveTo(IValueContainer dst, ISerializeOptions options)
		{
			ScheduleBatchSerializer.SaveBatch(BatchArgs, dst);
			dst.SetValue("DaysAhead", DaysAhead);
		}
		public object Clone()
		{
			return new AdjustBlkSizesArgs(this);
		}
	}
}
