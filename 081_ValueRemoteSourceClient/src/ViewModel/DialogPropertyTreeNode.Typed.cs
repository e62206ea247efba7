/*
 * Keeps a reference typed as T to the same node the base dialog edits, so derived dialogs reach
 * node-specific members without casting.
 */
using Solrovan.Practices.Prism.Extender.View;
using System.ComponentModel.DataAnnotations;

namespace ValueRemoteSource.Client.ViewModel
{
	public abstract class DialogPropertyTreeNode<T> : DialogPropertyTreeNode where T : PropertyTreeNode
	{
		public readonly T TypedTreeNode;

		public DialogPropertyTreeNode(IDialogWindow view, T propTreeNode, Solrovan.IValueContainer rootConfigurationNode)
			: base(view, propTreeNode, rootConfigurationNode)
		{
			TypedTreeNode = propTreeNode;
		}
	}

}
