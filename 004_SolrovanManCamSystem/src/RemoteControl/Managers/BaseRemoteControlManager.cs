/*
 * Connects a named endpoint to the event system, listens for "status" events from each module
 * address of the event address type, and keeps a UsingCamera and a list of preset items updated
 * from them. Activate must run first: it stores the settings and event connection that the other
 * members rely on, subscribes, then requests the current state with a get_status event. Outgoing
 * events are addressed to one module address looked up by name, and are dropped when that address
 * is missing or empty. Subclasses supply the thread and endpoint names and may override how status
 * events are parsed.
 */
using System;
using System.Collections.Generic;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.RemoteControl.Managers
{
  public abstract class BaseRemoteControlManager : IEventEndPoint
  {
	protected const String STATUS_EVENT_NAME = "status";
	
	private const String SET_CAMERA_EVENT_NAME = "set_status";
	private const String GET_CAMERA_EVENT_NAME = "get_status";
	private const String PLAY_TITRATION_EVENT_NAME = "remote_play_titration";
	  
	protected RemoteControlManagerSettings _settings;

	protected IEventServerConnection _eventSubscription;
	
	protected UsingCamera _currentCamera;
	/// <summary>
	/// Setting the property immediately sends the whole camera state as a set_status event. Writes
	/// to _currentCamera made directly, as UpdateActiveCamera does, send nothing.
	/// </summary>
	public UsingCamera UsingCamera
	{
	  get { return _currentCamera; }
	  set
	  {
		_currentCamera = value;
		SendActiveCamera();
	  }
	}

	public event UpdateUsingCameraEventHandler OnUpdateUsingCameraEventHandler;

	/// <summary>
	/// Null-conditional, so raising the event with no subscribers does nothing.
	/// </summary>
	protected void FireOnUpdateUsingCameraEventHandler(UsingCamera camera, Boolean has_changed)
	{
	  OnUpdateUsingCameraEventHandler?.Invoke(camera, has_changed);
	}
	
	public List<ICustomItem> PresetItems = new List<ICustomItem>();

	protected abstract String EventManagerThreadName { get; }
	public abstract String EventEndPointName { get; }

	/// <summary>
	/// Order matters: ReSubscribeEvents needs both _settings and _eventSubscription, and
	/// GetActiveCamera needs _settings to find the target address.
	/// </summary>
	public void Activate(RemoteControlManagerSettings settings)
	{
	  _settings = settings;
	  _eventSubscription = EventManager.Connect(this, EventManagerThreadName);
	  
	  ReSubscribeEvents();
	  GetActiveCamera();
	}

	/// <summary>
	/// Unsubscribes everything first so repeated calls do not stack subscriptions. Then adds one
	/// "status" subscription per matching address.
	/// </summary>
	public void ReSubscribeEvents()
	{
	  _eventSubscription.UnSubscribe();

	  List<IModuleAddress> list =
		_settings.ModuleAddressManager.ModuleList.FindAll(
		  x => x.AddressType == ModuleAddressType.SolrovanEvt);
	  
	  
	  foreach (IModuleAddress address in list)
	  {
		EvtAddress evtAddress = new EvtAddress(address.Address);
		_eventSubscription.Subscribe(STATUS_EVENT_NAME, null, evtAddress.Module, evtAddress.Host);
	  }
	}

	/// <summary>
	/// Returns without action when Activate has never run.
	/// </summary>
	public void Deactivate()
	{
	  if (_eventSubscription == null) return;
	  
	  _eventSubscription.UnSubscribe();
	  _eventSubscription.Disconnect();
	}

	public void PlayActiveCameraTitration()
	{
	  IEvent evt = TryCreateEvent(PLAY_TITRATION_EVENT_NAME);
	  if (evt == null) return;
	  
	  EventManager.FireEvent(evt);
	}
	
	#region IEventEndPoint impl.
	/// <summary>
	/// Accepts every event; filtering happens in OnEvent.
	/// </summary>
	public bool OnAcceptEvent(IEvent evt)
	{
	  return true;
	}

	/// <summary>
	/// Skips events whose Sender is this endpoint's own name. Returning null sends no reply.
	/// </summary>
	public virtual IEvent OnEvent(IEvent evt)
	{
	  if (evt.Sender == EventEndPointName) return null;
	  
	  if (evt.Type == STATUS_EVENT_NAME)
	  {
		UpdateActiveCamera(evt);
	  }
	  
	  return null;
	}
	
	/// <summary>
	/// Creates the camera on first use. has_changed is true only when the scene id differs: stored
	/// "3" and incoming "3" give false, incoming "4" gives true. Missing values convert to false or
	/// an empty string.
	/// </summary>
	protected virtual void UpdateActiveCamera(IEvent evt)
	{
	  if (_currentCamera == null)
	  {
		_currentCamera = new UsingCamera();
	  }

	  _currentCamera.AutomaticMode = Convert.ToBoolean(evt.GetValue("mode"));
	  _currentCamera.ActiveCameraId = Convert.ToString(evt.GetValue("active_camera"));
	  _currentCamera.AutoCameraId = Convert.ToString(evt.GetValue("auto_camera"));
	  _currentCamera.RealCameraId = Convert.ToString(evt.GetValue("real_camera"));
	  
	  String scene_id = Convert.ToString(evt.GetValue("active_scene_id"));
	  Boolean has_changed = scene_id != _currentCamera.ActiveSceneId;
	  _currentCamera.ActiveSceneId = scene_id;
	  
	  List<ICustomItem> presetList = new List<ICustomItem>();
	  List<VideoDevice> virtList = new List<VideoDevice>();
	  
	  // Each "presets" container becomes a SceneItem filled from its "id" and "name" values;
	  // containers with other names add nothing to the preset list.
	  foreach (IValueContainer container in evt)
	  {
		if (container.ContainerName == "presets")
		{
		  ICustomItem preset = new SceneItem();
		  foreach (IValue value in container.Values)
		  {
			if (value.Name == "id")    preset.Id = value.Value.ToString();
			if (value.Name == "name")  preset.Name = value.Value.ToString();
		  }
		  presetList.Add(preset);
		}
		
		if (container.ContainerName == "devices")
		{
		  VideoDevice device = new VideoDevice();
		  foreach (IValue value in container.Values)
		  {
			if (value.Name == "id")    device.Id = value.Value.ToString();
			if (value.Name == "name")  device.Name = value.Value.ToString();
			if (value.Name == "type")  device.DeviceType = 
										 (VideoDeviceType)Convert.ToInt32(value.Value);
		  }
		  virtList.Add(device);
		}
	  }
	  
	  // The stored list is replaced only when the count differs, so presets with the same count
	  // but different names keep the old items.
	  if (presetList.Count != PresetItems.Count)
	  {
		PresetItems.Clear();
		PresetItems.AddRange(presetList);
	  }
	  
	  FireOnUpdateUsingCameraEventHandler(_currentCamera, has_changed); 
	}

	/// <summary>
	/// Both failure cases are logged and return an empty string, which callers treat as "do not
	/// send".
	/// </summary>
	protected String GetModuleAddress()
	{
	  IModuleAddress address = _settings.ModuleAddressManager.GetModuleByName("VisualRadioPlugin");
	  if (address == null)
	  {
		DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "Can`t find ModuleAddress");
		return String.Empty;
	  }
      
	  if (String.IsNullOrEmpty(address.Address))
	  {
		DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "ModuleAddress is NULL");
		return String.Empty;
	  }
	  
	  return address.Address;
	}
	
	/// <summary>
	/// Boolean flags are sent as 0 or 1 integers. _currentCamera must already be set.
	/// </summary>
	protected void SendActiveCamera()
	{
	  IEvent evt = TryCreateEvent(SET_CAMERA_EVENT_NAME);
	  if (evt == null)
		return;
	  
	  evt.SetValue("mode", Convert.ToInt32(_currentCamera.AutomaticMode));
	  evt.SetValue("remote_mode", Convert.ToInt32(_currentCamera.RemoteMode));
	  evt.SetValue("active_camera", _currentCamera.ActiveCameraId);
	  evt.SetValue("auto_camera", _currentCamera.AutoCameraId);
	  evt.SetValue("real_camera", _currentCamera.RealCameraId);
	  evt.SetValue("active_scene_id", _currentCamera.ActiveSceneId);
	  evt.SetValue("auto_camera_preset_ctrl", _currentCamera.AutoCameraCtrl);

	  EventManager.FireEvent(evt);
	}

	protected virtual void GetActiveCamera()
	{
	  IEvent evt = TryCreateEvent(GET_CAMERA_EVENT_NAME);
	  if (evt == null) return;
	  
	  EventManager.FireEvent(evt);
	}
	
	/// <summary>
	/// Returns null when no target address is configured; every caller then skips firing.
	/// </summary>
	protected IEvent TryCreateEvent(String type)
	{
	  String address = GetModuleAddress();
	  if (String.IsNullOrEmpty(address))  return null;
	
	  IEvent evt  = EventManager.CreateDigiEvent();
	  evt.Sender  = EventEndPointName;
	  evt.Type    = type;
	  evt.Receiver = address;
	  
	  return evt;
	}
	
	#endregion
  } 

}
