using Solrovan;

namespace Scheduler
{
	/// <summary>
	/// The result of a task run that was cancelled before its steps were all done.
	/// </summary>
	internal class CancelTaskException : ActionResultException
	{
		public CancelTaskException()
			: base(ActionResult.Fail, "Cancelled")
		{
		}
	}
}
