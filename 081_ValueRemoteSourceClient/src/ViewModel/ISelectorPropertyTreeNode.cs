/*
 * Setting that picks a selector node's kind, XPath or RegExp.
 */
using ValueRemoteSource.Client.Model;

namespace ValueRemoteSource.Client.ViewModel
{
	interface ISelectorPropertyTreeNode
	{
		/// <summary>
		/// Тип селектара
		/// </summary>
		SelectorTypeEnum SelectedSelectorType { get; set; }
	}
}
