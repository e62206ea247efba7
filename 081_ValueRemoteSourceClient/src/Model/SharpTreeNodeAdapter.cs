/*
 * Wraps a PropertyTreeNode as an expanded tree view node. The contract constructor rebuilds a
 * received snapshot into a full adapter tree.
 */
using System;
using ICSharpCode.TreeView;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Client.Model
{
	public class SharpTreeNodeAdapter : SharpTreeNode
	{
		public SharpTreeNodeAdapter(PropertyTreeNode node)
		{
			if ((Node = node) == null)
			{
				throw new ArgumentNullException();
			}
			IsExpanded = true;
		}

		public SharpTreeNodeAdapter(PropertyTreeNodeContract nodeContract)
			: this(nodeContract.Current)
		{
			foreach (var child in nodeContract.Childrens)
			{
				// Parent links are not serialized, and Clone clears them, so each child's link is
				// restored before its own subtree is built.
				child.Current.Parent = nodeContract.Current;
				var treeViewItemContainer = new SharpTreeNodeAdapter(child);
				Children.Add(treeViewItemContainer);
			}
		}

		public PropertyTreeNode Node { get; private set; }
	}
}
