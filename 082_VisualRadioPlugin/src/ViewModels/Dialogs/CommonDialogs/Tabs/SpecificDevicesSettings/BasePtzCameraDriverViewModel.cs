/*
 * Drives one PTZ camera from a settings tab by building a driver from DeviceConfig on a background
 * task and watching its connection. It mirrors the camera's speeds, exposure modes and white
 * balance into bindable properties. User actions arrive through commands or speed and gain
 * setters, and each is sent to the driver on a thread-pool task while the matching flag is updated
 * at once. When the driver reports a completed command through the local callback receiver, the
 * relevant state is read back. Presets live in DeviceConfig.Presets and are added, renamed,
 * deleted, applied or overwritten from here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CommonUtils;
using VisualRadioPlugin.BL.Components.Specific.Devices.Utils;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Properties;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels.Dialogs;
using WpfUtils.Windows.Helpers;



namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
	/// <summary>
	/// Connect must be called before any camera command can run, because every command's CanExecute
	/// requires DeviceDriver to be set. Dispose unsubscribes from callbacks and tears the
	/// connection down.
	/// </summary>
	public abstract class BasePtzCameraDriverViewModel : BaseNotifier, IDisposable
	{
		private readonly PluginConfig           _pluginConfig;
		private readonly ModelIdProvider        _idProvider;
		private readonly Func<Window>             _getCurrentWindowFunc;
		/// <summary>
		/// Created once and passed to DeviceDriverFactory on every Connect, so each new driver
		/// reports to the same OnCallbackReceived handler.
		/// </summary>
		private readonly LocalCallBackReceiver  _localCallBackReceiver;

		private DevicePresetConfig _selectedPreset;
		private IDeviceDriver      _deviceDriver;
		private State _powerMode;
		private int   _panSpeed;
		private int _tiltSpeed;
		private int _zoomSpeed;
		private int _focusSpeed;
		private int _redGainValue;
		private int _blueGainValue;
		private CameraFocusType _focusType;
		private StateMode       _stateMode;
		private CameraIrisType  _irisType;
		private string          _irisValue;
		private CameraShutterType _shutterType;
		private string            _shutterValue;
		private CameraGainType _gainType;
		private string         _gainValue;
		private CameraWhiteBalanceType _whiteBalanceType;
		private string                 _whiteBalanceValue;

		/// <summary>
		/// Replaced on each Connect, then cancelled and disposed by Disconnect. It is protected, so
		/// subclasses can observe the current session's cancellation.
		/// </summary>
		protected CancellationTokenSource _cancelTokenSource;
		private bool _isActive;
		private bool _containsInScene;
		/// <summary>
		/// The connect-and-poll task of the current session. Disconnect awaits it, so no earlier
		/// polling loop outlives a reconnect.
		/// </summary>
		private Task _backgroundTask;
		private List<int> _presetSpeedList;
		private int       _panSpeedMin;
		private int       _panSpeedMax;
		private int       _tiltSpeedMin;
		private int       _tiltSpeedMax;
		private int       _zoomSpeedMin;
		private int       _zoomSpeedMax;
		private int       _focusSpeedMin;
		private int       _focusSpeedMax;
		private int       _redGainValueMin;
		private int       _redGainValueMax;
		private int       _blueGainValueMin;
		private int       _blueGainValueMax;

		public DeviceConfig DeviceConfig { get; }

		/// <summary>
		/// A new list is built on each access. High and Low are left out because
		/// ExecuteCameraWhiteBalance treats them as step commands, not as selectable modes.
		/// </summary>
		public static List<CameraWhiteBalanceType> WhiteBalanceTypeList => new List<CameraWhiteBalanceType>
		{
			CameraWhiteBalanceType.Auto,
			CameraWhiteBalanceType.Indoor,
			CameraWhiteBalanceType.Outdoor,
			CameraWhiteBalanceType.Manual,
			CameraWhiteBalanceType.ColorTemperature,
		};

		public List<int> PresetSpeedList
		{
			get { return _presetSpeedList; }
			private set
			{
				// List<int> compares by reference, so each newly built list raises the change even
				// when its contents match the old one.
				if (Equals(value, _presetSpeedList))
				{
					return;
				}

				_presetSpeedList = value;
				OnPropertyChanged(nameof(PresetSpeedList));
			}
		}

		/// <summary>
		/// False when the list is null or empty. Because this is computed, SetPtzSpeedValues raises
		/// its change notification explicitly.
		/// </summary>
		public bool IsPresetSpeedEnabled => PresetSpeedList?.Any() ??  false;

		public DevicePresetConfig SelectedPreset
		{
			get { return _selectedPreset; }
			set
			{
				if (Equals(value, _selectedPreset))
				{
					return;
				}

				_selectedPreset = value;
				OnPropertyChanged(nameof(SelectedPreset));
			}
		}

		public IDeviceDriver DeviceDriver
		{
			get { return _deviceDriver; }
			private set
			{
				if (Equals(value, _deviceDriver))
				{
					return;
				}

				_deviceDriver = value;
				OnPropertyChanged(nameof(DeviceDriver));
			}
		}

		/// <summary>
		/// Only reflects the power or connection state on screen. Setting it sends nothing to the
		/// camera.
		/// </summary>
		public bool IsOn
		{
			get { return _powerMode == State.On; }
			set
			{
				State newValue = value ? State.On : State.Off;

				if (newValue == _powerMode)
				{
					return;
				}

				_powerMode = newValue;
				OnPropertyChanged(nameof(IsOn));
			}
		}

		public int PanSpeed
		{
			get { return _panSpeed; }
			set
			{
				if (value == _panSpeed)
				{
					return;
				}

				// The field is written before ExecuteCameraSetSpeed because that method reads the
				// backing field, not the setter value. SetPtzSpeedValues writes the field directly
				// so that values read from the camera are not sent back.
				_panSpeed = value;
				ExecuteCameraSetSpeed(CameraEngineType.Pan);
				OnPropertyChanged(nameof(PanSpeed));
			}
		}

		public int PanSpeedMin
		{
			get { return _panSpeedMin; }
			set
			{
				if (value == _panSpeedMin)
				{
					return;
				}

				_panSpeedMin = value;
				OnPropertyChanged(nameof(PanSpeedMin));
			}
		}

		public int PanSpeedMax
		{
			get { return _panSpeedMax; }
			set
			{
				if (value == _panSpeedMax)
				{
					return;
				}

				_panSpeedMax = value;
				OnPropertyChanged(nameof(PanSpeedMax));
			}
		}

		public int TiltSpeed
		{
			get { return _tiltSpeed; }
			set
			{
				if (value == _tiltSpeed)
				{
					return;
				}

				_tiltSpeed = value;
				ExecuteCameraSetSpeed(CameraEngineType.Tilt);
				OnPropertyChanged(nameof(TiltSpeed));
			}
		}

		public int TiltSpeedMin
		{
			get { return _tiltSpeedMin; }
			set
			{
				if (value == _tiltSpeedMin)
				{
					return;
				}

				_tiltSpeedMin = value;
				OnPropertyChanged(nameof(TiltSpeedMin));
			}
		}

		public int TiltSpeedMax
		{
			get { return _tiltSpeedMax; }
			set
			{
				if (value == _tiltSpeedMax)
				{
					return;
				}

				_tiltSpeedMax = value;
				OnPropertyChanged(nameof(TiltSpeedMax));
			}
		}

		public int ZoomSpeed
		{
			get { return _zoomSpeed; }
			set
			{
				if (value == _zoomSpeed)
				{
					return;
				}

				_zoomSpeed = value;
				ExecuteCameraSetSpeed(CameraEngineType.ZoomSpeed);
				OnPropertyChanged(nameof(ZoomSpeed));
			}
		}

		public int ZoomSpeedMin
		{
			get { return _zoomSpeedMin; }
			set
			{
				if (value == _zoomSpeedMin)
				{
					return;
				}

				_zoomSpeedMin = value;
				OnPropertyChanged(nameof(ZoomSpeedMin));
			}
		}

		public int ZoomSpeedMax
		{
			get { return _zoomSpeedMax; }
			set
			{
				if (value == _zoomSpeedMax)
				{
					return;
				}

				_zoomSpeedMax = value;
				OnPropertyChanged(nameof(ZoomSpeedMax));
			}
		}

		/// <summary>
		/// The setter only updates the view. Focus changes reach the camera through
		/// ExecuteCameraFocus, which then sets this flag.
		/// </summary>
		public bool IsFocusAutoMode
		{
			get { return _focusType == CameraFocusType.Auto; }
			set
			{
				CameraFocusType newValue = value ? CameraFocusType.Auto : CameraFocusType.Manual;

				if (newValue == _focusType)
				{
					return;
				}

				_focusType = newValue;
				OnPropertyChanged(nameof(IsFocusAutoMode));
			}
		}

		public int FocusSpeed
		{
			get { return _focusSpeed; }
			set
			{
				if (value == _focusSpeed)
				{
					return;
				}

				_focusSpeed = value;
				ExecuteCameraSetSpeed(CameraEngineType.FocusSpeed);
				OnPropertyChanged(nameof(FocusSpeed));
			}
		}

		public int FocusSpeedMin
		{
			get { return _focusSpeedMin; }
			set
			{
				if (value == _focusSpeedMin)
				{
					return;
				}

				_focusSpeedMin = value;
				OnPropertyChanged(nameof(FocusSpeedMin));
			}
		}

		public int FocusSpeedMax
		{
			get { return _focusSpeedMax; }
			set
			{
				if (value == _focusSpeedMax)
				{
					return;
				}

				_focusSpeedMax = value;
				OnPropertyChanged(nameof(FocusSpeedMax));
			}
		}

		public int RedGainValue
		{
			get { return _redGainValue; }
			set
			{
				if (value == _redGainValue)
				{
					return;
				}

				// Every accepted change is pushed to the camera. Values read back from the camera
				// go through UpdateRedGainState, which writes the field directly to avoid that
				// echo.
				_redGainValue = value;
				ExecuteRedGain();
				OnPropertyChanged(nameof(RedGainValue));
			}
		}

		public int RedGainValueMin
		{
			get { return _redGainValueMin; }
			set
			{
				if (value == _redGainValueMin)
				{
					return;
				}

				_redGainValueMin = value;
				OnPropertyChanged(nameof(RedGainValueMin));
			}
		}

		public int RedGainValueMax
		{
			get { return _redGainValueMax; }
			set
			{
				if (value == _redGainValueMax)
				{
					return;
				}

				_redGainValueMax = value;
				OnPropertyChanged(nameof(RedGainValueMax));
			}
		}

		public int BlueGainValue
		{
			get { return _blueGainValue; }
			set
			{
				if (value == _blueGainValue)
				{
					return;
				}

				_blueGainValue = value;
				ExecuteBlueGain();
				OnPropertyChanged(nameof(BlueGainValue));
			}
		}

		public int BlueGainValueMin
		{
			get { return _blueGainValueMin; }
			set
			{
				if (value == _blueGainValueMin)
				{
					return;
				}

				_blueGainValueMin = value;
				OnPropertyChanged(nameof(BlueGainValueMin));
			}
		}

		public int BlueGainValueMax
		{
			get { return _blueGainValueMax; }
			set
			{
				if (value == _blueGainValueMax)
				{
					return;
				}

				_blueGainValueMax = value;
				OnPropertyChanged(nameof(BlueGainValueMax));
			}
		}

		public bool IsFullAutoMode
		{
			get { return _stateMode == StateMode.Auto; }
			set
			{
				StateMode newValue = value ? StateMode.Auto : StateMode.Manual;

				if (newValue == _stateMode)
				{
					return;
				}

				_stateMode = newValue;
				OnPropertyChanged(nameof(IsFullAutoMode));
			}
		}

		public bool IsIrisAutoMode
		{
			get { return _irisType == CameraIrisType.Auto; }
			set
			{
				CameraIrisType newValue = value ? CameraIrisType.Auto : CameraIrisType.Manual;

				if (newValue == _irisType)
				{
					return;
				}

				_irisType = newValue;
				OnPropertyChanged(nameof(IsIrisAutoMode));
			}
		}

		public string IrisValue
		{
			get { return _irisValue; }
			set
			{
				if (value == _irisValue)
				{
					return;
				}

				_irisValue = value;
				OnPropertyChanged(nameof(IrisValue));
			}
		}

		public bool IsShutterAutoMode
		{
			get { return _shutterType == CameraShutterType.Auto; }
			set
			{
				CameraShutterType newValue = value ? CameraShutterType.Auto : CameraShutterType.Manual;

				if (newValue == _shutterType)
				{
					return;
				}

				_shutterType = newValue;
				OnPropertyChanged(nameof(IsShutterAutoMode));
			}
		}

		public string ShutterValue
		{
			get { return _shutterValue; }
			set
			{
				if (value == _shutterValue)
				{
					return;
				}

				_shutterValue = value;
				OnPropertyChanged(nameof(ShutterValue));
			}
		}

		public bool IsGainAutoMode
		{
			get { return _gainType == CameraGainType.Auto; }
			set
			{
				CameraGainType newValue = value ? CameraGainType.Auto : CameraGainType.Manual;

				if (newValue == _gainType)
				{
					return;
				}

				_gainType = newValue;
				OnPropertyChanged(nameof(IsGainAutoMode));
			}
		}

		public string GainValue
		{
			get { return _gainValue; }
			set
			{
				if (value == _gainValue)
				{
					return;
				}

				_gainValue = value;
				OnPropertyChanged(nameof(GainValue));
			}
		}

		public CameraWhiteBalanceType WhiteBalanceType
		{
			get { return _whiteBalanceType; }
			set
			{
				if (value == _whiteBalanceType)
				{
					return;
				}

				_whiteBalanceType = value;
				OnPropertyChanged(nameof(WhiteBalanceType));
			}
		}

		public string WhiteBalanceValue
		{
			get { return _whiteBalanceValue; }
			set
			{
				if (value == _whiteBalanceValue)
				{
					return;
				}

				_whiteBalanceValue = value;
				OnPropertyChanged(nameof(WhiteBalanceValue));
			}
		}

		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				if (value == _isActive)
				{
					return;
				}

				_isActive = value;
				OnPropertyChanged(nameof(IsActive));
			}
		}

		public bool ContainsInScene
		{
			get { return _containsInScene; }
			set
			{
				if (value == _containsInScene)
				{
					return;
				}

				_containsInScene = value;
				OnPropertyChanged(nameof(ContainsInScene));
			}
		}


		public ICommand AddPresetCommand { get; set; }

		public ICommand EditPresetCommand { get; set; }

		public ICommand DeletePresetCommand { get; set; }

		public ICommand ApplyPresetCommand { get; set; }

		public ICommand RewritePresetCommand { get; set; }

		public ICommand CameraStateModeCommand { get; set; }

		public ICommand CameraMoveCommand { get; set; }

		public ICommand CameraZoomCommand { get; set; }

		public ICommand CameraToggleFocusAutoModeCommand { get; set; }

		public ICommand CameraFocusCommand { get; set; }

		public ICommand CameraWhiteBalanceCommand { get; set; }

		public ICommand SelectWhiteBalanceCommand { get; set; }

		public ICommand CameraIrisCommand { get; set; }

		public ICommand CameraShutterCommand { get; set; }

		public ICommand CameraGainCommand { get; set; }

		public ICommand CameraSpeedCommand { get; set; }

		/// <summary>
		/// All mode flags start in Auto until the camera is read. Every camera command's CanExecute
		/// requires DeviceDriver to be set, and the preset commands other than Add need a selected
		/// preset.
		/// </summary>
		protected BasePtzCameraDriverViewModel(PluginConfig plugin_config, DeviceConfig device_config, ModelIdProvider id_provider,
											   Func<Window> get_current_window_func)
		{
			_pluginConfig         = plugin_config;
			_idProvider           = id_provider;
			_getCurrentWindowFunc = get_current_window_func;
			_localCallBackReceiver = new LocalCallBackReceiver();
			_localCallBackReceiver.CallbackReceived += OnCallbackReceived;

			_stateMode         = StateMode.Auto;
			_irisType          = CameraIrisType.Auto;
			_shutterType       = CameraShutterType.Auto;
			_gainType          = CameraGainType.Auto;
			_focusType         = CameraFocusType.Auto;
			_whiteBalanceType  = CameraWhiteBalanceType.Auto;

			DeviceConfig = device_config;

			AddPresetCommand    = new RelayCommand(AddPreset);
			DeletePresetCommand = new RelayCommand(DeletePreset, SomePresetSelected);
			EditPresetCommand   = new RelayCommand(EditPreset, SomePresetSelected);
			ApplyPresetCommand  = new RelayCommand(ApplyPreset, SomePresetSelected);
			RewritePresetCommand = new RelayCommand(SaveStateToPreset, SomePresetSelected);
			// CanExecute also checks the parameter's type, so the cast in Execute only meets
			// values of the expected enum when the binding honours CanExecute.
			CameraStateModeCommand = new RelayCommand(x => ExecuteCameraStateMode((StateMode)x),
													  x => DeviceDriver != null && x is StateMode);
			CameraMoveCommand = new RelayCommand(x => ExecuteCameraMove((CameraMoveType)x),
												 x => DeviceDriver != null && x is CameraMoveType);
			CameraZoomCommand = new RelayCommand(x => ExecuteCameraZoom((CameraZoomType)x),
												 x => DeviceDriver != null && x is CameraZoomType);
			// Sends the opposite of the current flag. For example, while IsFocusAutoMode is true
			// it sends Manual, and the flag flips once ExecuteCameraFocus runs.
			CameraToggleFocusAutoModeCommand = new RelayCommand(() => ExecuteCameraFocus(this.IsFocusAutoMode ? CameraFocusType.Manual : CameraFocusType.Auto), () => DeviceDriver != null);
			CameraFocusCommand = new RelayCommand(x => ExecuteCameraFocus((CameraFocusType)x), x => DeviceDriver != null && x is CameraFocusType);
			CameraSpeedCommand = new RelayCommand(x => ExecuteCameraSetSpeed((CameraEngineType)x), x => DeviceDriver != null && x is CameraEngineType);
			CameraIrisCommand = new RelayCommand(x => ExecuteSetIris((CameraIrisType)x), x => DeviceDriver != null && x is CameraIrisType);
			CameraShutterCommand = new RelayCommand(x => ExecuteSetShutter((CameraShutterType)x), x => DeviceDriver != null && x is CameraShutterType);
			CameraGainCommand = new RelayCommand(x => ExecuteSetGain((CameraGainType)x), x => DeviceDriver != null && x is CameraGainType);
			CameraWhiteBalanceCommand = new RelayCommand(x => ExecuteCameraWhiteBalance((CameraWhiteBalanceType)x), x => DeviceDriver != null && x is CameraWhiteBalanceType);
			// Sends whatever WhiteBalanceType currently holds, unlike the parameterised command,
			// which first decides whether to change it.
			SelectWhiteBalanceCommand = new RelayCommand(ExecuteCameraWhiteBalance, () => DeviceDriver != null);
		}

		/// <summary>
		/// The returned task completes once the background task is scheduled, not once the camera
		/// answers. Any previous session is shut down first, and IsOn stays false until InitDriver
		/// succeeds.
		/// </summary>
		public async Task Connect()
		{
			await Disconnect();

			IsOn = false;

			_cancelTokenSource = new CancellationTokenSource();
			var token = this._cancelTokenSource.Token;

			this._backgroundTask = Task.Run(async () =>
			{
				token.ThrowIfCancellationRequested();

				this.DeviceDriver = DeviceDriverFactory.Build(this.DeviceConfig,
															  this._localCallBackReceiver);

				// Gives the freshly built driver 300 ms before its connection is checked. A
				// cancellation during this wait ends the task with OperationCanceledException.
				await Task.Delay(300, token);

				bool result = this.DeviceDriver?.IsConnected() ?? false;

				// For Visca and TeleView, being connected is not enough: the pan/tilt position
				// must also be readable before the session is treated as live.
				if (result &&
					(this.DeviceConfig.ProtocolType == CameraProtocolType.Visca ||
					 this.DeviceConfig.ProtocolType == CameraProtocolType.TeleView))
				{
					// Assumes the factory returns a ViscaCameraDriver for these protocols. Any
					// other type would throw an InvalidCastException inside the background task.
					result = ((ViscaCameraDriver)this.DeviceDriver).TryGetPanTiltPosition();
				}

				if (result)
				{
					await InitDriver(token);
				}
			},
									 token);
		}

		/// <summary>
		/// Cancels and awaits the running session, then disposes the driver. Exceptions from the
		/// awaited task are swallowed, since cancellation normally ends it with
		/// OperationCanceledException.
		/// </summary>
		private async Task Disconnect()
		{
			if (this._backgroundTask != null)
			{
				try
				{
					this._cancelTokenSource?.Cancel();
					await this._backgroundTask;
				}
				catch
				{
				}
				finally
				{
					// Runs even if awaiting failed, so the next Connect always starts with a fresh
					// token source and no leftover task.
					this._backgroundTask = null;
					this._cancelTokenSource?.Dispose();
					this._cancelTokenSource = null;
				}
			}

			this.DeviceDriver?.Dispose();
			this.DeviceDriver = null;
		}

		/// <summary>
		/// Runs on the background task, so the property notifications raised by the two reads below
		/// come from a worker thread. Only the polling loop marshals IsOn to the dispatcher.
		/// </summary>
		private async Task InitDriver(CancellationToken token)
		{
			IsOn = true;

			this.SetPtzSpeedValues();
			this.SetInitCameraValues();

			await this.BackgroundCheckConnectionTask(token);
		}

		/// <summary>
		/// Checks the connection every 500 ms until cancellation, until the driver is cleared or
		/// until the application is gone. For example, three failed checks followed by a success
		/// reset the count to 0; four failures in a row end the loop with IsOn false and the driver
		/// kept until the next Connect or Disconnect.
		/// </summary>
		private async Task BackgroundCheckConnectionTask(CancellationToken token)
		{
			var errorsInSession = 0;

			while (true)
			{
				token.ThrowIfCancellationRequested();
				await Task.Delay(500, token);

				if (this.DeviceDriver == null)
				{
					throw new OperationCanceledException(token);
				}

				var result = this.DeviceDriver.IsConnected();

				if (Application.Current == null)
				{
					break;
				}

				// IsOn is set on the UI thread and then read back, so the failure counter follows
				// the same value the view shows.
				await Application.Current.Dispatcher.InvokeAsync(() => IsOn = result);

				if (IsOn)
				{
					errorsInSession = 0;
				}
				else if (++errorsInSession >= 4)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Subclasses can override this to read additional or different initial values. The driver
		/// must be set when it is called.
		/// </summary>
		protected virtual void SetInitCameraValues()
		{
			this.IrisValue = this.DeviceDriver.GetCustomValue(CameraEngineType.IrisValue);
			this.ShutterValue = this.DeviceDriver.GetCustomValue(CameraEngineType.ShutterValue);
			this.GainValue = this.DeviceDriver.GetCustomValue(CameraEngineType.GainValue);
			this.WhiteBalanceValue = this.DeviceDriver.GetCustomValue(CameraEngineType.WhiteBalanceValue);
		}

		/// <summary>
		/// Reads the current value and range for each speed and each colour gain. Current values go
		/// straight into the backing fields, so loading them does not trigger ExecuteCameraSetSpeed
		/// or a gain command.
		/// </summary>
		private void SetPtzSpeedValues()
		{
			var pan = this.DeviceDriver.GetEngineValue(CameraEngineType.Pan);
			_panSpeed = pan.Value;
			this.OnPropertyChanged(nameof(PanSpeed));
			PanSpeedMin = pan.Min;
			PanSpeedMax = pan.Max;

			var tilt = this.DeviceDriver.GetEngineValue(CameraEngineType.Tilt);
			_tiltSpeed = tilt.Value;
			this.OnPropertyChanged(nameof(TiltSpeed));
			TiltSpeedMin = tilt.Min;
			TiltSpeedMax = tilt.Max;

			var zoom = this.DeviceDriver.GetEngineValue(CameraEngineType.ZoomSpeed);
			_zoomSpeed = zoom.Value;
			this.OnPropertyChanged(nameof(ZoomSpeed));
			ZoomSpeedMin = zoom.Min;
			ZoomSpeedMax = zoom.Max;

			var focus = this.DeviceDriver.GetEngineValue(CameraEngineType.FocusSpeed);
			_focusSpeed = focus.Value;
			this.OnPropertyChanged(nameof(FocusSpeed));
			FocusSpeedMin = focus.Min;
			FocusSpeedMax = focus.Max;

			var presetSpeed = this.DeviceDriver.GetEngineValue(CameraEngineType.PresetSpeed);
			// Expands the inclusive range into a list. For example, Min 1 and Max 24 give a count
			// of 24 and the values 1 through 24, while Max equal to Min minus one gives an empty
			// list, so IsPresetSpeedEnabled becomes false.
			this.PresetSpeedList = Enumerable.Range(presetSpeed.Min, presetSpeed.Max - presetSpeed.Min + 1).ToList();
			this.OnPropertyChanged(nameof(IsPresetSpeedEnabled));

			var redGain = this.DeviceDriver.GetEngineValue(CameraEngineType.RedGainValue);
			_redGainValue = redGain.Value;
			this.OnPropertyChanged(nameof(RedGainValue));
			RedGainValueMin = redGain.Min;
			RedGainValueMax = redGain.Max;

			var blueGain = this.DeviceDriver.GetEngineValue(CameraEngineType.BlueGainValue);
			_blueGainValue = blueGain.Value;
			this.OnPropertyChanged(nameof(BlueGainValue));
			BlueGainValueMin = blueGain.Min;
			BlueGainValueMax = blueGain.Max;
		}

		/// <summary>
		/// The command goes to the driver on a pool thread, and the flag changes immediately
		/// instead of waiting for the camera's confirmation. Up and Down only step the value; the
		/// displayed IrisValue is refreshed later by the Iris callback.
		/// </summary>
		protected virtual void ExecuteSetIris(CameraIrisType type)
		{
			Task.Run(() =>
			{
				this.DeviceDriver.SetIris(type);
			});

			switch (type)
			{
				case CameraIrisType.Auto:
					IsIrisAutoMode = true;
					break;

				case CameraIrisType.Manual:
					IsIrisAutoMode = false;
					break;

				case CameraIrisType.Up:
				case CameraIrisType.Down:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		protected virtual void ExecuteSetShutter(CameraShutterType type)
		{
			Task.Run(() =>
			{
				this.DeviceDriver.SetShutter(type);
			});

			switch (type)
			{
				case CameraShutterType.Auto:
					IsShutterAutoMode = true;
					break;

				case CameraShutterType.Manual:
					IsShutterAutoMode = false;
					break;

				case CameraShutterType.Up:
				case CameraShutterType.Down:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		protected virtual void ExecuteSetGain(CameraGainType type)
		{
			Task.Run(() =>
			{
				this.DeviceDriver.SetGain(type);
			});

			switch (type)
			{
				case CameraGainType.Auto:
					IsGainAutoMode = true;
					break;

				case CameraGainType.Manual:
					IsGainAutoMode = false;
					break;

				case CameraGainType.Up:
				case CameraGainType.Down:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}

		/// <summary>
		/// None is only passed on to the driver and leaves IsFullAutoMode unchanged.
		/// </summary>
		protected virtual void ExecuteCameraStateMode(StateMode state_mode)
		{
			Task.Run(() => { DeviceDriver.SetStateMode(state_mode); });

			switch (state_mode)
			{
				case StateMode.Auto:
					IsFullAutoMode = true;
					break;

				case StateMode.Manual:
					IsFullAutoMode = false;
					break;

				case StateMode.None:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(state_mode), state_mode, null);
			}
		}

		/// <summary>
		/// Only Pan, Tilt, ZoomSpeed and FocusSpeed map to a stored speed. Any other engine type,
		/// or a stored speed of 0, leaves speed at 0, and nothing is sent.
		/// </summary>
		private void ExecuteCameraSetSpeed(CameraEngineType type)
		{
			int speed = 0;

			switch (type)
			{
				case CameraEngineType.Pan:
					speed = _panSpeed;
					break;

				case CameraEngineType.Tilt:
					speed = _tiltSpeed;
					break;

				case CameraEngineType.ZoomSpeed:
					speed = _zoomSpeed;
					break;

				case CameraEngineType.FocusSpeed:
					speed = _focusSpeed;
					break;
			}

			if (speed == 0)
			{
				return;
			}

			Task.Run(() => { DeviceDriver.SetSpeed(type, speed); });
		}

		private void ExecuteCameraWhiteBalance()
		{
			Task.Run(() => { DeviceDriver.SetWhiteBalance(WhiteBalanceType); });
		}

		/// <summary>
		/// Auto, Indoor and Outdoor are applied directly. Manual is accepted only when switching
		/// from Auto, so choosing Manual while Indoor is active does nothing. High and Low are sent
		/// as steps without changing WhiteBalanceType.
		/// </summary>
		private void ExecuteCameraWhiteBalance(CameraWhiteBalanceType white_balance_type)
		{
			switch (white_balance_type)
			{
				case CameraWhiteBalanceType.Auto:
				case CameraWhiteBalanceType.Indoor:
				case CameraWhiteBalanceType.Outdoor:
					WhiteBalanceType = white_balance_type;
					Task.Run(() => { DeviceDriver.SetWhiteBalance(white_balance_type); });
					break;

				case CameraWhiteBalanceType.Manual:
					if (WhiteBalanceType == CameraWhiteBalanceType.Auto)
					{
						WhiteBalanceType = white_balance_type;
						Task.Run(() => { DeviceDriver.SetWhiteBalance(white_balance_type); });
					}
					break;

				case CameraWhiteBalanceType.High:
				case CameraWhiteBalanceType.Low:
					Task.Run(() => { DeviceDriver.SetWhiteBalance(white_balance_type); });
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(white_balance_type), white_balance_type, null);
			}
		}

		private void ExecuteRedGain()
		{
			Task.Run(() => { DeviceDriver.SetRedGain(RedGainValue); });
		}

		private void ExecuteBlueGain()
		{
			Task.Run(() => { DeviceDriver.SetBlueGain(BlueGainValue); });
		}

		/// <summary>
		/// Move and zoom commands are sent as received, and no view state changes here.
		/// </summary>
		private void ExecuteCameraMove(CameraMoveType move_type) { Task.Run(() => { DeviceDriver.MoveDevice(move_type); }); }

		private void ExecuteCameraZoom(CameraZoomType zoom_type) { Task.Run(() => { DeviceDriver.Zoom(zoom_type); }); }

		private void ExecuteCameraFocus(CameraFocusType focus_type)
		{
			Task.Run(() => { this.DeviceDriver.SetFocus(focus_type); });

			switch (focus_type)
			{
				case CameraFocusType.Auto:
					IsFocusAutoMode = true;
					break;

				case CameraFocusType.Manual:
					IsFocusAutoMode = false;
					break;

				case CameraFocusType.None:
				case CameraFocusType.Up:
				case CameraFocusType.Down:
				case CameraFocusType.Stop:
					break;

				default:
					throw new ArgumentOutOfRangeException(nameof(focus_type), focus_type, null);
			}
		}

		/// <summary>
		/// The name dialog proposes the current local date and time and rejects blank names. The
		/// driver is asked to store the camera's current state into the new preset on a pool
		/// thread, while the name is assigned and the preset is added and selected on the calling
		/// thread without waiting for that save.
		/// </summary>
		protected virtual void AddPreset()
		{
			var preset_name_window =
				new StringEditDialogViewModel(Resources.AddCameraPreset, DateTime.Now.ToString("G"), Resources.NameDD,
											  s => !string.IsNullOrWhiteSpace(s));
			var res = VisualRadioDialogManager.ShowDialog(preset_name_window, this._getCurrentWindowFunc.Invoke(), false);

			if (res != true)
			{
				return;
			}

			var new_preset = new DevicePresetConfig();
			new_preset.Id = this._idProvider.GenerateId(new_preset);
			new_preset.Preset = DevicePresetFactory.Build(this.DeviceConfig);

			var _ = Task.Run(() => { this.DeviceDriver.SavePreset(new_preset.Preset); });
			new_preset.Preset.Name = preset_name_window.Value;

			this.DeviceConfig.Presets.Add(new_preset);
			SelectedPreset = new_preset;
		}

		/// <summary>
		/// Relies on SelectedPreset being non-null, which EditPresetCommand's CanExecute enforces.
		/// Raising "NameView" lets views bound to the preset's display name refresh after the
		/// rename.
		/// </summary>
		protected virtual void EditPreset()
		{
			var edit_window = new StringEditDialogViewModel(Resources.EditCameraPreset, SelectedPreset.Preset.Name, Resources.NameDD,
															s => !string.IsNullOrWhiteSpace(s));
			var res = VisualRadioDialogManager.ShowDialog(edit_window, this._getCurrentWindowFunc.Invoke(), false);

			if (res != true)
			{
				return;
			}

			SelectedPreset.Preset.Name = edit_window.Value;
			SelectedPreset.ManualFirePropertyChanged("NameView");
		}

		/// <summary>
		/// Deletion passes up to three confirmations: one if the preset is used in scenes, one if
		/// it is used in external actions, and a final yes/no. Only that last confirmation removes
		/// it from the config and clears the selection.
		/// </summary>
		private void DeletePreset()
		{
			var i = SelectedPreset;

			if ((i == null) || !DeviceConfig.Presets.Contains(i))
			{
				return;
			}

			if (!MessageBoxHelper.AskToContinueIfErrors(Resources.ThisPresetIsUsedInScenesDD, _pluginConfig.GetRelationScenes(i)))
			{
				return;
			}

			if (!MessageBoxHelper.AskToContinueIfErrors(Resources.ThisPresetIsUsedInExternalActionsDD, _pluginConfig.GetRelationExternalActions(i)))
			{
				return;
			}

			MessageBoxHelper.AskToExecuteAction(Resources.DeletePresetQuestion,
												() =>
												{
													DeviceConfig.Presets.Remove(i);
													SelectedPreset = null;
												});
		}

		private bool SomePresetSelected() => SelectedPreset != null;

		/// <summary>
		/// Runs synchronously on the caller's thread, unlike the camera commands that go through
		/// Task.Run.
		/// </summary>
		private void ApplyPreset()
		{
			this.DeviceDriver?.ApplyPreset(SelectedPreset.Preset);
		}

		private void SaveStateToPreset()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			// The driver call runs only if the user confirms, and it overwrites the selected
			// preset with the camera's current state.
			MessageBoxHelper.AskToExecuteAction(Resources.SaveCurrentStateToPresetQuestion,
												() => this.DeviceDriver.SavePreset(SelectedPreset.Preset));
		}

		/// <summary>
		/// An async void event handler fed by the driver. Only successfully completed commands are
		/// handled, and a 300 ms pause comes before the camera is read back.
		/// </summary>
		protected virtual async void OnCallbackReceived(object sender, CmdResult e)
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			if (e.DeviceCommandResult != DeviceCommandResult.CommandComplete)
			{
				return;
			}

			await Task.Delay(300);

			switch (e.DeviceCommand)
			{
				// Applying a camera or preset setting can change everything, so the state cache is
				// prepared and the whole view is refreshed, speed ranges included.
				case DeviceCommand.SetCamera:
				case DeviceCommand.SetPreset:
					this.DeviceDriver?.PrepareStateCache();
					this.UpdateFullPreset();
					break;

				case DeviceCommand.StateMode:
					this.DeviceDriver?.PrepareStateCache();
					this.UpdateStateMode();
					break;

				// Focus, gain and colour-gain refreshes read without preparing the state cache
				// first, unlike state mode, iris and shutter.
				case DeviceCommand.Focus:
					this.UpdateFocusState();
					break;

				case DeviceCommand.Iris:
					this.DeviceDriver?.PrepareStateCache();
					this.UpdateIrisState();
					break;

				case DeviceCommand.Shutter:
					this.DeviceDriver?.PrepareStateCache();
					this.UpdateShutterState();
					break;

				case DeviceCommand.Gain:
					this.UpdateGainState();
					break;

				case DeviceCommand.WhiteBalance:
					this.UpdateWhiteBalanceState();
					break;

				case DeviceCommand.RedGain:
					this.UpdateRedGainState();
					break;

				case DeviceCommand.BlueGain:
					this.UpdateBlueGainState();
					break;

				case DeviceCommand.Undefined:
				case DeviceCommand.Power:
				case DeviceCommand.Move:
				case DeviceCommand.Zoom:
				case DeviceCommand.BLC:
				case DeviceCommand.StorePreset:
				case DeviceCommand.InCtlA:
				case DeviceCommand.InCtlB:
				case DeviceCommand.PanSpeed:
				case DeviceCommand.TiltSpeed:
				case DeviceCommand.ZoomSpeed:
				case DeviceCommand.FocusSpeed:
				case DeviceCommand.PresetSpeed:
				case DeviceCommand.Home:
				case DeviceCommand.RefreshCameraList:
				case DeviceCommand.RefreshPresetsList:
					break;

				default:
					throw new ArgumentOutOfRangeException();
			}

			// Released after every case that leaves the switch normally, including those that
			// never prepared the cache.
			this.DeviceDriver?.ReleaseStateCache();
		}

		/// <summary>
		/// Red and blue gains are refreshed only indirectly, through UpdateWhiteBalanceState when
		/// the balance is Manual.
		/// </summary>
		protected virtual void UpdateFullPreset()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.UpdateStateMode();
			this.UpdateFocusState();
			this.UpdateIrisState();
			this.UpdateShutterState();
			this.UpdateGainState();
			this.UpdateWhiteBalanceState();
			this.SetPtzSpeedValues();
		}

		protected virtual void UpdateStateMode()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			var newValue = this.DeviceDriver.GetStateMode();
			this.IsFullAutoMode = newValue == StateMode.Auto;
		}

		private void UpdateFocusState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.IsFocusAutoMode = this.DeviceDriver.GetFocus() == CameraFocusType.Auto;
		}

		protected virtual void UpdateIrisState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.IsIrisAutoMode = this.DeviceDriver.GetIris() == CameraIrisType.Auto;
			this.IrisValue = this.DeviceDriver.GetCustomValue(CameraEngineType.IrisValue);
		}

		protected virtual void UpdateShutterState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.IsShutterAutoMode = this.DeviceDriver.GetShutter() == CameraShutterType.Auto;
			this.ShutterValue = this.DeviceDriver.GetCustomValue(CameraEngineType.ShutterValue);
		}

		protected void UpdateGainState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.IsGainAutoMode = this.DeviceDriver.GetGain() == CameraGainType.Auto;
			this.GainValue = this.DeviceDriver.GetCustomValue(CameraEngineType.GainValue);
		}

		protected void UpdateWhiteBalanceState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			this.WhiteBalanceType = this.DeviceDriver.GetWhiteBalance();
			this.WhiteBalanceValue = this.DeviceDriver.GetCustomValue(CameraEngineType.WhiteBalanceValue);

			// The colour gains are read only in Manual white balance. In any other mode the last
			// known gain values stay on screen.
			if (WhiteBalanceType != CameraWhiteBalanceType.Manual)
			{
				return;
			}

			UpdateRedGainState();
			UpdateBlueGainState();
		}

		private void UpdateRedGainState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			// The backing field is written directly so that refreshing from the camera does not
			// send SetRedGain back to it.
			_redGainValue = this.DeviceDriver.GetRedGain();
			OnPropertyChanged(nameof(RedGainValue));
		}


		private void UpdateBlueGainState()
		{
			if (this.DeviceDriver == null)
			{
				return;
			}

			_blueGainValue = this.DeviceDriver.GetBlueGain();
			OnPropertyChanged(nameof(BlueGainValue));
		}

		/// <summary>
		/// Unsubscribes first so that callbacks arriving during shutdown are not handled. The
		/// disconnect runs fire-and-forget, so this method returns before the driver is actually
		/// disposed.
		/// </summary>
		public void Dispose()
		{
			this._localCallBackReceiver.CallbackReceived -= OnCallbackReceived;

			var _ = Task.Run(async () =>
			{
				await Disconnect();
			});
		}
	}
}
