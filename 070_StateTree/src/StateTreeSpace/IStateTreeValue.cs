/*
 * A typed leaf value node with a key, a settable value and a free tag.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeValue : IStateTreeNode, IStateTreeChange, IStateTreeParent
	{
		string Key { get; }
		object Value { get; set; }
		object Tag { get; set; }

		StateTreeVariableType ValueType { get; set; }
	}
}
