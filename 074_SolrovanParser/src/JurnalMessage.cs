using System.Diagnostics;

namespace Solrovan.Parser
{
	/// <summary>
	/// One status journal entry of the parser or a filter.
	/// </summary>
	public class JurnalMessage
	{
		public string Message;
		public string SourceName;
		public int EventID;
		public EventLogEntryType Type;
		public bool Fatal;

		public JurnalMessage(string message, string source_name, int event_id, EventLogEntryType type, bool fatal)
		{
			Message = message;
			SourceName = source_name;
			EventID = event_id;
			Type = type;
			Fatal = fatal;
		}
	}
}
