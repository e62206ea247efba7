/*
 * Subscriber attachment, plus pausing and resuming of a node's change notifications.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeChange
	{
		void Attach(IStateTreeSubscriber subscriber);
		void Detach(IStateTreeSubscriber subscriber);

		bool IsPaused();
		void PauseNotification();
		void ResumeNotification();
	}
}
