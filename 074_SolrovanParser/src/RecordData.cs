using System;
using System.Diagnostics;

namespace Solrovan.Parser
{
	/// <summary>
	/// One log record as LogParser returns it in a list.
	/// </summary>
	public class RecordData
	{
		public string DateTimeString;
		public string SourceName;
		public DateTime DateTime;
		public string Category;
		public string EventID;
		public string Message;
		public string User;
		public EventLogEntryType EntryType;

		public RecordData(string date_time_str, string source_name, DateTime datetime, string category, string event_id, string message, string user, EventLogEntryType entry_type)
		{
			DateTimeString = date_time_str;
			SourceName = source_name;
			DateTime = datetime;
			Category = category;
			EventID = event_id;
			Message = message;
			User = user;
			EntryType = entry_type;
		}
	}
}
