using System;

namespace StateTree.WMISpace
{
	/// <summary>
	/// Flags: CreateStaticNodeFailed equals 3, the same bits as the other two failures together.
	/// </summary>
	[Flags]
	public enum WmiErrorType
	{
		None = 0,
		CreateNodeFailed = 1,
		CreateRootNodeFailed = 1 << 1,
		CreateStaticNodeFailed = 3
	}
}
