/*
 * Dialog view model for a variable node. It exposes the name and PreviousValue of the node and
 * rejects a name equal to any registered name, ignoring case under the current culture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Solrovan.Practices.Prism.Extender.View;
using D3API.Common.ValueContainer;
using Solrovan;

namespace ValueRemoteSource.Client.ViewModel
{
	public class VariablePropertyDialog : DialogPropertyTreeNode<VariablePropertyTreeNode>, IVariablePropertyTreeNode
	{
		#region Constructors

		public VariablePropertyDialog(IDialogWindow view, VariablePropertyTreeNode treeNode, string[] registeredName, IValueContainer rootConfigurationNode)
			: base(view, treeNode, rootConfigurationNode)
		{
			// A null list is logged rather than thrown.
			if ((_registeredName = registeredName) == null)
			{
				DigiException.AssertAndLog("List of registered name can not be a null");
				return;
			}
		}
		
		#endregion

		#region Methods

		/// <summary>
		/// Run by DataAnnotations through the CustomValidation attribute on Name, with the dialog
		/// taken from the validation context. For example, with "Temp" registered, "temp" fails.
		/// </summary>
		public static ValidationResult CheckNameByUnique(string value, ValidationContext context)
		{
			if (((VariablePropertyDialog)context.ObjectInstance)._registeredName.Any(o => o.Equals(value, StringComparison.CurrentCultureIgnoreCase)))
			{
				return new ValidationResult("Variable with current name is allready register");
			}
			return ValidationResult.Success;
		}

		#endregion

		#region Members

		private string[] _registeredName;

		#endregion

		#region Properties

		/// <summary>
		/// Overridden only to carry this attribute; both accessors go straight to the base.
		/// </summary>
		[CustomValidation(typeof(VariablePropertyDialog), "CheckNameByUnique")]
		public override string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		public string PreviousValue
		{
			get { return TypedTreeNode.PreviousValue; }
			// Writes through to the wrapped node, whose setter recomputes its displayed Value.
			set { TypedTreeNode.PreviousValue = value; }
		}

		#endregion
	}
}
