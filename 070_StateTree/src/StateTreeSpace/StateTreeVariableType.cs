/*
 * Value types a tree variable or matrix column can hold, plus None.
 */
namespace StateTree.StateTreeSpace
{
	public enum StateTreeVariableType
	{
		None = 0,
		String = 1,
		Int = 2,
		Long = 3,
		Double = 4,
		Bool = 5,
		DateTime = 6
	}
}
