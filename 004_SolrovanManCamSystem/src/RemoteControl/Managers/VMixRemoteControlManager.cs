/*
 * Endpoint that, besides status handling, sends on/off mode commands to a fixed driver-manager
 * receiver and reports matching command events back through
 * OnUpdateSpecificDriverStateEventHandler. These commands use a fixed receiver name instead of the
 * looked-up module address, so they are sent even when that address is missing.
 */
using System;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.RemoteControl.Managers
{
  public class VMixRemoteControlManager : BaseRemoteControlManager
  {
	/// <summary>
	/// Event type used both for outgoing commands and for incoming state reports; OnEvent compares
	/// it as an exact string.
	/// </summary>
	public const String SPECIFIC_DRIVER_COMMAND = "specific_driver_comamnd";
	
	public const String SET_AUTO_LOWER_MODE  = "set_auto_lower_mode";
	public const String SET_CG_MODE          = "set_cg_mode";
	public const String SET_STREAM_MODE      = "set_stream_mode";
	public const String SET_REC_MODE         = "set_rec_mode";
	public const String SET_EMERGENCY_MODE   = "set_emergency_mode";
	
	public event UpdateSpecificDriverStateEventHandler OnUpdateSpecificDriverStateEventHandler;

	#region Contract

	protected override String EventManagerThreadName
	{
	  get
	  {
		return "VMixRemoteControlManagerThread";
	  }
	}

	public override String EventEndPointName
	{
	  get
	  {
		return "VMixSceneManagerPlugin";
	  }
	}
	
	#endregion
	
	public void SetAutoLowerMode(Boolean state)
	{
	  SendToVMixDriver(SET_AUTO_LOWER_MODE, state);
	}
	public void SetCgMode(Boolean state)
	{
	  SendToVMixDriver(SET_CG_MODE, state);
	}
	public void SetStreamMode(Boolean state)
	{
	  SendToVMixDriver(SET_STREAM_MODE, state);
	}
	public void SetRecMode(Boolean state)
	{
	  SendToVMixDriver(SET_REC_MODE, state);
	}
	public void SetEmergencyMode(Boolean state)
	{
	  SendToVMixDriver(SET_EMERGENCY_MODE, state);
	}
	
	
	/// <summary>
	/// The state is sent as a Boolean, unlike SendActiveCamera, which converts flags to integers.
	/// </summary>
	private void SendToVMixDriver(String command_name, Boolean state)
	{
	  IEvent evt   = EventManager.CreateDigiEvent();
	  evt.Sender   = EventEndPointName;
	  evt.Type     = SPECIFIC_DRIVER_COMMAND;
	  evt.Receiver = "VMixDriverManagerPlugin";
	  evt.SetValue("command_name", command_name);
	  evt.SetValue("state", state);

	  EventManager.FireEvent(evt);
	}
	
	/// <summary>
	/// Applies the same self-sender filter as the base class, then also routes driver command
	/// events.
	/// </summary>
	public override IEvent OnEvent(IEvent evt)
	{
	  if (evt.Sender == EventEndPointName) return null;
	  
	  if (evt.Type == STATUS_EVENT_NAME)
	  {
		UpdateActiveCamera(evt);
	  }
	  
	  if (evt.Type == SPECIFIC_DRIVER_COMMAND)
	  {
		UpdateSpecificDriverState(evt);
	  }
	  
	  return null;
	}

	/// <summary>
	/// Convert.ToString(null) yields an empty string and Convert.ToBoolean(null) yields false, so
	/// missing values reach handlers as "" and false.
	/// </summary>
	private void UpdateSpecificDriverState(IEvent evt)
	{
	  String command_name = Convert.ToString(evt.GetValue("command_name"));
	  Boolean state = Convert.ToBoolean(evt.GetValue("state"));
	  OnUpdateSpecificDriverStateEventHandler?.Invoke(command_name, state);
	}
  }
}
