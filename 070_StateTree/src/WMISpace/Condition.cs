/*
 * Comparison choices: Less, More or Equal.
 */
namespace StateTree.WMISpace
{
	public enum Condition
	{
		Less = 0,
		More = 1,
		Equal = 2
	}
}
