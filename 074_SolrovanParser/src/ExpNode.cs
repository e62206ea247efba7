using System;

namespace Solrovan.Parser
{
	/// <summary>
	/// One node of the operator stack that PolishNotationCondition keeps while it parses.
	/// </summary>
	[Serializable]
	public class ExpNode
	{
		public char Value;
		public ExpNode Next;
	}
}
