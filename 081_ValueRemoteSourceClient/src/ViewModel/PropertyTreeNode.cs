/*
 * Abstract base of the serializable property tree. Each node has a fixed ID and node type, plus a
 * name, option, value, parent link and change state. A property change raised through
 * RaisePropertyChanged first marks the node and its unchanged ancestors Updated, which is what
 * PropertyTreeNodeContract later collects. Clone gives a parentless shallow copy for snapshots.
 */
using System;
using Solrovan.Practices.Prism.Extender;
using System.Runtime.Serialization;
using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	[DataContract(Namespace = "solrovan.ru/valueremotesource")]
	[KnownType(typeof(DataSourcePropertyTreeNode))]
	[KnownType(typeof(VariablePropertyTreeNode))]
	[KnownType(typeof(SelectorPropertyTreeNode))]
	public abstract class PropertyTreeNode : ObservableObject, IPropertyTreeNode, ICloneable
	{
		#region Members

		/// <summary>
		/// A new Guid per constructed node; clones keep it, so a snapshot and its source share one
		/// ID.
		/// </summary>
		[DataMember]
		public readonly Guid ID;
		[DataMember]
		public readonly NodeTypeEnum NodeType;

		[DataMember]
		private string _name;
		[DataMember]
		private string _option;
		[DataMember]
		protected string _value;
		[DataMember]
		private NodeState _state = NodeState.NotChanged;

		/// <summary>
		/// Cached ToString text; it is not serialized and only the State setter clears it.
		/// </summary>
		private string _toString;

		public event Action StateChanged;

		#endregion

		#region Constructors

		public PropertyTreeNode(string name, NodeTypeEnum nodeType, string option, string value = null, PropertyTreeNode parent = null)
		{
			ID = Guid.NewGuid();
			NodeType = nodeType;
			// Only a parentless node starts as Inserted; one built with a parent stays NotChanged.
			if ((Parent = parent) == null)
			{
				State = NodeState.Inserted;
			}
			// These fields are set directly, bypassing the setters, so construction raises no
			// property change and marks no ancestor.
			_name = name;
			_option = option;
			_value = value;
		}

		#endregion

		#region Methods

		protected void OnStateChanged()
		{
			if (StateChanged != null)
			{
				StateChanged();
			}
		}

		/// <summary>
		/// The walk starts at the parent, not this node, and returns the nearest ancestor of type
		/// T, or null if there is none.
		/// </summary>
		public T GetParentNodeWithType<T>() where T : PropertyTreeNode
		{
			var result = default(T);
			PropertyTreeNode parent = this;
			while ((parent = parent.Parent) != null)
			{
				if ((result = parent as T) != null)
				{
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// This marks nodes Updated upward and stops at the first one in any other state. For
		/// example, editing a variable under an unchanged data source under an Inserted root marks
		/// the variable and the data source, and leaves the root Inserted.
		/// </summary>
		public void UpdateParentState()
		{
			PropertyTreeNode node = this;
			do
			{
				if(node.State != NodeState.NotChanged)
					break;
				node.State = NodeState.Updated;
				node = node.Parent;
			} while (node != null);
		}

		public virtual void SetValue(PropertyTreeNode settedObj)
		{
			// The same instance returns before the null and type checks.
			if (ReferenceEquals(this, settedObj))
			{
				return;
			}
			if (settedObj == null)
			{
				throw new ArgumentNullException();
			}
			if (NodeType != settedObj.NodeType)
			{
				throw new ArgumentException("Node Type must be equal");
			}
			// These copies go through the property setters, not the fields.
			Name = settedObj.Name;
			Option = settedObj.Option;
			Value = settedObj.Value;
		}

		public object Clone()
		{
			// MemberwiseClone keeps the ID, state and field values; Parent is cleared so the copy
			// stands alone.
			var result = (PropertyTreeNode)MemberwiseClone();
			result.Parent = null;
			return result;
		}
		
		#endregion

		#region Parents

		/// <summary>
		/// Not a data member, so it is null after deserialization until SharpTreeNodeAdapter sets
		/// it.
		/// </summary>
		public PropertyTreeNode Parent { get; set; }

		#endregion

		#region Properties

		public NodeState State
		{
			get { return _state; }
			// An equal value does nothing. The setter skips RaisePropertyChanged, so a state
			// change never marks ancestors.
			set
			{
				if (_state != value)
				{
					_state = value;
					_toString = null;
					OnStateChanged();
				}
			}
		}

		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, () => Name); }
		}

		public string Type
		{
			// The enum member name, such as "Variable".
			get { return NodeType.ToString(); }
		}

		public string Option
		{
			get { return _option; }
			protected set { SetProperty(ref _option, value, () => Option); }
		}

		public virtual string Value
		{
			get { return _value; }
			set { SetProperty(ref _value, value, () => Value); }
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Ancestors are marked before listeners hear of the change, so PropertyChanged handlers
		/// already see the updated state.
		/// </summary>
		protected override void RaisePropertyChanged(string propertyName)
		{
			UpdateParentState();
			base.RaisePropertyChanged(propertyName);
		}

		#endregion

		#region System.Object

		/// <summary>
		/// Built on the first call and reused until a State change clears the cache.
		/// </summary>
		public override string ToString()
		{
			if(!string.IsNullOrEmpty(_toString))
				return _toString;
			_toString = string.Format("Type: {0}, State: {1}, Name: {2}, Option: {3}, Value: {4}", 
				NodeType, State, Name, Option, Value);
			return _toString;
		}

		#endregion
	}
}
