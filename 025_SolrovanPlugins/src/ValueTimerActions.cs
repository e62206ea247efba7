using System.Collections.Generic;
using D3API.Common.Action;
using Solrovan.Actions;

namespace Solrovan.Plugins
{
	/// <summary>
	/// Offers the automation actions "RunValueTimer" and "StopValueTimer", which start or stop a
	/// timer by name in every ValueTimer window (ValueTimer.TimersAction).
	/// </summary>
	[Extender("ScheduledTasks")]
	[DependsFrom(typeof(ValueTimer))]
	public class ValueTimerActions : IActionExtender
	{
		public IEnumerable<IAction> GetActionsFor(object target)
		{
			return new IAction[]
			{
				new DelegateAction(null, ValueTimer.TimersAction, ValueTimer.CreateTimerActionArgs, "RunValueTimer",
				                   Properties.Resources.txt_RunTimerAction, Properties.Resources.txt_RunTimerAction),
				new DelegateAction(null, ValueTimer.TimersAction, ValueTimer.CreateTimerActionArgs, "StopValueTimer",
				                   Properties.Resources.txt_StopTimerAction, Properties.Resources.txt_StopTimerAction)
			};
		}
	}
}
