namespace Solrovan.Parser
{
	/// <summary>
	/// Fields of a log record that a duration rule tests. Each value is the index of the field's
	/// column in the table LogParser fills (1 source, 2 type, 3 date and time text, 5 group,
	/// 6 thread id, 7 message, 8 thread name); Unknown is no column.
	/// </summary>
	public enum Fields
	{
		Unknown = -1,
		SourceName = 1,
		RecordType = 2,
		DateTime = 3,
		GroupType = 5,
		ThreadID = 6,
		Message = 7,
		ThreadName = 8
	}
}
