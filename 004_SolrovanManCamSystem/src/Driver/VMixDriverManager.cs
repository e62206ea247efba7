/*
 * Bridges the event bus to a vMix instance through its HTTP API. VMixDriverPlugin reads the
 * address, port and module addresses from configuration, loads scene settings and activates a
 * VMixDriverManager. The manager answers the camera control module with a fixed device list and
 * the current camera, cuts vMix to requested inputs and shows lower-third text. It also carries
 * out CG, stream, record and emergency commands from the scene manager and echoes each successful
 * one back. Camera cuts and emergency switching share volatile flags, a lock and an in-flight
 * counter, so no cut lands after the emergency input is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Net;
using Solrovan.Events;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.CameraManager;
using Solrovan.Plugins;
using D3API.Common.Plugin.SpecificPlugins;

namespace Solrovan.ManCamSystem.Driver
{
	[Browsable(false)]
	[DependsFrom(typeof(VmixSynergyBasePlugin))]
	public class VMixDriverPlugin : IBasePlugin, IConfigMember, IConfigPart
	{
		private IPluginSite _environment;
		private readonly VMixDriverManager _driverManager = new VMixDriverManager();

		public void SetSite(IPluginSite environment)
		{
			_environment = environment;
		}

		public void Shutdown()
		{
			_driverManager.Deactivate();
			_environment = null;
		}

		/// <summary>
		/// Takes one key/value pair per call, with keys matched case-insensitively; unknown keys
		/// are ignored. A non-numeric port makes Convert.ToInt32 throw.
		/// </summary>
		public bool ProcessConfig(string[] strings)
		{
			if (strings[0].ToLower() == "ip")
			{
				_driverManager.Address = strings[1];
			}

			if (strings[0].ToLower() == "port")
			{
				_driverManager.Port = Convert.ToInt32(strings[1]);
			}

			if (strings[0].ToLower() == "titrationmoduleaddr")
			{
				_driverManager.TitrationModuleAddr = new EvtAddress(strings[1]);
			}

			if (strings[0].ToLower() == "cameracontrolmoduleaddr")
			{
				_driverManager.CameraControlModuleAddr = new EvtAddress(strings[1]);
			}

			return true;
		}

		/// <summary>
		/// ProcessConfig must already have set the address, port and module addresses. The site
		/// from SetSite must also implement IPluginSitePersist, or the cast throws.
		/// </summary>
		public void ConfigFinished()
		{
			var settings = new SceneManagerSettings();
			settings.SetSitePersist((IPluginSitePersist)_environment);
			settings.Load();
			_driverManager.Activate(settings);
		}
	}


	public class VMixDriverManager : IEventEndPoint
	{
		/// <summary>
		/// One client serves every command. Activate sets its base address, which HttpClient
		/// refuses to change once a request has been sent.
		/// </summary>
		private readonly HttpClient _client = new HttpClient();

		private const string GET_DEVICE_EVENT_NAME = "get_device_list";
		private const string DEVICES_EVENT_NAME = "devices_list";

		private const string STATUS_EVENT_NAME = "status";
		private const string SET_ACTIVE_CAMERA_EVENT_NAME = "set_status";
		private const string GET_ACTIVE_CAMERA_EVENT_NAME = "get_status";

		private const string REMOTE_PLAY_TITRATION = "remote_play_titration";

		/// <summary>
		/// Fixed vMix input names reported to the camera control module. Id and name are the same
		/// string, and the id is passed unchanged as the CutDirect input.
		/// </summary>
		public List<PhysDevice> Devices { get; } = new List<PhysDevice>()
		{
			new PhysDevice("Guest1", "Guest1"),
			new PhysDevice("Guest2", "Guest2"),
			new PhysDevice("Host", "Host"),
			new PhysDevice("Wideshot", "Wideshot"),
		};

		private const string SPECIFIC_DRIVER_COMMAND = "specific_driver_comamnd";
		private const string SET_AUTO_LOWER_MODE = "set_auto_lower_mode";
		private const string SET_CG_MODE = "set_cg_mode";
		private const string SET_STREAM_MODE = "set_stream_mode";
		private const string SET_REC_MODE = "set_rec_mode";
		private const string SET_EMERGENCY_MODE = "set_emergency_mode";

		private SceneManagerSettings _settings;

		private IEventServerConnection _eventSubscription;

		/// <summary>
		/// Holds the last camera vMix accepted, or the one requested during emergency. It stays
		/// null until then, and while it is null no status is sent.
		/// </summary>
		private string _activeDeviceId;

		private const string VMIX_EMERGENCY_INPUT_NAME = "Emergency";
		private volatile bool _emergencyMode;
		private volatile bool _cgMode;
		private volatile bool _cgModeBeforeEmergency;
		/// <summary>
		/// Number of camera cuts in flight; entering emergency waits for it to reach zero.
		/// </summary>
		private volatile int _changeCameraRequestCount;
		private volatile bool _titrationMode;
		/// <summary>
		/// Taken both when setting the emergency flag and when counting a cut, so those two steps
		/// cannot interleave.
		/// </summary>
		private volatile object _emergencyModeLock= new object();


		public VMixDriverManager()
		{
		}

		public string EventEndPointName
		{
			get { return "VMixDriverManagerPlugin"; }
		}

		public string Address { get; set; }
		public int Port { get; set; }

		public EvtAddress CameraControlModuleAddr { get; set;}
		public EvtAddress TitrationModuleAddr { get; set;}

		public IEvent OnEvent(IEvent evt)
		{
			// Drops events this endpoint sent itself.
			if (evt.Sender == EventEndPointName)
				return null;

			if (evt.Sender == CameraControlModuleAddr.Address)
			{
				if (evt.Type == GET_DEVICE_EVENT_NAME)
				{
					SendDevicesListEvent();
				}
				else if (evt.Type == GET_ACTIVE_CAMERA_EVENT_NAME)
				{
					SendActiveDeviceEvent();
				}
				else if (evt.Type == SET_ACTIVE_CAMERA_EVENT_NAME)
				{
					// Task.Run keeps HTTP round trips off the event delivery thread; OnEvent
					// returns null for every event.
					Task.Run(() => SetActiveDevice(evt));
				}
				else if (evt.Type == REMOTE_PLAY_TITRATION)
				{
					Task.Run(() => PlayTitration(evt));
				}
			}


			if (evt.Sender == "VMixSceneManagerPlugin")
			{
				if (evt.Type == SPECIFIC_DRIVER_COMMAND)
				{
					Task.Run(() => SendSpecificCommand(evt));
				}
			}

			return null;
		}

		public bool OnAcceptEvent(IEvent evt)
		{
			return true;
		}

		public void Activate(SceneManagerSettings settings, bool automatic_mode = false)
		{
			_settings = settings;
			_client.BaseAddress = new Uri($"http://{Address}:{Port}");

			_eventSubscription = EventManager.Connect(this, "VMixDriverThread");
			// Only these three types are subscribed, each filtered to the camera control module's
			// module and host.
			_eventSubscription.Subscribe(GET_DEVICE_EVENT_NAME, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
			_eventSubscription.Subscribe(SET_ACTIVE_CAMERA_EVENT_NAME, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);
			_eventSubscription.Subscribe(GET_ACTIVE_CAMERA_EVENT_NAME, null, CameraControlModuleAddr.Module, CameraControlModuleAddr.Host);

			ActivateSwitchLogic(automatic_mode);
		}

		private void ActivateSwitchLogic(bool automatic_mode)
		{
			ISceneItem scene_item = _settings.SceneManager.GetActiveScene();

			// Without an active scene, SwitchLogic keeps its previous value, which is null on the
			// first activation.
			if (scene_item == null)
			{
				return;
			}

			SwitchLogic = new SwitchCameraLogic(scene_item);
		}

		public SwitchCameraLogic SwitchLogic { get; set; }

		public void Deactivate()
		{
			// Must follow Activate, since it uses the subscription created there.
			_eventSubscription.UnSubscribe();
			_eventSubscription.Disconnect();
			_eventSubscription = null;
		}

		private void SendDevicesListEvent()
		{
			var devices = Devices;
			var response = EventManager.CreateDigiEvent();
			response.Sender = EventEndPointName;
			response.Type = DEVICES_EVENT_NAME;
			response.Receiver = CameraControlModuleAddr.Address;

			if (devices != null)
			{
				foreach (var device in devices)
				{
					var value = response.CreateNode("device");
					value.SetValue("id", device.Id);
					value.SetValue("name", device.Name);
				}
			}
			EventManager.FireEvent(response);
		}

		private async void SetActiveDevice(IEvent evt)
		{
			var active_camera_id = Convert.ToString(evt.GetValue("active_camera"));
			// During emergency a request only updates the remembered camera, so leaving emergency
			// cuts to the latest request. vMix is not contacted and no status is sent.
			if (_emergencyMode)
			{
				_activeDeviceId = active_camera_id;
				return;
			}

			// The flag is checked again under the same lock that entering emergency takes. A
			// request is therefore either counted before the flag is set, and so waited for, or
			// sees the flag and stops.
			lock (_emergencyModeLock)
			{
				if (_emergencyMode)
				{
					return;
				}

				Interlocked.Increment(ref _changeCameraRequestCount);
			}

			var result = await SendActiveCamera(active_camera_id);

			// The count drops after the send completes, whatever the result, so the emergency wait
			// can finish.
			Interlocked.Decrement(ref _changeCameraRequestCount);

			// Only a cut that vMix accepts updates the remembered camera and broadcasts it.
			if (!result)
			{
				return;
			}

			_activeDeviceId = active_camera_id;
			SendActiveDeviceEvent();
		}

		private async Task<bool> SendActiveCamera(string active_camera_id)
		{
			var function = "CutDirect";
			// For example, "Host" gives "/api/?function=CutDirect&input=Host".
			var uri = $"/api/?function={function}&input={active_camera_id}";
			return await SendCommandToVmix(uri, function);
		}

		private async void SendSpecificCommand(IEvent evt)
		{
			var command_name = Convert.ToString(evt.GetValue("command_name"));
			var state = Convert.ToBoolean(evt.GetValue("state"));

			// A command name not listed here still reaches the confirmation below. A failed vMix
			// call returns early, so no confirmation is sent.
			switch (command_name)
			{
				case SET_AUTO_LOWER_MODE:
					_titrationMode = state;
					break;

				case SET_CG_MODE:
					if (state)
					{
						if (!(await EnableGraphics()))
						{
							return;
						}
					}
					else
					{
						if (!(await DisableGraphics()))
						{
							return;
						}
					}

					break;

				case SET_STREAM_MODE:
					{
						string function;
						if (state)
						{
							function = "StartStreaming";
						}
						else
						{
							function = "StopStreaming";
						}

						var uri = $"/api/?function={function}";
						if (!await SendCommandToVmix(uri, function))
						{
							return;
						}

						break;
					}

				case SET_REC_MODE:
					{
						string function;
						if (state)
						{
							function = "StartRecording";
						}
						else
						{
							function = "StopRecording";
						}

						var uri = $"/api/?function={function}";
						if (!await SendCommandToVmix(uri, function))
						{
							return;
						}

						break;
					}

				case SET_EMERGENCY_MODE:
					// Only a real transition does any work; repeating the current state returns
					// without a confirmation.
					if (!_emergencyMode && state)
					{
						lock (_emergencyModeLock)
						{
							_emergencyMode = true;
						}

						// Polls every 10 ms until cuts counted before the flag was set have
						// finished, so none of them can replace the emergency input once it is
						// shown.
						while (_changeCameraRequestCount != 0)
						{
							await Task.Delay(10);
						}

						if (!await SendActiveCamera(VMIX_EMERGENCY_INPUT_NAME))
						{
							// If vMix rejects the emergency input, the mode is reverted and no
							// confirmation is sent.
							_emergencyMode = false;
							return;
						}
						// Saved before DisableGraphics clears _cgMode, so graphics can be restored
						// on leaving.
						_cgModeBeforeEmergency = _cgMode;
						await DisableGraphics();
					}
					else if (_emergencyMode && !state)
					{
						// Cuts back to the remembered camera, which includes requests made during
						// emergency. Emergency mode is cleared whatever this cut returns.
						await SendActiveCamera(_activeDeviceId);
						_emergencyMode = false;

						if (_cgModeBeforeEmergency)
						{
							await EnableGraphics();
						}
					}
					else
					{
						return;
					}

					break;
			}

			FireSpecificCommandConfirmation(command_name, state);
		}

		private void FireSpecificCommandConfirmation(string command_name, bool state)
		{
			var response = EventManager.CreateDigiEvent();
			response.Sender = EventEndPointName;
			response.Type = SPECIFIC_DRIVER_COMMAND;
			response.Receiver = "VMixSceneManagerPlugin";
			response.SetValue("command_name", command_name);
			response.SetValue("state", state);

			EventManager.FireEvent(response);
		}

		private void SendActiveDeviceEvent()
		{
			// Reading the field once keeps the null check and the sent value consistent while
			// other tasks write it.
			var active_device_id = _activeDeviceId;
			if (active_device_id == null)
			{
				return;
			}

			var response = EventManager.CreateDigiEvent();
			response.Sender = EventEndPointName;
			response.Type = STATUS_EVENT_NAME;
			response.Receiver = CameraControlModuleAddr.Address;
			response.SetValue("active_camera", active_device_id);
			EventManager.FireEvent(response);
		}

		private async Task<bool> PlayTitration(IEvent evt)
		{
			// Lower thirds run only after SET_AUTO_LOWER_MODE has turned titration mode on.
			if (!_titrationMode)
			{
				return false;
			}

			var device_id = Convert.ToString(evt.GetValue("action_name"));
			// Sponsor and description are separated by ';': "abc;def" gives sponsor "abc" and
			// description "def". Parts after the second are ignored, and fewer than two parts do
			// nothing.
			var array_text = Convert.ToString(evt.GetValue("text")).Split(';');

			if (array_text.Length < 2)
				return false;
			var sponsor = !string.IsNullOrEmpty(array_text[0]) ? array_text[0] : "";
			var description = !string.IsNullOrEmpty(array_text[1]) ? array_text[1] : "";

			// Goes on when at least one part has text; an empty part is still written, which
			// clears that field.
			if (string.IsNullOrEmpty(sponsor) && string.IsNullOrEmpty(description))
				return false;
			var function = "settext";
			// Field 0 gets the sponsor and field 1 the description, both URL-escaped. Any rejected
			// step stops the sequence before the overlay is shown.
			var uri = $"/api/?function={function}&input={device_id}&selectedindex=0&value={Uri.EscapeDataString(sponsor)}";
			if (!await SendCommandToVmix(uri, function))
			{
				return false;
			}
			uri = $"/api/?function={function}&input={device_id}&selectedindex=1&value={Uri.EscapeDataString(description)}";
			if (!await SendCommandToVmix(uri, function))
			{
				return false;
			}

			function = "OverlayInput2";
			uri = $"/api/?function={function}&input={device_id}";
			if (!await SendCommandToVmix(uri, function))
			{
				return false;
			}

			return true;
		}

		private async Task<bool> EnableGraphics()
		{
			string function;
			string uri;

			function = "OverlayInput1";
			// Puts the input named CG on overlay channel 1; _cgMode changes only on success.
			uri = $"/api/?function={function}&input=CG";
			var res = await SendCommandToVmix(uri, function);
			if (res)
			{
				_cgMode = true;
			}

			return res;
		}

		private async Task<bool> DisableGraphics()
		{
			string function;
			string uri;

			function = "OverlayInput1Off";
			uri = $"/api/?function={function}";
			// Both overlays are turned off regardless of the first result. _cgMode clears if
			// either call succeeds, but the return value reflects only the second call.
			if (await SendCommandToVmix(uri, function))
			{
				_cgMode = false;
			}

			function = "OverlayInput2Off";
			uri = $"/api/?function={function}";
			var res = await SendCommandToVmix(uri, function);
			if (res)
			{
				_cgMode = false;
			}

			return res;
		}

		private async Task<bool> SendCommandToVmix(string get_request_uri, string function)
		{
			try
			{
				var response = await _client.GetAsync(get_request_uri);
				// Only HTTP 200 counts as success; any other status is logged together with the
				// response and reported as false.
				if (response.StatusCode == HttpStatusCode.OK)
				{
					return true;
				}

				DebugLog.DoDbgLog("ManCamSystem", "VMixDriverPlugin",
					$"Failed to send command to VMix (function: '{function}', response: '{response}')",
					EVT_LOG_TYPE.fatal_error);

				return false;
			}
			catch (Exception exception)
			{
				// Network errors and timeouts end up here and are logged twice, first briefly and
				// then expanded, so callers get false instead of an exception.
				DebugLog.DoDbgLog("ManCamSystem", "VMixDriverPlugin",
					$"Failed to send command to VMix (Exception: {exception.GetType()}, {exception.Message})",
					EVT_LOG_TYPE.fatal_error);

				DebugLog.DoDbgLog("ManCamSystem", "VMixDriverPlugin",
					$"Failed to send command to VMix (Exception: {CommonUtils.Log.Helpers.ExceptionExpander.Expand(exception)})",
						EVT_LOG_TYPE.exception);

				return false;
			}
		}
	}
}
