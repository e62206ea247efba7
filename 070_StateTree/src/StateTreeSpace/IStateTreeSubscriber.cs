/*
 * Callbacks for node creation, renaming, deletion, value changes and object changes, plus Close.
 */
namespace StateTree.StateTreeSpace
{
	public interface IStateTreeSubscriber
	{
		void OnCreate(IStateTreeNode treeNode);
		void OnRename(string oldName, IStateTreeNode treeNode);
		void OnDelete(IStateTreeNode treeNode);
		void OnValueChanged(object oldValue, IStateTreeNode treeNode);
		void OnObjectChanged(IStateTreeNode treeNode);
		void Close();
	}
}
