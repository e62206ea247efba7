/*
 * A namespace node that creates and deletes child spaces, objects, matrices and logs by name, and
 * chooses which node type its enumeration yields.
 */
using System.Collections;

namespace StateTree.StateTreeSpace
{
	public interface IStateTreeSpace : IStateTreeNode, IStateTreeChange, IStateTreeParent, IStateTreeFinder, IEnumerable
	{
		IStateTreeSpace CreateSpace(string name);
		IStateTreeObject CreateObject(string name);
		IStateTreeMatrix CreateMatrix(string name);
		IStateTreeLog CreateLog(string name);
		void SetEnumeratorType(StateTreeNodeType nodeType);
		void DeleteNode(string name);
		void DeleteObject(string name);
		void DeleteMatrix(string name);
		void DeleteLog(string name);
	}
}
