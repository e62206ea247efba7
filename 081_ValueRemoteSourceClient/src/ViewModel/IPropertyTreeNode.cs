/*
 * Settable name and value with read-only option and type for tree nodes.
 */
namespace ValueRemoteSource.Client.ViewModel
{
	interface IPropertyTreeNode
	{
		string Name { get; set; }
		string Option { get; }
		string Type { get; }
		string Value { get; set; }
	}
}
