using System.Collections.Generic;
using Solrovan.Actions;

namespace Solrovan.Plugins.AdjustScheduleBlockSizes
{
	/// <summary>
	/// Offers the block size adjusting action to the scheduled tasks.
	/// </summary>
	[Extender("ScheduledTasks")]
	public class AdjustBlockSizesExtender : IActionExtender
	{
		private readonly AdjustBlockSizesAction _action = new AdjustBlockSizesAction();

		public IEnumerable<IAction> GetActionsFor(object target)
		{
			return new IAction[] { _action };
		}
	}
}
