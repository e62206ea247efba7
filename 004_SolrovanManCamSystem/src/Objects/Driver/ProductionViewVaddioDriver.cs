/*
 * Drives a camera controller over a serial line by sending short ASCII text commands and parsing
 * the text it echoes back. Public interface methods never touch the port: they format a command
 * with ProductionViewCmd and push it onto eventManager. The background thread started in the
 * constructor pops commands in order and hands each one to ProductionViewSerialPortExplorer, which
 * writes it and collects the reply. The reply returns through the OnDataPrepared event and is
 * parsed by CheckSerialPortDataReceived, which updates the cached camera list, active camera,
 * power, focus and iris state; the result then goes to the callback on a pool task. Presets are
 * kept locally in a PCCPresetManager that is loaded on construction and saved on Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Threading;
using D3API.Common.Generic;
using Solrovan.Plugins;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects.Driver
{
	public class ProductionViewVaddioDriver : IDeviceDriver, IDeviceDriverPreset, IDisposable
	{
		/// <summary>
		/// Signature of the event through which the port reader hands over one complete reply as
		/// ASCII text.
		/// </summary>
		private delegate void DataPrepared(string data);
		
		/// <summary>
		/// Markers searched for in reply text. CmdComplete1 is a prefix of CmdComplete2, so a
		/// Contains test on it matches both spellings.
		/// </summary>
		private class ProductionViewReceivedResult
		{
			public const string PowerOffState		= "Power=Off";
			public const string CmdComplete1 		= "Command Complet";
			public const string CmdComplete2 		= "Command Complete";
			public const string NotFound			= "Not Found";
			public const string EndOfCmd			= "\n\r>";

			public static byte[] finish_bytes = System.Text.Encoding.ASCII.GetBytes(">");
			public static bool IsEndOfCmd(string data)
			{
				// True when the prompt sequence "\n\r>" occurs anywhere after the first character,
				// or when completion text appears.
				if (data.LastIndexOf(EndOfCmd) > 0 || data.Contains(CmdComplete1))
					return true;
				return false;
			}

			/// <summary>
			/// Byte form of the end test, used while reading: a reply counts as finished once the
			/// last byte received is the "&gt;" prompt.
			/// </summary>
			public static bool IsEndOfCmd(byte finish_byte)
			{
				return finish_bytes[0] == finish_byte;
			}
		}
		/// <summary>
		/// Command keywords as they appear in outgoing commands and as the first word of the echoed
		/// line in a reply; CheckSerialPortDataReceived switches on them.
		/// </summary>
		private class ProductionViewReceivedCmd
		{
			public const string Camera 			= "Camera";
			public const string Power 			= "Power";
			public const string InCtlA	 		= "InCtlA";
			public const string InCtlB 			= "InCtlB";
			public const string Preset 			= "Preset";
			public const string StorePreset 	= "Store";
			public const string AWB 			= "AWB";
			public const string BLC 			= "BLC";
			public const string Home 			= "Home";
			public const string PanSpeed 		= "PanSpeed";
			public const string TiltSpeed 		= "TiltSpeed";
			public const string ZoomSpeed 		= "ZoomSpeed";
			public const string Move 			= "Move";
			public const string Zoom 			= "Zoom";
			public const string Focus 			= "Focus";
			public const string Iris 			= "Iris";
			public const string EnumCams 		= "DspCams";
			public const string Config 			= "Config";
			public const string ClearAllPresets	= "ClearAll";
		}
		private class ProductionViewReceivedCmdValue
		{
			public const string On 		=  "On";
			public const string Off 	=  "Off";
			public const string Auto 	=  "Auto";
			public const string Manual	=  "Manual";
		}
		
		/// <summary>
		/// Builds each outgoing command as a keyword, optional arguments and a trailing carriage
		/// return; for example SetCamera_Cmd(2) gives "Camera 2\r".
		/// </summary>
		private class ProductionViewCmd
		{
			private ProductionViewCmd()	{}
			
			public static string Power_Cmd(State power)
			{
				// Any State other than On or Off leaves the value empty, giving "Power \r".
				var state = "";
				switch (power)
				{
				case State.On: state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.On; break;
				case State.Off: state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.Off; break;
				}
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.Power, state);
			}
			public static string InCtlA_Cmd(int ctrlANum)
			{
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.InCtlA, ctrlANum);
			}
			public static string InCtlB_Cmd(int ctrlBNum)
			{
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.InCtlB, ctrlBNum);
			}
			public static string SetCamera_Cmd(int cameraNum)
			{
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.Camera, cameraNum);
			}
			public static string SelectPreset_Cmd(int presetNum)
			{
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.Preset, presetNum);
			}
			public static string StorePreset_Cmd(int presetNum)
			{
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.StorePreset, presetNum);
			}
			
			/// <summary>
			/// автоматический регулятор баланса белого
			/// </summary>
			public static string ABW_Cmd(State state)
			{
				var _state = "";
				switch (state)
				{
				case State.On: _state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.On; break;
				case State.Off: _state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.Off; break;
				}
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.AWB, _state);
			}
			
			public static string BLC_Cmd(State state)
			{
				var _state = "";
				switch (state)
				{
				case State.On: _state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.On; break;
				case State.Off: _state = ProductionViewVaddioDriver.ProductionViewReceivedCmdValue.Off; break;
				}
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.BLC, _state);
			}
			
			public static string RescanCameras_Cmd()
			{
				return "Rescan\r";
			}
			public static string Home_Cmd()
			{
				return string.Format("{0}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.Home);
			}
			
			/// <summary>
			/// Any engine type other than Pan, Tilt and ZoomSpeed falls through to a PanSpeed
			/// command with the given speed.
			/// </summary>
			public static string SetPresetSpeed_Cmd(CameraEngineType engineType, int speed)
			{
				switch (engineType)
				{
				case CameraEngineType.Pan: 				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.PanSpeed, speed);
				case CameraEngineType.Tilt: 			return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.TiltSpeed, speed);
				case CameraEngineType.ZoomSpeed: 		return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.ZoomSpeed, speed);
				}
				return string.Format("{0} {1}\r", ProductionViewVaddioDriver.ProductionViewReceivedCmd.PanSpeed, speed);
			}
			
			/// <summary>
			/// Move Up, Down, Left, Right, Stop
			/// </summary>
			public static string Move_Cmd(CameraMoveType moveType, int speed)
			{
				// Left with speed 12 gives "Move Left,12\r"; Home returns the bare Home command
				// and drops the speed.
				var moveTypeString = "";
				switch (moveType)
				{
				case CameraMoveType.Up: moveTypeString = "Up"; break;
				case CameraMoveType.Down: moveTypeString = "Down"; break;
				case CameraMoveType.Left: moveTypeString = "Left"; break;
				case CameraMoveType.Right: moveTypeString = "Right"; break;
				case CameraMoveType.Stop: moveTypeString = "Stop"; break;
				case CameraMoveType.Home: return Home_Cmd();
				}
				return string.Format("Move {0},{1}\r", moveTypeString, speed);
			}
			
			/// <summary>
			/// Zoom In, Out, Stop
			/// </summary>
			public static string Zoom_Cmd(CameraZoomType zoomType, int value)
			{
				// The value follows a comma, as in "Zoom In,7\r"; an unlisted zoom type leaves the
				// direction empty.
				string zoomTypeString = "";
				switch (zoomType)
				{
				case CameraZoomType.In: zoomTypeString = "In"; break;
				case CameraZoomType.Out: zoomTypeString = "Out"; break;
				case CameraZoomType.Stop: zoomTypeString = "Stop"; break;
				}
				return string.Format("Zoom {0},{1}\r", zoomTypeString, value);
			}
			
			/// <summary>
			/// Focus Up, Down, Auto, Manual
			/// </summary>
			public static string Focus_Cmd(CameraFocusType focusType, int value)
			{
				var focusTypeString = "";
				switch (focusType)
				{
				case CameraFocusType.Up: focusTypeString = "Up"; break;
				case CameraFocusType.Down: focusTypeString = "Down"; break;
				case CameraFocusType.Auto: focusTypeString = "Auto"; break;
				case CameraFocusType.Manual: focusTypeString = "Manual"; break;
				}
				return string.Format("Focus {0},{1}\r", focusTypeString, value);
			}
			
			/// <summary>
			/// Iris Up, Down, Auto, Manual
			/// </summary>
			public static string Iris_Cmd(CameraIrisType irisType, int value)
			{
				var irisTypeString = "";
				switch (irisType)
				{
				case CameraIrisType.Up: irisTypeString = "Up"; break;
				case CameraIrisType.Down: irisTypeString = "Down"; break;
				case CameraIrisType.Auto: irisTypeString = "Auto"; break;
				case CameraIrisType.Manual: irisTypeString = "Manual"; break;
				}
				return string.Format("Iris {0},{1}\r", irisTypeString, value);
			}
			
			public static string ClearAllPresets_Cmd()
			{
				return string.Format("{0}\r", ProductionViewReceivedCmd.ClearAllPresets);
			}
			
			public static string SetDefaultPreset_Cmd(int presetNum)
			{
				return string.Format("SetDefault {0}\r", presetNum);
			}

			public static string SetDefaultCam_Cmd(int camNum)
			{
				return string.Format("DefaultCam {0}\r", camNum);
			}
			
			public static string ConnectedCamerasList_Cmd()
			{
				return string.Format("{0}\r", ProductionViewReceivedCmd.EnumCams);
			}
			
			public static string Config_Cmd()
			{
				return string.Format("{0}\r", ProductionViewReceivedCmd.Config);
			}
		}
		
		/// <summary>
		/// Owns the serial port at 9600 baud, 8 data bits, no parity and one stop bit, and turns
		/// one command into one reply string. SendCommand blocks its caller until the reply has
		/// been read, so it is called only from the driver's worker thread.
		/// </summary>
		private class ProductionViewSerialPortExplorer : IDisposable
		{
			private SerialPort						serialPort;
			public event DataPrepared				OnDataPrepared;
			
			public ProductionViewSerialPortExplorer(string serialPortName)
			{
				serialPort = new SerialPort(serialPortName, 9600, Parity.None, 8, StopBits.One);
				serialPort.Open();
				if (!serialPort.IsOpen)
					DebugLog.DoDbgLog("VaddioDriver", "ProductionView", 
					                  string.Format("Can`t open serial port {0}", serialPortName),
					                  EVT_LOG_TYPE.LOG_ERROR);
			}
			
			/// <summary>
			/// Writes the command, reads until the reply ends, then raises OnDataPrepared once with
			/// all bytes read as ASCII, even when nothing arrived.
			/// </summary>
			public void SendCommand(string cmd)
			{
				if (!serialPort.IsOpen)
				{
					DebugLog.DoDbgLog("VaddioDriver", "ProductionView", 
					                  string.Format("Can`t open serial port {0}", serialPort.PortName),
					                  EVT_LOG_TYPE.LOG_ERROR);
					return;
				}
				var bCmd = System.Text.Encoding.ASCII.GetBytes(cmd);
				serialPort.Write(bCmd, 0, bCmd.Length);
				
				int     toread = 0;
				byte[]  buffer = new byte[4096];
				
				// Reading stops after 2000 ms in total, or earlier when the port stays silent
				// through a short poll.
				DateTime start = DateTime.Now;
				while ((DateTime.Now - start).TotalMilliseconds < 2000)
				{
					if (serialPort.BytesToRead == 0)
					{
						// Polls up to ten times at 10 ms while nothing is waiting, and stops early
						// when new bytes arrive or the last byte already read is the ">" prompt.
						// If the port is still empty afterwards, the reply is taken as finished. A
						// silent port therefore ends the read after about 100 ms, and a prompt
						// ends it at once.
						int count = 0;
						while (count++ < 10)
						{
							if (serialPort.BytesToRead > 0 || 
							    toread > 0 	&& ProductionViewReceivedResult.IsEndOfCmd(buffer[toread-1]))
								break;
							Thread.Sleep(10);
						}
						
						if (serialPort.BytesToRead == 0)
							break;
					}
					
					// Appends whatever is waiting after the bytes already read; toread is both the
					// fill level and the next write offset.
					var count_readed = serialPort.Read(buffer, toread, serialPort.BytesToRead);
					toread += count_readed;
				}
				
				var res = System.Text.Encoding.ASCII.GetString(buffer, 0, toread);
				if (OnDataPrepared != null)
					OnDataPrepared(res);
			}
			
			public void Dispose()
			{
				if (serialPort == null)
					return;
				
				serialPort.Close();
			}
		}
		
		#region fields
		/// <summary>
		/// State caches read by the Get methods. Parsed replies update them, and SetIris and
		/// SetFocus also set the iris and focus modes directly.
		/// </summary>
		private SafeObject<ICamera> 			activeCamera 				= new SafeObject<ICamera>();
		private SafeObject<State> 				powerState 					= new SafeObject<State>(State.None);
		private SafeObject<CameraIrisType>		cameraIrisType 				= new SafeObject<CameraIrisType>(CameraIrisType.Auto);
		private SafeObject<CameraFocusType>		cameraFocusType 			= new SafeObject<CameraFocusType>(CameraFocusType.Auto);
		
		private IPluginSite 					pluginSite;
		private VideoDevice 					deviceSettings;
		private ICallbackReceived				callbackReceived;
		private PCCPresetManager				presetManager;
		/// <summary>
		/// Cameras from the last enumeration reply; the whole list is replaced each time that reply
		/// is parsed.
		/// </summary>
		private ThreadSafeList<ICamera>			devices 					= new ThreadSafeList<ICamera>();
		private Dictionary<CameraEngineType, EngineValue>
												engineValues 				= new Dictionary<CameraEngineType, EngineValue>();
		private EngineValue 					irisValue;
		private EngineValue 					focusValue;
		
		private ProductionViewSerialPortExplorer	serialPortExplorer;
		
		/// <summary>
		/// The worker thread sleeps on eventManagerThreadResetEvent until SendCommand signals it,
		/// and leaves its loop once eventManagerThreadCts is cancelled. eventManager is the FIFO
		/// command queue; its default of string.Empty is what PopEvent returns when the queue is
		/// empty.
		/// </summary>
		private CancellationTokenSource 		eventManagerThreadCts 		= new CancellationTokenSource();
		private AutoResetEvent 					eventManagerThreadResetEvent= new AutoResetEvent(false);
		private Thread							eventManagerThread;
		private UIEventManager<string> 			eventManager				= new UIEventManager<string>(string.Empty);
		#endregion
		
		#region constructor
		/// <summary>
		/// Opens the port, subscribes to replies and starts the worker before presets are loaded,
		/// so any command queued from then on is sent in order.
		/// </summary>
		public ProductionViewVaddioDriver(IPluginSite plugSite, ICallbackReceived callback, VideoDevice device_settings)
		{
			pluginSite = plugSite;
			callbackReceived = callback;
			
			deviceSettings = device_settings;
			
			serialPortExplorer = new ProductionViewSerialPortExplorer(deviceSettings.Port);
			serialPortExplorer.OnDataPrepared += OnDataPrepared;
			
			eventManagerThread = new Thread(OnCheckEvents);
			eventManagerThread.Start();
			
            // Allows at most 14 presets; the saved list is read back from the plugin settings.
            presetManager = new PCCPresetManager(14);
			presetManager.LoadPresets(pluginSite as IPluginSitePersist);

			// Speed entries per engine type: SetSpeed, Zoom and MoveDevice read or write their
			// current Value, and GetEngineValue hands them to callers.
			engineValues.Add(CameraEngineType.Pan, 			new EngineValue(1, 24, 24));
			engineValues.Add(CameraEngineType.Tilt, 		new EngineValue(1, 20, 20));
			engineValues.Add(CameraEngineType.ZoomSpeed, 	new EngineValue(1, 7, 7));
			engineValues.Add(CameraEngineType.FocusSpeed, 	new EngineValue(1, 7, 1));
			
			// Iris and focus positions are stepped by SetIris and SetFocus and sent with every
			// iris or focus command.
			irisValue = new EngineValue(1, 30, 1);
			focusValue = new EngineValue(0, 32767, 500);
		}
		#endregion
		
		#region interface implementation
		public void RefreshDevicesList()
		{
			// Only queues the enumeration command; the device list changes later, when the reply
			// is parsed.
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.ConnectedCamerasList_Cmd());
		}

		public ICamera[] GetDevices() { return devices.ToArray(); }
		
		/// <summary>
		/// Выставить указанную камеру активной
		/// </summary>
		public void SetActiveCamera(ICamera device)
		{
			// The device Id must be numeric text, because Convert.ToInt32 throws otherwise.
			// activeCamera is not set here; it changes only when the echoed Camera reply reports
			// completion.
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.SetCamera_Cmd(Convert.ToInt32(device.Id)));
		}
		public ICamera GetActiveCamera() { return activeCamera.Item; }
		
		public State GetPowerState() { return powerState.Item; }
		
		public void SetPower(State power)
		{
			// powerState follows the parsed reply, not this call.
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.Power_Cmd(power));
		}
		
		public void SetStateMode(StateMode stateMode) {	}
		public StateMode GetStateMode()	{ return StateMode.None; }
		
		#region Camera Setup
		public void SetIris(CameraIrisType irisType)
		{
			// Up and Down step the stored iris position and send it. Auto and Manual are cached at
			// once and sent with the current position as the value; for example, Auto with
			// position 1 gives "Iris Auto,1\r".
			switch (irisType)
			{
			case CameraIrisType.Up: irisValue.ChangeValue(ValueChangeType.Increment); 	break;
			case CameraIrisType.Down: irisValue.ChangeValue(ValueChangeType.Decrement);	break;
			default: cameraIrisType.Item = irisType; break;
			}
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.Iris_Cmd(irisType, irisValue.Value));
		}
		public CameraIrisType GetIris()
		{
			return cameraIrisType.Item;
		}
		public void SetShutter(CameraShutterType shutterType) {}
		public CameraShutterType GetShutter() { return CameraShutterType.Auto; }
		public void SetGain(CameraGainType gainType) {}
		public CameraGainType GetGain() { return CameraGainType.Auto; }
		public void SetFocus(CameraFocusType focusType)
		{
			// Same scheme as SetIris, using focusValue and cameraFocusType.
			switch (focusType)
			{
			case CameraFocusType.Up: focusValue.ChangeValue(ValueChangeType.Increment); break;
			case CameraFocusType.Down: focusValue.ChangeValue(ValueChangeType.Decrement); break;
			default: cameraFocusType.Item = focusType; break;
			}
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.Focus_Cmd(focusType, focusValue.Value));
		}
		public CameraFocusType GetFocus()
		{
			return cameraFocusType.Item;
		}
		public void SetWhiteBalance(CameraWhiteBalanceType wbType) {}
		public CameraWhiteBalanceType GetWhiteBalance() { return CameraWhiteBalanceType.Auto; }
		public EngineValue GetEngineValue(CameraEngineType engineType)
		{
			// The Dictionary indexer throws KeyNotFoundException for an engine type with no entry;
			// GetCustomValue returns an empty string instead.
			return engineValues[engineType];
		}
		public string GetCustomValue(CameraEngineType engineType)
		{
			if (!engineValues.ContainsKey(engineType))
				return string.Empty;
			return engineValues[engineType].ToString();
		}
		public void SetSpeed(CameraEngineType engineType, int speed)
		{
			// The cached value is stored before the command is queued, so later Zoom and
			// MoveDevice calls use the stored speed whatever the device replies.
			engineValues[engineType].Value = speed;
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.SetPresetSpeed_Cmd(engineType, speed));
		}
		public void Zoom(CameraZoomType zoomType)
		{
			var zoomSpeed = engineValues[CameraEngineType.ZoomSpeed].Value;
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.Zoom_Cmd(zoomType, zoomSpeed));
		}
		public void MoveDevice(CameraMoveType moveType)
		{
			var speed = 0;
			// Up and Down use the tilt speed and Left and Right the pan speed; Stop and Home keep
			// speed 0, and Home becomes the bare Home command.
			switch (moveType)
			{
			case CameraMoveType.Up: case CameraMoveType.Down: speed = engineValues[CameraEngineType.Tilt].Value; break;
			case CameraMoveType.Left: case CameraMoveType.Right: speed = engineValues[CameraEngineType.Pan].Value; break;
			}
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.Move_Cmd(moveType, speed));
		}
		#endregion
		
		#region Presets
		/// <summary>
		/// Возвращает максимально возможное количество пресетов для данного устройства
		/// </summary>
		public int GetMaxAvailablePresets()	{ return presetManager.MaxAvailablePresets; }
		public IDevicePreset[] GetDevicePresets() { return presetManager.Presets.ToArray(); }
		
		/// <summary>
		/// Данный метод возвращает все сохраненные пользователем пресеты
		/// для всех камер. После его выолнения будет возвращены все пресеты,
		/// которые есть на текущий момент у полчиенной камеры
		/// </summary>
		public IDevicePreset[] GetAllDevicePresets() {	return GetDevicePresets(); }
		
		/// <summary>
		/// Выполняет позиционирование выбранной камеры на переданном пользователем пресете
		/// </summary>
		public void SelectPreset(IDevicePreset preset)
		{
			// Presets that presetManager does not hold are ignored.
			if (!presetManager.Contains(preset))
				return;
			
			// InternalId is sent as the preset number, so non-numeric text makes Convert.ToInt32
			// throw.
			var pccPreset = Convert.ToInt32(preset.InternalId);
			// When no camera is active, or the preset belongs to another camera, a Camera command
			// is queued first. Because the queue is FIFO, the switch reaches the device before the
			// preset recall. If the preset's camera is not in the current device list, nothing is
			// sent.
			if (activeCamera.Item==null || (activeCamera.Item!=null && activeCamera.Item.Id != preset.CameraId))
			{
				var cameraDevice = devices.FirstOrDefault(x=>x.Id==preset.CameraId);
				if (cameraDevice == null)
					return;
				var cameraId = Convert.ToInt32(cameraDevice.Id);
				SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.SetCamera_Cmd(cameraId));
			}
			
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.SelectPreset_Cmd(pccPreset));
		}
		
		/// <summary>
		/// PCC контроллер не поддерживает внутренние ID(1-255) пресетов, которые 
		/// мы использовали ранее. Теперь мы стали присваивать GUID пресетам,
		/// и данный метод необходим для поддержки правельного отображения пресетов 
		/// в ранее созданных проэкта.
		/// </summary>
		public void SelectPresetById(string presetId)
		{
			var preset = presetManager.Presets.Find(x=>x.Id == presetId);
			if (preset == null)
				return;
			SelectPreset(preset);
		}
		
		/// <summary>
		/// Выполняет сохранение текущего состояния камеры в пресет преданный пользователем
		/// </summary>
		public void SavePreset(IDevicePreset preset)
		{
			// Converting first means a non-numeric InternalId throws before the local preset list
			// is touched.
			var pccPreset = Convert.ToInt32(preset.InternalId);
			presetManager.UpdatePreset(preset);
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.StorePreset_Cmd(pccPreset));
		}
		public void RemovePreset(IDevicePreset preset)
		{
			// Removes the preset only from the local list, sends no command to the device, and
			// then tells listeners to reload presets.
			presetManager.RemovePreset(preset);
			RefreshPresetList();
		}
		
		/// <summary>
		/// Выполняет перезагрузку пресетов
		/// </summary>
		public void RefreshPresetList()
		{
			// Reports completion straight through the callback, without any serial traffic.
			callbackReceived.CallbackReceivedData(new CmdResult(DeviceCommand.RefreshPresetsList, DeviceCommandResult.CommandComplete));
		}
		
		/// <summary>
		/// Выполняет очищение всех пресетов текущей камеры
		/// </summary>
		public void ClearAllPresets()
		{
			// The local presets are cleared when the echoed ClearAll reply is parsed, not here.
			SendCommand(ProductionViewVaddioDriver.ProductionViewCmd.ClearAllPresets_Cmd());
		}
		#endregion
		
		public void CheckState() {}

		public void CallbackSubscribe() {}
		public void CallbackUnsubscribe() {}
		
		public void PrepareStateCache() {}
		public void ReleaseStateCache() {}
		#endregion
		
		#region interface IDisposable realization
		/// <summary>
		/// Presets are saved first; the thread is then cancelled and woken so WaitOne returns, and
		/// waited for until it ends before the port is closed.
		/// </summary>
		public void Dispose()
		{
			presetManager.SavePresets(pluginSite as IPluginSitePersist);
			
			eventManagerThreadCts.Cancel();
			eventManagerThreadResetEvent.Set();
			if (eventManagerThread != null)
				eventManagerThread.Join();
			
			serialPortExplorer.OnDataPrepared -= OnDataPrepared;
			serialPortExplorer.Dispose();
			
			// Disposed only after Join, when the worker can no longer wait on them.
			eventManagerThreadCts.Dispose();
			eventManagerThreadResetEvent.Dispose();
		}
		#endregion
		
		#region private methods
		/// <summary>
		/// Queues the command and wakes the worker. The AutoResetEvent may merge several signals
		/// into one, but the worker empties the whole queue on each wake, so no queued command is
		/// left waiting.
		/// </summary>
		private void SendCommand(string cmd)
		{
			eventManager.PushEvent(cmd);
			eventManagerThreadResetEvent.Set();
		}
		
		/// <summary>
		/// Turns one reply into a CmdResult and updates cached state along the way. The result
		/// checks run in order and later matches win, so Not Found overrides completion text, which
		/// in turn overrides Power=Off. The command is the first space-separated word of the first
		/// line, which is the echo of what was sent.
		/// </summary>
		private CmdResult CheckSerialPortDataReceived(string data)
		{
			var computeCommand = DeviceCommand.Undefined;
			var computeResult = DeviceCommandResult.Undefined;

			if (data.Contains(ProductionViewReceivedResult.PowerOffState))
				computeResult = DeviceCommandResult.DeviceDisabled;
			if (data.Contains(ProductionViewReceivedResult.CmdComplete1) || data.Contains(ProductionViewReceivedResult.CmdComplete2))
				computeResult = DeviceCommandResult.CommandComplete;
			if (data.Contains(ProductionViewReceivedResult.NotFound))
				computeResult = DeviceCommandResult.CommandNotFound;

			// Example: "Camera 2\n\rCommand Complete\n\r>" gives indx 8, the line "Camera 2" and
			// the words Camera and 2. A reply with no line break, or one that starts with a line
			// break, returns with an undefined command and leaves power state as it is.
			var returnRes = "\n\r";
			var indx = data.IndexOf(returnRes);
			if (indx <= 0)
				return new CmdResult(computeCommand, computeResult);
				
			var curentCommand = data.Substring(0, indx);
			var curentCommandParams = curentCommand.Split(' ');
			
			if (curentCommandParams.Length == 0)
				return new CmdResult(computeCommand, computeResult);
			
			var cmd = curentCommandParams[0];
			switch (cmd)
			{
			case ProductionViewReceivedCmd.Camera:
				computeCommand = DeviceCommand.SetCamera;
				// The active camera changes only on confirmed completion; an id not found in
				// devices sets it to null.
				if (curentCommandParams.Length > 1 && computeResult == DeviceCommandResult.CommandComplete)
				{
					var cameraId = curentCommandParams[1];
					activeCamera.Item = devices.FirstOrDefault(x=>x.Id == cameraId);
				}
				break;
			case ProductionViewReceivedCmd.Power:
				computeCommand = DeviceCommand.Power;
				// The echoed argument On or Off becomes the power state; any other word maps to
				// None.
				if (curentCommandParams.Length > 1 && computeResult == DeviceCommandResult.CommandComplete)
					powerState.Item = GetStateByString(curentCommandParams[1]);
				break;
			case ProductionViewReceivedCmd.InCtlA:
				computeCommand = DeviceCommand.InCtlA;
				break;
			case ProductionViewReceivedCmd.InCtlB:
				computeCommand = DeviceCommand.InCtlB;
				break;
			case ProductionViewReceivedCmd.Preset:
				computeCommand = DeviceCommand.SetPreset;
				break;
			case ProductionViewReceivedCmd.StorePreset:
				computeCommand = DeviceCommand.StorePreset;
				break;
			case ProductionViewReceivedCmd.AWB:
				computeCommand = DeviceCommand.WhiteBalance;
				break;
			case ProductionViewReceivedCmd.BLC:
				computeCommand = DeviceCommand.BLC;
				break;
			case ProductionViewReceivedCmd.Home:
				computeCommand = DeviceCommand.Home;
				break;
			case ProductionViewReceivedCmd.PanSpeed:
				computeCommand = DeviceCommand.PanSpeed;
				break;
			case ProductionViewReceivedCmd.TiltSpeed:
				computeCommand = DeviceCommand.TiltSpeed;
				break;
			case ProductionViewReceivedCmd.ZoomSpeed:
				computeCommand = DeviceCommand.ZoomSpeed;
				break;
			case ProductionViewReceivedCmd.Move:
				computeCommand = DeviceCommand.Move;
				break;
			case ProductionViewReceivedCmd.Zoom:
				computeCommand = DeviceCommand.Zoom;
				break;
			case ProductionViewReceivedCmd.Focus:
				computeCommand = DeviceCommand.Focus;
				// Only Auto and Manual arguments change the cached mode; Up or Down echoes leave
				// it as it is.
				if (curentCommandParams.Length > 1 && computeResult == DeviceCommandResult.CommandComplete)
				{
					switch (curentCommandParams[1])
					{
					case ProductionViewReceivedCmdValue.Auto: 		cameraFocusType.Item = CameraFocusType.Auto; 	break;
					case ProductionViewReceivedCmdValue.Manual: 	cameraFocusType.Item = CameraFocusType.Manual; 	break;
					}
				}
				break;
			case ProductionViewReceivedCmd.Iris:
				computeCommand = DeviceCommand.Iris;
				if (curentCommandParams.Length > 1 && computeResult == DeviceCommandResult.CommandComplete)
				{
					switch (curentCommandParams[1])
					{
					case ProductionViewReceivedCmdValue.Auto: 		cameraIrisType.Item = CameraIrisType.Auto; 		break;
					case ProductionViewReceivedCmdValue.Manual: 	cameraIrisType.Item = CameraIrisType.Manual; 	break;
					}
				}
				break;
			case ProductionViewReceivedCmd.EnumCams:
				computeCommand = DeviceCommand.RefreshCameraList;
				// The camera table lies between the "Cam Model" header line and the completion
				// text. Both must be found past position 0, or the list is left unchanged.
				string camModel = "Cam Model\n\r";
				var startPos = data.IndexOf(camModel);
				var endPos = data.IndexOf(ProductionViewReceivedResult.CmdComplete2);
				if (endPos < 0)
					endPos = data.IndexOf(ProductionViewReceivedResult.CmdComplete1);
				if (startPos > 0 && endPos > 0)
				{
					startPos += camModel.Length;
					var toCopy = endPos - startPos;
					
					var prepareData = data.Substring(startPos, toCopy);
					var cameraParams = prepareData.Split(new string[]{"\n\r"}, StringSplitOptions.RemoveEmptyEntries);
					
					var deviceList = new List<ICamera>();
					foreach (var p in cameraParams)
					{
						// Each line is split on spaces: the first word is the id and the remaining
						// words are joined without spaces, so "1 Clear View" gives id 1 and the
						// name "ClearView (1)". Slots reporting NoCamera are skipped.
						var fields = p.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
						if (fields.Length == 0)
							continue;
							
						var id = fields[0].Trim();
						
						var camValue = string.Empty;
						for (int i=1; i<fields.Length; i++)
							camValue += fields[i];

						if (camValue == "NoCamera")
							continue;
							
						Camera curCamera = new Camera(id, string.Format("{0} ({1})", camValue, id));
						curCamera.CameraType = CameraProtocolType.Vaddio;
						deviceList.Add(curCamera);
					}
					
					// The list is replaced whole. The first camera becomes active only when none
					// is, so an existing selection survives a rescan even if that camera is no
					// longer listed.
					devices.Clear();
					devices.AddRange(deviceList);
					
					if (activeCamera.Item == null)
						activeCamera.Item = devices.FirstOrDefault();
				}
				break;
			case ProductionViewReceivedCmd.ClearAllPresets:
				computeCommand = DeviceCommand.RefreshPresetsList;
				// Clears the local presets to match the device and reports RefreshPresetsList so
				// listeners reload the list.
				presetManager.ClearAll();
				break;
			}

			// Every reply other than a Power echo also refreshes power: Off when the final result
			// is DeviceDisabled, otherwise On.
			if (computeCommand != DeviceCommand.Power)
				powerState.Item = computeResult == DeviceCommandResult.DeviceDisabled ? State.Off : State.On;
			return new CmdResult(computeCommand, computeResult);
		}
		
		private State GetStateByString(string stateString)
		{
			switch (stateString)
			{
			case ProductionViewReceivedCmdValue.On: return State.On;
			case ProductionViewReceivedCmdValue.Off: return State.Off;
			}
			return State.None;
		}
		
		/// <summary>
		/// Worker loop: waits for a signal, then sends queued commands one at a time, each blocking
		/// until its reply is read, so replies never overlap. Cancellation is checked between
		/// commands, so Dispose waits at most for the command in progress. Empty strings, which
		/// PopEvent returns on an empty queue, are skipped, and exceptions are logged so the thread
		/// keeps running.
		/// </summary>
		private void OnCheckEvents()
		{
			var cancelationToken = eventManagerThreadCts.Token;
			while (!cancelationToken.IsCancellationRequested)
			{
				eventManagerThreadResetEvent.WaitOne();
				
				while (eventManager.Count > 0 && !cancelationToken.IsCancellationRequested)
				{
					var cmd = eventManager.PopEvent();
					if (!string.IsNullOrEmpty(cmd))
					{
						try
						{
							serialPortExplorer.SendCommand(cmd);
						}
						catch (Exception ex)
						{
							DebugLog.DoDbgLog("VaddioDriver", "ProductionView", 
							                  string.Format("Serial port command failed: {0}", ex.Message),
							                  EVT_LOG_TYPE.LOG_ERROR);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Runs on the worker thread right after a reply is read, so parsing and state updates
		/// happen in command order. Only the callback moves to a pool task, so a slow listener
		/// cannot hold up the next command.
		/// </summary>
		private void OnDataPrepared(string data)
		{
			var cmdResult = CheckSerialPortDataReceived(data);
			System.Threading.Tasks.Task.Run(()=>
			                                {
			                                	callbackReceived.CallbackReceivedData(cmdResult);
			                                });
		}
		
		#endregion
		
		#region help methods
		/// <summary>
		/// Queues select, auto focus, auto iris and home for each known camera; the FIFO queue
		/// keeps each camera's commands after its own Camera command.
		/// </summary>
		public void ResetCamerasState()
		{
			foreach (var camDevice in this.devices)
			{
				SetActiveCamera(camDevice);
				SetFocus(CameraFocusType.Auto);
				SetIris(CameraIrisType.Auto);
				MoveDevice(CameraMoveType.Home);
			}
		}
		#endregion
	}
}
