/*
 * Endpoint for the remote manager that extends status parsing to keep the virtual video devices
 * list, and asks the remote module to play a movie clip by action name. Its status handling
 * repeats the base parsing, then also treats a changed device count as a change. Outgoing events
 * use the same looked-up module address as the base class and are dropped when it is missing.
 */
using System;
using System.Collections.Generic;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.RemoteControl.Managers;

namespace Solrovan.ManCamSystem.RemoteControl.Managers
{
  public class RemoteControlManager :  BaseRemoteControlManager
  {
	private const String PLAY_MOVIE_CLIP_EVENT_NAME  = "remote_play_movie_clip";

	#region Contract

	protected override String EventManagerThreadName 
	{
	  get
	  {
		return "RemoteControlManagerThread";
	  }
	}

	public override String EventEndPointName
	{
	  get
	  {
		return "RemoteManagerPlugin";
	  }
	}
	
	#endregion

	public List<VideoDevice> VirtualDevices = new List<VideoDevice>();


	/// <summary>
	/// Parses presets and devices as the base does, but also stores devices. has_changed is widened
	/// by the device check below.
	/// </summary>
	protected override void UpdateActiveCamera(IEvent evt)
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
	  
	  // With an unchanged scene, the list is replaced when it is empty or the counts differ. For
	  // example, 3 stored and 3 incoming keep the old list; 3 stored and 4 incoming replace it; 0
	  // stored always replaces, even with 0 incoming.
	  if(!has_changed)
		has_changed = VirtualDevices.Count == 0 || VirtualDevices.Count != virtList.Count;

	  if (has_changed)
	  {
		VirtualDevices.Clear();
		VirtualDevices.AddRange(virtList);
	  }
	  
	  if (presetList.Count != PresetItems.Count)
	  {
		PresetItems.Clear();
		PresetItems.AddRange(presetList);
	  }
	  
	  FireOnUpdateUsingCameraEventHandler(_currentCamera, has_changed);
	}
	
	/// <summary>
	/// Built like TryCreateEvent, with the action name added as a value.
	/// </summary>
	public void PlayMovieClip(MovieActionPlay actionPlay)
	{
	  String address = GetModuleAddress();
	  if (String.IsNullOrEmpty(address))  return;
	  
	  IEvent evt   = EventManager.CreateDigiEvent();
	  evt.Sender   = EventEndPointName;
	  evt.Type     = PLAY_MOVIE_CLIP_EVENT_NAME;
	  evt.Receiver = address;
	  evt.SetValue("action_name", actionPlay.TitrationActionName);

	  EventManager.FireEvent(evt);  
	}
  }
}
