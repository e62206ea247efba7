using System.Collections.Generic;
using D3API.Common;
using D3API.Common.Plugin;
using Solrovan.Plugins;
using Solrovan.Actions;
using D3API.Common.Action;

namespace Scheduler
{
    [Extender("MainMenu")]
	[DependsFrom(typeof(TaskSchedulerManager))]
    public class TaskSchedulerMenu : BasePlugin,IActionExtender
    {
		public virtual IEnumerable<IAction> GetActionsFor(object any_object)
		{
			var res = new List<IAction>();
			string s = any_object as string;
			// Actions are offered only for the "Service" menu; for any other key the list is
			// empty.
			if (string.IsNullOrEmpty(s) || s != "Service")
			{
				return res;
			}

			// The entry is left out while the manager singleton does not exist.
			if (TaskSchedulerManager.Manager != null) 
				res.Add(new DelegateAction(null, TaskSchedulerManager.Manager.DoSetup, null, "TaskSchedulerManager.DoSetup", Properties.Scheduler.txt_ScheduledTasks, Properties.Scheduler.desc_SetupPeriodicTaskScheduling_SchedulesAndMore));

			return res;
		}
    }
}
