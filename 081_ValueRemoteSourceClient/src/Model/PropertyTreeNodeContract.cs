/*
 * Packs changed parts of a property tree into serializable snapshots for the WCF contract.
 * GetChangedItems starts at a root adapter and hands each child to GetItem, which clones a changed
 * node and recurses into its changed children. Every node taken has its live state reset to
 * NotChanged, so a repeated call only picks up changes made since.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ICSharpCode.TreeView;
using ValueRemoteSource.Client.ViewModel;

namespace ValueRemoteSource.Client.Model
{
	[DataContract(Namespace = "solrovan.ru/valueremotesource")]
	public class PropertyTreeNodeContract
	{
		#region Members

		[DataMember]
		private List<PropertyTreeNodeContract> _childrens;

		#endregion

		#region Constructor

		public PropertyTreeNodeContract()
		{
		}

		public PropertyTreeNodeContract(PropertyTreeNode current)
		{
			Current = current;
		}

		#endregion
		
		#region Properties

		[DataMember]
		public PropertyTreeNode Current { get; private set; }

		/// <summary>
		/// Created on first access, because deserialization runs no constructor and leaves the
		/// field null when no children were sent.
		/// </summary>
		public List<PropertyTreeNodeContract> Childrens { get { return _childrens ?? (_childrens = new List<PropertyTreeNodeContract>()); } }
		
		#endregion

		#region Statics
		
		public static List<PropertyTreeNodeContract> GetChangedItems(SharpTreeNodeAdapter rootNode)
		{
			// An unchanged root returns null rather than an empty list. The root itself is never
			// included, only its changed children.
			if (rootNode.Node.State == NodeState.NotChanged)
			{
				return null;
			}
			rootNode.Node.State = NodeState.NotChanged;

			var result = new List<PropertyTreeNodeContract>();
			foreach (SharpTreeNodeAdapter child in rootNode.Children)
			{
				var item = GetItem(child);
				if (item != null)
				{
					result.Add(item);
				}
			}
			return result;
		}

		public static PropertyTreeNodeContract GetItem(SharpTreeNodeAdapter currentNode)
		{
			if (currentNode.Node.State == NodeState.NotChanged)
			{
				return null;
			}
			// The clone is taken before the reset, so the snapshot keeps the Inserted or Updated
			// state while the live node returns to NotChanged.
			var current = (PropertyTreeNode)currentNode.Node.Clone();
			currentNode.Node.State = NodeState.NotChanged;

			var variable = current as VariablePropertyTreeNode;
			if (variable != null)
			{
				// This clears the previous value on the copy only. When one was set, the setter
				// also turns the copy's Value into an empty string.
				variable.PreviousValue = null;
			}

			var result = new PropertyTreeNodeContract(current);
			foreach (SharpTreeNodeAdapter child in currentNode.Children)
			{
				// The state is checked before recursing, so GetItem never adds null here, and an
				// unchanged child's whole subtree is skipped.
				if (child.Node.State != NodeState.NotChanged)
				{
					var item = GetItem(child);
					result.Childrens.Add(item);
				}
			}
			return result;
		} 
		
		#endregion
	}
}
