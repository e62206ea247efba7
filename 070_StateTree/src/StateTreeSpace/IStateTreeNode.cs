/*
 * Base tree node: identifier, path and node kind, plus notification and parent contracts.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeNode : IStateTreeChange, IStateTreeParent
	{
		string ID { get; set; }
		string Path { get; }
		StateTreeNodeType NodeType { get; }
	}
}
