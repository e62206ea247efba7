/*
 * Gives a node a settable link to its parent node.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeParent
	{
		IStateTreeNode ParentNode { get; set; }
	}
}
