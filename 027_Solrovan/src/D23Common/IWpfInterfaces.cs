/*
 * Declares the contracts between a host and the parts it hosts: permission checks, action
 * registration and invocation, key forwarding, full-screen toggling, user changes, and
 * main-station state as described by StationStates.
 */
namespace D23Common
{	
	public enum StationStates
	{
		Undefined = 0,
		Intermediate,
		Main,
		NotMain
	}

	public interface IAdministrable
	{
		void UserChanged(string user);
	}

	public interface IMainStation
	{
		void OnMainStationChanged(StationStates state);
	}

	public interface IWpfHostRemote
	{
		void ToggleFullScreen();

		bool CheckPermission(string action);

		void RegisterAction(string command_id, string menu_str, string long_descr, string group);
		
		void CaptureAction(string action_uid);

		void ProcessKey(uint virtual_key, uint key_mask);

		StationStates GetMainStationStatus();

		void SetMainStationStatus(StationStates state);

	}

	public interface IRemoteAction
	{
		void DoAction(string action_uid);
	}
}
