/*
 * Creates schedule triggers, giving each one its own node, named by the trigger's uid, in a state
 * container opened on chronos_schedule.state; on shutdown that container is removed from its
 * saver.
 */
using Solrovan.Plugins;
using D3API.Common.Plugin;
using Solrovan.Actions;
using D3API.Common;
using Solrovan.ValueSafe;
using Resources = Scheduler.Properties.Scheduler;
using Solrovan;

namespace Scheduler
{
	[Extender("TaskTriggers")]
	[DependsFrom(typeof(TaskSchedulerManager))]
	public class ScheduleFactory : BasePlugin, ITriggerFactory
	{
		public virtual string UID
		{
			get
			{
				return "IScheduleFactory";
			}
			// The factory id is fixed, so any attempt to set it throws.
			set
			{
				throw new DigiAssException("Do not set UID for factory. It's constant.");
			}
		}

		public virtual string Title
		{
			get { return Resources.txt_Schedule; }
		}

		public virtual string Description
		{
			get { return Resources.txt_ScheduleDescription; }
		}


		public virtual ITrigger CreateTrigger(string uid)
		{
			return new ScheduleChronosTrigger(PersonalDataSafe.CreateNode(uid, ""), uid);
		}

		private SafeValueContainerRoot PersonalDataSafe;

		public ScheduleFactory()
		{
			PersonalDataSafe = new SafeValueContainerRoot("chronos_schedule.state");
		}

		protected override void OnShutdown()
		{
			PersonalDataSafe.RemoveFromSaver();
		}
	}

	
}
