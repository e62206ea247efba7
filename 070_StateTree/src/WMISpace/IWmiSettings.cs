/*
 * WMI settings: dynamic and static root namespaces, static storage time and an active switch.
 */
namespace StateTree.WMISpace
{
	public interface IWmiSettings
	{
		string RootDynamic { get; set; }
		bool UseStaticRoot { get; set; }
		string RootStatic { get; set; }
		int StaticStorageTime { get; set; }
		bool IsActive { get; set; }
	}
}
