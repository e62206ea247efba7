using System;

namespace StateTree.WMISpace
{
	/// <summary>
	/// Flags: CreateStaticNodeFailed has its own bit, apart from the other two failures.
	/// </summary>
	[Flags]
	public enum WmiErrorType
	{
		None = 0,
		CreateNodeFailed = 1,
		CreateRootNodeFailed = 1 << 1,
		CreateStaticNodeFailed = 1 << 2
	}
}
