/*
 * View model for the selector dialog. It decides whether the selector kind may be chosen, keeps
 * the documentation and tool links in step with the kind, and checks the selector text by
 * compiling it. The constructor applies its rule only to new selectors. A plain-text source forces
 * RegExp, and so does an XML source whose preceding selector is XPath. Changing
 * SelectedSelectorType writes through to the node and refreshes the links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.ComponentModel.DataAnnotations;

using Solrovan.Helpers;
using Solrovan.Practices.Prism.Extender.View;
using Solrovan.Practices.Prism.Extender.ViewModel;

using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
    public class SelectorPropertyDialog : DialogPropertyTreeNode<SelectorPropertyTreeNode>, ISelectorPropertyTreeNode
    {
		#region fields

        /// <summary>
        /// Static, so it is built once and shared by every dialog; it maps each enum value to its
        /// description.
        /// </summary>
        static Dictionary<SelectorTypeEnum, string> _selectorTypes;

		bool _selectorTypesIsEnabled;
		string _documentation;
		string _onlineTool;


        #endregion

        #region ctor

        public SelectorPropertyDialog(IDialogWindow view, SelectorPropertyTreeNode treeNode, DocumentTypeEnum dataSourceType, SelectorTypeEnum? parentSelectorType, Solrovan.IValueContainer rootConfigurationNode)
            : base(view, treeNode, rootConfigurationNode)
        {
            // The rule applies only to new selectors. When editing, _selectorTypesIsEnabled keeps
            // its default of false, so the kind cannot be changed.
            if (State == NodeState.Inserted)
            {
				_selectorTypesIsEnabled = true;

				// Examples: PlainText forces RegExp with the choice disabled. XML after an XPath
				// selector does the same. XML otherwise leaves the choice enabled and the kind as
				// it is, which is XPath for a new node.
				switch(dataSourceType)
				{	
					case DocumentTypeEnum.PlainText:
						_selectorTypesIsEnabled = false;

						TypedTreeNode.SelectedSelectorType = SelectorTypeEnum.RegExp;

						break;
					case DocumentTypeEnum.XML:						
						if (parentSelectorType == SelectorTypeEnum.XPath)
						{
							_selectorTypesIsEnabled = false;

							// Reuses the PlainText branch to force RegExp.
							goto case DocumentTypeEnum.PlainText;
						}

						break;
				}
            }

			// Runs for new and edited nodes alike, so the links match the kind from the start.
			SelectorTypeSwitcher();
        }
        #endregion

        #region props

        public SelectorTypeEnum SelectedSelectorType
        {
            get { return TypedTreeNode.SelectedSelectorType; }
            set
            {
                // The switcher is skipped when the kind is unchanged.
                if (TypedTreeNode.SelectedSelectorType != value)
                {
                    TypedTreeNode.SelectedSelectorType = value;
					SelectorTypeSwitcher();
                }
            }
        }

        public Dictionary<SelectorTypeEnum, string> SelectorTypes
        {
            get
            {
                if (_selectorTypes == null)
                    _selectorTypes = Enum.GetValues(typeof(SelectorTypeEnum)).Cast<SelectorTypeEnum>().ToDictionary((o) => o, (o) => o.GetDescription());

                return _selectorTypes;
            }
        }

		/// <summary>
		/// Any kind not listed leaves the previous links in place.
		/// </summary>
		void SelectorTypeSwitcher()
		{
			switch (TypedTreeNode.SelectedSelectorType)
			{
				case SelectorTypeEnum.XPath:
					Documentation = "http://msdn.microsoft.com/ru-ru/library/ms256122(v=vs.100).aspx";
					OnlineTool = "http://www.freeformatter.com/xpath-tester.html";
					break;
				case SelectorTypeEnum.RegExp:
					Documentation = "http://msdn.microsoft.com/en-us/library/ae5bf541(v=vs.100).aspx";
					OnlineTool = "http://www.regexr.com/";
					break;
			}		
		}

		public bool SelectorTypesIsEnabled
		{
			get { return _selectorTypesIsEnabled; }
		}

        [Required(ErrorMessageResourceType = typeof(Properties.Resources), ErrorMessageResourceName = "RequiredField")]
        [CustomValidation(typeof(SelectorPropertyDialog), "CheckValue")]
        public override string Value {
            get { return base.Value; }
            set { base.Value = value; } 
            
        }

        public string Documentation
        {
            get { return _documentation; }
            set { SetProperty(ref _documentation, value, () => Documentation); }
        }

        public string OnlineTool
        {
            get { return _onlineTool; }
            set { SetProperty(ref _onlineTool, value, () => OnlineTool); }
        }

		/// <summary>
		/// Called through CustomValidation on Value. It reads the kind from the dialog instance, so
		/// the same text can be valid for RegExp and invalid for XPath. The message of a compile
		/// exception becomes the error for the validated member.
		/// </summary>
		public static ValidationResult CheckValue(String value, ValidationContext context)
		{
            ISelectorPropertyTreeNode trNode = (ISelectorPropertyTreeNode)context.ObjectInstance;

            try
            {
                switch (trNode.SelectedSelectorType)
                {
                    case SelectorTypeEnum.XPath:
                        XPathExpression.Compile(value);
                        break;
                    case SelectorTypeEnum.RegExp:
                        // The Regex is built only to see whether the pattern parses; for example,
                        // "a(b" throws and yields an error.
                        Regex check = new Regex(value);
                        break;
                }
            }
            catch (Exception ex)
            {
                return new ValidationResult(ex.Message, new string[] { context.MemberName });
            }

            return ValidationResult.Success;
		}

		#endregion
	}
}
