/*
 * An enumerable object node whose typed properties are created and deleted by name.
 */
using System.Collections;

namespace StateTree.StateTreeSpace

{
	public interface IStateTreeObject : IStateTreeNode, IStateTreeChange, IStateTreeParent, IStateTreeFinder, IEnumerable
	{
		IStateTreeValue CreateProperty(string name, StateTreeVariableType variableType);
		void DeleteProperty(string name);
	}
}
