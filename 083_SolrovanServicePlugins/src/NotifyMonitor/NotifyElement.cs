using Solrovan.Events;

namespace Solrovan.ServicePlugins.NotifyMonitor
{
	/// <summary>
	/// One captured notification with the time it arrived.
	/// </summary>
	class NotifyElement
	{
		public string nTime;
		public IEvent nEvent;

		public NotifyElement(string time, IEvent notify)
		{
			nTime = time;
			nEvent = notify;
		}
	}
}
