/*
 * Base view model for a node property dialog. Name and Value are copied from the node into fields,
 * and each edit is written back to the node when SetPropertyAndValidate returns true. OK stays
 * disabled while validation fails.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;

using Solrovan;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;

using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	public abstract class DialogPropertyTreeNode : DialogValidatableViewModelPosition, IPropertyTreeNode
	{
		#region fields
		public readonly PropertyTreeNode TreeNode;

		protected string _name;
		protected string _value;        			        
		#endregion

		#region ctor
		public DialogPropertyTreeNode(IDialogWindow view, PropertyTreeNode treeNode, Solrovan.IValueContainer rootConfigurationNode)
			: base(view, rootConfigurationNode)
		{
			// A null node throws right away, before any of its fields are read.
			if ((TreeNode = treeNode) == null)
				throw new ArgumentNullException("treeNode can not be a null");

			_name = treeNode.Name;
			_value = treeNode.Value;
		}
		#endregion

		#region props

		public NodeState State
		{
			// Read live from the node, so derived dialogs can tell whether a node is new
			// (Inserted).
			get{ return TreeNode.State;}
		}

        [Required(ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "RequiredField")]
		public virtual string Name
		{
			get { return _name; }
			set {
				if (SetPropertyAndValidate(ref _name, value, () => Name))
					TreeNode.Name = _name;

				// Raised on every set, even if the value is unchanged or invalid, so OK follows
				// the latest validation.
				OkCommand.RaiseCanExecuteChanged();
			}
		}

		public string Option
		{
			get { return TreeNode.Option; }
		}

		public string Type
		{
			get { return TreeNode.Type; }
		}

		public virtual string Value
		{
			get { return _value; }
			set {
				if (SetPropertyAndValidate(ref _value, value, () => Value))
					TreeNode.Value = _value;

				OkCommand.RaiseCanExecuteChanged();
			}
		}

        public override Microsoft.Practices.Prism.Commands.DelegateCommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                    _okCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(() =>
                    {
                        this.CloseWindow(true);
                    },
                    () =>
                    {
                        // Validate() runs on each CanExecute query, so an empty Name, which is
                        // Required, or any other invalid property disables OK.
                        if (HasError || !Validate())
                            return false;

                        return true;
                    });

                return _okCommand;
            }
        }
		#endregion
	}
}
