/*
 * How UpdateData routes an incoming array; Skip discards it.
 */
namespace StateTree.SaymonSpace.BL.Configs
{
	public enum SaymonObjectMapType
	{
		Normal = 0,
		MapToProps = 1,
		MapToItems = 2,
		Skip = 3
	}
}
