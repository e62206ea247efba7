/*
 * Variable node built with a data source node as parent. Its displayed Value is a one-line preview
 * derived from PreviousValue.
 */
using System;
using ValueRemoteSource.Client.Model;
using System.Runtime.Serialization;

namespace ValueRemoteSource.Client.ViewModel
{
	[DataContract(Namespace = "solrovan.ru/valueremotesource")]
	public class VariablePropertyTreeNode : PropertyTreeNode, IVariablePropertyTreeNode
	{
		#region Members

		[DataMember]
		private string _previousValue;

		#endregion

		#region Constructors

		public VariablePropertyTreeNode(DataSourcePropertyTreeNode parent)
			:this("Variable", parent)
		{
		}

		public VariablePropertyTreeNode(string name, DataSourcePropertyTreeNode parent, string value = null)
			: base(name, NodeTypeEnum.Variable, null, value, parent)
		{
		}
		
		#endregion

		#region Properties
		
		public string PreviousValue
		{
			get { return _previousValue; }
			set
			{
				if (_previousValue != value)
				{
					_previousValue = value;
					// Looks for Environment.NewLine to cut the text at its first line.
					var newLineIndex = string.IsNullOrEmpty(_previousValue) ? -1 : _previousValue.IndexOf(Environment.NewLine);
					// This writes _value directly, so there is no property change and no Updated
					// marking. With a "\r\n" line break, "12\r\n34" gives "12 ...", "5" gives "5
					// ...", and null or empty gives an empty string.
					_value = string.IsNullOrEmpty(_previousValue) ? string.Empty : string.Format("{0} ...", newLineIndex < 0 ? _previousValue : _previousValue.Substring(0, newLineIndex));
				}
			}
		}

		#endregion

		#region PropertyTreeNode

		public override void SetValue(PropertyTreeNode settedObj)
		{
			// The base copies name, option and value first. A differing PreviousValue then
			// replaces that Value with its preview, while an equal one leaves the copied Value as
			// it is.
			base.SetValue(settedObj);
			var changedChildren = settedObj as VariablePropertyTreeNode;
			if (changedChildren != null)
			{
				PreviousValue = changedChildren.PreviousValue;
			}
		}

		#endregion
	}
}
