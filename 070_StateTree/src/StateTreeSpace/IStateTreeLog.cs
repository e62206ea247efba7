namespace StateTree.StateTreeSpace
{
	/// <summary>
	/// Log node: a table whose rows are raised as change events and not kept.
	/// </summary>
	public interface IStateTreeLog : IStateTreeMatrix
	{
	}
}
