/*
 * Node kinds: namespace, object, value, matrix and log, plus None.
 */
namespace StateTree.StateTreeSpace
{
	public enum StateTreeNodeType
	{
		None = 0,
		NodeNamespace = 1,
		NodeObject = 2,
		NodeValue = 3,
		NodeMatrix = 4,
		NodeLog = 5
	}
}
