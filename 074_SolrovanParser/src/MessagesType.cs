namespace Solrovan.Parser
{
	/// <summary>
	/// Class of a log record as the filter group gives it; Unknown is a record no condition took.
	/// </summary>
	public enum MessagesType
	{
		Unknown,
		Exclude,
		Error,
		Warning,
		Information
	}
}
