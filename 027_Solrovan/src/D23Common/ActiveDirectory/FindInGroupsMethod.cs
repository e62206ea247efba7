/*
 * Chooses whether member searches return direct members only or nested members too.
 */
namespace D23Common.ActiveDirectory
{
	public enum FindInGroupsMethod
	{
		Direct = 0,
		Recoursive = 1
	}
}
