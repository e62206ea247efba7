namespace Solrovan.Parser
{
	/// <summary>
	/// Called for each record before it is added to the result list.
	/// </summary>
	public delegate void GettingRecord(RecordData record);
}
