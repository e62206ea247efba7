namespace Solrovan.Parser
{
	/// <summary>
	/// Outcome of testing a record against a condition; Error stands for a condition that could not
	/// be evaluated.
	/// </summary>
	public enum StringFilterResult
	{
		No,
		Yes,
		Error
	}
}
