/*
 * Selector node data. The chosen selector kind is stored as a data member and mirrored as text in
 * the node's Option, and SetValue copies it along with the base values.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;

using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	[DataContract(Namespace = "solrovan.ru/valueremotesource")]
	public class SelectorPropertyTreeNode : PropertyTreeNode, ISelectorPropertyTreeNode
	{
		[DataMember]		
		SelectorTypeEnum _selectedSelectorType;

		
		/// <summary>
		/// A new selector starts with an empty name and the XPath kind.
		/// </summary>
		public SelectorPropertyTreeNode(PropertyTreeNode parent)
			: this(String.Empty, SelectorTypeEnum.XPath, parent)
		{
		}

		public SelectorPropertyTreeNode(
			String name,
            SelectorTypeEnum selType,
			PropertyTreeNode parent,
            string value = null) : base(name, NodeTypeEnum.Selector, selType.ToString(), value, parent)
		{
            _selectedSelectorType = selType;
		}

        public SelectorTypeEnum SelectedSelectorType
        {
            get { return _selectedSelectorType; }
            set
            {
                if (SetProperty(ref _selectedSelectorType, value, () => SelectedSelectorType))
                {
                    // Option holds the enum name, so RegExp gives "RegExp". It is written only
                    // when the kind actually changes.
                    Option = _selectedSelectorType.ToString();
                }
            }
        }


		public override void SetValue(PropertyTreeNode settedObj)
		{
			// Base values are copied first, then the kind. A source that is not a selector leaves
			// the kind unchanged.
			base.SetValue(settedObj);

			SelectorPropertyTreeNode node = settedObj as SelectorPropertyTreeNode;

            if (node != null)
            {
                SelectedSelectorType = node.SelectedSelectorType;
            }
        }
	}
}
