/*
 * Error flag paired with WmiErrorType flags naming which creation failed.
 */
namespace StateTree.WMISpace
{
	public interface IWmiError
	{
		bool Error { get; set; }
		WmiErrorType WmiErrorType { get; set; }
	}
}
