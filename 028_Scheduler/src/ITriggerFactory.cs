using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// Creates triggers of one kind; offered at the "TaskTriggers" extension point.
	/// </summary>
	public interface ITriggerFactory : IUid
	{
		string Title { get; }

		string Description { get; }

		/// <summary>
		/// The trigger with this UID; one recreated with the same UID gets back its stored state.
		/// </summary>
		ITrigger CreateTrigger(string uid);
	}
}
