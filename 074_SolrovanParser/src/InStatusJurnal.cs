namespace Solrovan.Parser
{
	/// <summary>
	/// Status journal callback: receives the parser's and filters' own messages.
	/// </summary>
	public delegate void InStatusJurnal(JurnalMessage message);
}
