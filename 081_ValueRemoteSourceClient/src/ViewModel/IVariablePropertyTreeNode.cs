/*
 * Previous value of a variable node, which also drives its displayed Value.
 */
namespace ValueRemoteSource.Client.ViewModel
{
	interface IVariablePropertyTreeNode
	{
		string PreviousValue { get; set; }
	}
}
