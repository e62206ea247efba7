/*
 * Adapts a camera reached over HTTP to the plugin's device-driver and preset interfaces. Host
 * commands become button events, pan/tilt, zoom and preset requests on a ViscaJvcCameraManager.
 * Successes are reported back asynchronously through the ICallbackReceived given at construction.
 * Speeds live in a ViscaJvcCameraConfig: SetSpeed and SelectPreset overwrite it, and movement,
 * zoom, focus steps and SavePreset read it. Status getters either query the camera's full status
 * on each call or, between PrepareStateCache and ReleaseStateCache, read a snapshot held in
 * ViscaJvcCameraState. Presets are persisted by a CameraPresetManager keyed on the camera id,
 * while the camera itself stores each position under the preset's CameraPresetId.
 */
namespace Solrovan.ManCamSystem.Objects.Driver.ViscaJvc
{
    using Solrovan.Plugins;

    using Newtonsoft.Json.Linq;

    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Represents a ViscaJVC camera driver for managing and controlling a ViscaJVC-compatible camera device.
    /// </summary>
    /// <remarks>The ViscaJvcCameraDriver class provides methods to interact with a camera using the ViscaJVC
    /// protocol. It supports operations such as preset management, movement, zoom, focus, exposure, and white balance
    /// adjustments. The driver should be disposed of properly to release resources when no longer needed.</remarks>
    public class ViscaJvcCameraDriver : IDeviceDriver, IDeviceDriverPreset, IDisposable
    {
        #region variables

        /// <summary>
        /// The single camera this driver exposes; GetDevices and GetActiveCamera both hand out this
        /// same instance.
        /// </summary>
        readonly Camera _camera;
        /// <summary>
        /// Snapshot filled by UpdateState. The status getters read it only while
        /// _useCameraStateCache is true, but GetCustomValue reads it at any time, so its values
        /// date from the last successful snapshot and are null before the first one.
        /// </summary>
        private readonly ViscaJvcCameraState _cameraState = new ViscaJvcCameraState();
        /// <summary>
        /// Current speeds, starting at the config defaults and shared by movement, zoom, focus
        /// steps and the preset code.
        /// </summary>
        private readonly ViscaJvcCameraConfig _cameraConfig = new ViscaJvcCameraConfig();
        private readonly VideoDevice _deviceSettings;
        readonly ICallbackReceived _callbackReceived;
        private readonly CameraPresetManager<ViscaJvcPreset> _presetManager;
        private readonly ViscaJvcCameraManager _manager;
        /// <summary>
        /// True between PrepareStateCache and ReleaseStateCache. While true, GetPowerState,
        /// GetStateMode and the iris, shutter, gain, focus and white-balance getters read
        /// _cameraState instead of sending a live GetCamStatus request.
        /// </summary>
        private bool _useCameraStateCache;

        #endregion // variables

        #region constructor

        /// <summary>
        /// Builds the Camera from the device settings, with DriverId set equal to the unique id. It
        /// then creates the HTTP manager for the configured address and port and loads stored
        /// presets at once, so preset queries work before any RefreshPresetList.
        /// </summary>
        public ViscaJvcCameraDriver(IPluginSite plug_site, ICallbackReceived callback, VideoDevice device_settings)
        {
            _callbackReceived = callback;
            _deviceSettings = device_settings;

            _camera = new Camera();
            _camera.Id = device_settings.UniqId;
            _camera.DriverId = _camera.Id;
            _camera.Name = device_settings.Name;
            _camera.CameraType = device_settings.ProtocolType;

            _manager = new ViscaJvcCameraManager(
                device_settings.IpAddress,
                device_settings.Port,
                "jvc",
                "0000"
            );

            _presetManager = new CameraPresetManager<ViscaJvcPreset>(_camera.Id);
            _presetManager.LoadPresets();
        }

        #endregion // constructor

        #region Presets

        /// <summary>
        /// The limit comes from the preset manager, not from the camera.
        /// </summary>
        public int GetMaxAvailablePresets()
        {
            return _presetManager.MaxAvailablePresets;
        }

        public IDevicePreset[] GetDevicePresets()
        {
            return _presetManager.Presets.ToArray();
        }

        public IDevicePreset[] GetAllDevicePresets()
        {
            // Nothing is filtered out in this driver, so the full list equals GetDevicePresets.
            return GetDevicePresets();
        }

        public void SelectPreset(IDevicePreset dev_preset)
        {
            // The cast sits outside the try, so a preset of any other type throws
            // InvalidCastException to the caller before any speed changes.
            var preset = (ViscaJvcPreset)dev_preset;

            try
            {
                // Speeds are copied before the move request, so later manual moves, zooms and
                // focus steps use this preset's speeds even if the move itself fails.
                _cameraConfig.PanSpeed = preset.PanSpeed;
                _cameraConfig.TiltSpeed = preset.TiltSpeed;
                _cameraConfig.ZoomSpeed = preset.ZoomSpeed;
                _cameraConfig.FocusSpeed = preset.FocusSpeed;

                // Asks the camera to go to its own stored slot CameraPresetId; the boolean result
                // is not checked.
                _manager.SetPtzPreset(ViscaJvcCameraManager.SetPtzPresetOperation.Move, preset.CameraPresetId);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // Both completions are sent whatever happened above, including when the camera
            // rejected the move or an exception was caught.
            this.SendCallbackResult(new CmdResult(DeviceCommand.SetPreset, DeviceCommandResult.CommandComplete));
            this.SendCallbackResult(new CmdResult(DeviceCommand.SetCamera, DeviceCommandResult.CommandComplete));
        }

        public void SelectPresetById(string preset_id)
        {
            // Matches on the preset's Id string; an unknown id returns without a request or a
            // callback.
            var dev_preset = _presetManager.Presets.Find(x => x.Id == preset_id);

            if (dev_preset == null)
            {
                return;
            }

            this.SelectPreset(dev_preset);
        }

        public void SavePreset(IDevicePreset dev_preset)
        {
            // Same cast rule as SelectPreset: a preset of another type throws before anything is
            // saved.
            var app_preset = (ViscaJvcPreset)dev_preset;
            app_preset.ScheduleId = Convert.ToInt32(_deviceSettings.ScheduleId);

            // Refreshes the _cameraState snapshot. If the status request fails, the old snapshot
            // is kept and saving continues.
            UpdateState();

            try
            {
                // The preset records the speeds in effect now, so selecting it later restores them
                // through SelectPreset.
                app_preset.PanSpeed = _cameraConfig.PanSpeed;
                app_preset.TiltSpeed = _cameraConfig.TiltSpeed;
                app_preset.ZoomSpeed = _cameraConfig.ZoomSpeed;
                app_preset.FocusSpeed = _cameraConfig.FocusSpeed;

                // Operation Set makes the camera store its current position under CameraPresetId;
                // the result is not checked.
                _manager.SetPtzPreset(ViscaJvcCameraManager.SetPtzPresetOperation.Set, app_preset.CameraPresetId);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // The preset is persisted locally even if the camera rejected Set. RefreshPresetList
            // then reloads the list and sends a RefreshPresetsList completion.
            _presetManager.UpdatePreset(app_preset);
            this.RefreshPresetList();
        }

        public void RemovePreset(IDevicePreset preset)
        {
            // Acts only on the local store; no request is sent to the camera here.
            _presetManager.RemovePreset(preset);
            this.RefreshPresetList();
        }

        public void RefreshPresetList()
        {
            // Reloads through the preset manager and then always reports RefreshPresetsList
            // completion. SavePreset, RemovePreset and ClearAllPresets all end by calling this.
            _presetManager.LoadPresets();
            this.SendCallbackResult(new CmdResult(DeviceCommand.RefreshPresetsList, DeviceCommandResult.CommandComplete));
        }

        public void ClearAllPresets()
        {
            _presetManager.ClearAll();
            this.RefreshPresetList();
        }

        #endregion // Presets

        /// <summary>
        /// Releases the preset manager, which is the only resource this method touches.
        /// </summary>
        public void Dispose()
        {
            _presetManager.Dispose();
        }

        #region ICameraDriver Members

        public ICamera[] GetDevices()
        {
            // Exactly one device: the camera built in the constructor.
            return new ICamera[] { _camera };
        }

        public void RefreshDevicesList()
        {
            // With a single fixed camera there is nothing to reload, so completion is reported
            // straight away.
            this.SendCallbackResult(new CmdResult(DeviceCommand.RefreshCameraList, DeviceCommandResult.CommandComplete));
        }

        public ICamera GetActiveCamera()
        {
            return _camera;
        }

        public State GetPowerState()
        {
            string cameraStatus;
            // With the cache on, the value comes from the last snapshot. If no snapshot ever
            // succeeded it is null, and the switch below falls through to State.None.
            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.CameraStatus;
            }
            else
            {
                // A failed status request is reported as State.None rather than as off.
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return State.None;
                }

                cameraStatus = (string)cameraData["Camera"]["Status"];
            }

            // NoCard, RecPause and Rec all count as on, while Standby and Stop count as off. Any
            // other string gives State.None.
            switch (cameraStatus)
            {
                case "NoCard":
                case "RecPause":
                case "Rec":
                    return State.On;
                case "Standby":
                case "Stop":
                    return State.Off;
                default:
                    return State.None;
            }
        }

        /// <summary>
        /// Does nothing and sends no callback, so callers receive no completion for power commands.
        /// </summary>
        public void SetPower(State power)
        {
            // Not supported
        }

        /// <summary>
        /// The argument is ignored because there is only one camera; completion is always reported.
        /// </summary>
        public void SetActiveCamera(ICamera device)
        {
            this.SendCallbackResult(new CmdResult(DeviceCommand.SetCamera, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// Stores the speed without a range check, and the value is sent as-is on the next matching
        /// command. Zoom and ZoomSpeed share one setting, as do Focus and FocusSpeed; other engine
        /// types are ignored.
        /// </summary>
        public void SetSpeed(CameraEngineType engine_type, int speed)
        {
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                    _cameraConfig.PanSpeed = speed;
                    break;
                case CameraEngineType.Tilt:
                    _cameraConfig.TiltSpeed = speed;
                    break;
                case CameraEngineType.Zoom:
                case CameraEngineType.ZoomSpeed:
                    _cameraConfig.ZoomSpeed = speed;
                    break;
                case CameraEngineType.Focus:
                case CameraEngineType.FocusSpeed:
                    _cameraConfig.FocusSpeed = speed;
                    break;
            }
        }

        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            // Pan and tilt report the constants 1 and 30, zoom 1 and 8, and focus 1 and 3, each
            // with the current speed. Any other type gets all zeros. The config defaults 30, 30, 8
            // and 2 lie within these pairs.
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                    return new EngineValue(1, 30, _cameraConfig.PanSpeed);
                case CameraEngineType.Tilt:
                    return new EngineValue(1, 30, _cameraConfig.TiltSpeed);
                case CameraEngineType.Zoom:
                case CameraEngineType.ZoomSpeed:
                    return new EngineValue(1, 8, _cameraConfig.ZoomSpeed);
                case CameraEngineType.Focus:
                case CameraEngineType.FocusSpeed:
                    return new EngineValue(1, 3, _cameraConfig.FocusSpeed);
                default:
                    return new EngineValue(0, 0, 0);
            }
        }

        public string GetCustomValue(CameraEngineType engine_type)
        {
            // Reads the snapshot whether or not caching is on, so values are null before the first
            // UpdateState. Unrecognised types return "-", and white balance reports the red paint
            // value.
            switch (engine_type)
            {
                case CameraEngineType.Shutter:
                    return _cameraState.ShutterValue;
                case CameraEngineType.Iris:
                case CameraEngineType.IrisValue:
                    return _cameraState.IrisValue;
                case CameraEngineType.WhiteBalance:
                    return _cameraState.WhiteBalancePaintRLetter;
                case CameraEngineType.Gain:
                    return _cameraState.GainValue;
                default:
                    return "-";
            }
        }

        public void Zoom(CameraZoomType zoom_type)
        {
            // Any zoom type other than In or Out leaves Stop, which is how a running zoom is
            // ended. In maps to Tele and Out to Wide.
            var direction = ViscaJvcCameraManager.ZoomDirection.Stop;

            switch (zoom_type)
            {
                case CameraZoomType.In:
                    direction = ViscaJvcCameraManager.ZoomDirection.Tele;
                    break;
                case CameraZoomType.Out:
                    direction = ViscaJvcCameraManager.ZoomDirection.Wide;
                    break;
            }

            // The speed is read from the config on each call. For example, after SetSpeed(Zoom,
            // 5), a zoom-in sends Direction "Tele" with Speed 5.
            var result = _manager.ZoomSwitchOperation(direction, _cameraConfig.ZoomSpeed);

            // Only success is reported; a failed request sends no callback at all.
            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Zoom, DeviceCommandResult.CommandComplete));
            }
        }

        public void MoveDevice(CameraMoveType move_type)
        {
            // Each direction drives one axis and sends Stop for the other; for example, Left sends
            // PanDirection Left with the pan speed and TiltDirection Stop. Home sets both axes to
            // Home, and any other move type leaves both at Stop, which halts motion.
            var panDirection = ViscaJvcCameraManager.PanDirection.Stop;
            var tiltDirection = ViscaJvcCameraManager.TiltDirection.Stop;

            switch (move_type)
            {
                case CameraMoveType.Up:
                    tiltDirection = ViscaJvcCameraManager.TiltDirection.Up;
                    break;
                case CameraMoveType.Down:
                    tiltDirection = ViscaJvcCameraManager.TiltDirection.Down;
                    break;
                case CameraMoveType.Left:
                    panDirection = ViscaJvcCameraManager.PanDirection.Left;
                    break;
                case CameraMoveType.Right:
                    panDirection = ViscaJvcCameraManager.PanDirection.Right;
                    break;
                case CameraMoveType.Home:
                    tiltDirection = ViscaJvcCameraManager.TiltDirection.Home;
                    panDirection = ViscaJvcCameraManager.PanDirection.Home;
                    break;
            }

            // Both positions are 0 because no direction chosen here is Position. Both speeds
            // always come from the config.
            var result = _manager.SetPanTiltControl(
                panDirection, 0, _cameraConfig.PanSpeed, tiltDirection, 0, _cameraConfig.TiltSpeed
            );

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
            }
        }

        public void SetStateMode(StateMode state_mode)
        {
            string exposureStatus;

            // Auto and Manual map to the Exposure button of the same name. Other modes return
            // without a request or a callback.
            switch (state_mode)
            {
                case StateMode.Auto:
                    exposureStatus = "Auto";
                    break;
                case StateMode.Manual:
                    exposureStatus = "Manual";
                    break;
                default:
                    return;
            }

            var result = _manager.SetWebButtonEvent("Exposure", exposureStatus);

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        public StateMode GetStateMode()
        {
            string exposureStatus;

            if (_useCameraStateCache)
            {
                exposureStatus = _cameraState.ExposureStatus;
            }
            else
            {
                // A failed live query gives StateMode.None.
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return StateMode.None;
                }

                exposureStatus = (string)cameraData["Exposure"]["Status"];
            }

            // Only the exact string "Auto" counts as automatic. Anything else, such as
            // IrisPriority or a null cached value, is reported as Manual.
            if (exposureStatus == "Auto")
            {
                return StateMode.Auto;
            }

            return StateMode.Manual;
        }

        public void SetIris(CameraIrisType iris_type)
        {
            string kind, button;

            // Up and Down press the Iris buttons Open1 and Close1. Auto and Manual instead switch
            // the whole exposure mode, with Manual selecting IrisPriority.
            switch (iris_type)
            {
                case CameraIrisType.Up:
                    kind = "Iris";
                    button = "Open1";
                    break;
                case CameraIrisType.Down:
                    kind = "Iris";
                    button = "Close1";
                    break;
                case CameraIrisType.Auto:
                    kind = "Exposure";
                    button = "Auto";
                    break;
                case CameraIrisType.Manual:
                    kind = "Exposure";
                    button = "IrisPriority";
                    break;
                default:
                    return;
            }

            var result = _manager.SetWebButtonEvent(kind, button);

            // Both Iris and StateMode completions are sent because the exposure mode may have
            // changed as well.
            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Iris, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraIrisType GetIris()
        {
            string exposureStatus;

            if (_useCameraStateCache)
            {
                exposureStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    // A failed live query reads as Manual.
                    return CameraIrisType.Manual;
                }

                exposureStatus = (string)cameraData["Exposure"]["Status"];
            }

            // Iris priority and full manual exposure count as manual iris. Every other status
            // reads as Auto, including ShutterPriority and a null cached value.
            if (exposureStatus == "IrisPriority" || exposureStatus == "Manual")
            {
                return CameraIrisType.Manual;
            }

            return CameraIrisType.Auto;
        }

        public void SetShutter(CameraShutterType shutter_type)
        {
            string kind, button;

            // Mirrors SetIris for the shutter: Faster and Slower step it, Auto restores auto
            // exposure, and Manual selects ShutterPriority.
            switch (shutter_type)
            {
                case CameraShutterType.Up:
                    kind = "Shutter";
                    button = "Faster";
                    break;
                case CameraShutterType.Down:
                    kind = "Shutter";
                    button = "Slower";
                    break;
                case CameraShutterType.Auto:
                    kind = "Exposure";
                    button = "Auto";
                    break;
                case CameraShutterType.Manual:
                    kind = "Exposure";
                    button = "ShutterPriority";
                    break;
                default:
                    return;
            }

            var result = _manager.SetWebButtonEvent(kind, button);

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Shutter, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraShutterType GetShutter()
        {
            string exposureStatus;

            if (_useCameraStateCache)
            {
                exposureStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return CameraShutterType.Manual;
                }

                exposureStatus = (string)cameraData["Exposure"]["Status"];
            }

            // Same rule as GetIris, with ShutterPriority in place of IrisPriority, so iris
            // priority reads as Auto here.
            if (exposureStatus == "ShutterPriority" || exposureStatus == "Manual")
            {
                return CameraShutterType.Manual;
            }

            return CameraShutterType.Auto;
        }

        public void SetGain(CameraGainType gain_type)
        {
            string kind, button;

            // Gain has no priority mode of its own, so Manual selects fully manual exposure.
            switch (gain_type)
            {
                case CameraGainType.Up:
                    kind = "Gain";
                    button = "Up1";
                    break;
                case CameraGainType.Down:
                    kind = "Gain";
                    button = "Down1";
                    break;
                case CameraGainType.Auto:
                    kind = "Exposure";
                    button = "Auto";
                    break;
                case CameraGainType.Manual:
                    kind = "Exposure";
                    button = "Manual";
                    break;
                default:
                    return;
            }

            var result = _manager.SetWebButtonEvent(kind, button);

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Gain, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraGainType GetGain()
        {
            string exposureStatus;

            if (_useCameraStateCache)
            {
                exposureStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return CameraGainType.Manual;
                }

                exposureStatus = (string)cameraData["Exposure"]["Status"];
            }

            // Only full manual exposure counts as manual gain; IrisPriority and ShutterPriority
            // read as Auto.
            if (exposureStatus == "Manual")
            {
                return CameraGainType.Manual;
            }

            return CameraGainType.Auto;
        }

        public void SetFocus(CameraFocusType focus_type)
        {
            string focusStatus;

            // Up and Down append the configured focus speed to Far or Near; the default speed 2
            // gives "Far2" or "Near2". Auto, Manual and Stop are sent by name. Unknown types get a
            // CommandNotFound result instead of being ignored silently.
            switch (focus_type)
            {
                case CameraFocusType.Auto:
                    focusStatus = "Auto";
                    break;
                case CameraFocusType.Manual:
                    focusStatus = "Manual";
                    break;
                case CameraFocusType.Stop:
                    focusStatus = "Stop";
                    break;
                case CameraFocusType.Up:
                    focusStatus = "Far" + _cameraConfig.FocusSpeed.ToString();
                    break;
                case CameraFocusType.Down:
                    focusStatus = "Near" + _cameraConfig.FocusSpeed.ToString();
                    break;
                default:
                    SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandNotFound));
                    return;
            }

            var result = _manager.SetWebButtonEvent("Focus", focusStatus);

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraFocusType GetFocus()
        {
            string focusStatus;

            if (_useCameraStateCache)
            {
                focusStatus = _cameraState.FocusStatus;
            }
            else
            {
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return CameraFocusType.Manual;
                }

                focusStatus = (string)cameraData["Focus"]["Status"];
            }

            // Only "Auto" maps to Auto. Manual, MFOnePush, any other value and null all map to
            // Manual, as does a failed live query.
            switch (focusStatus)
            {
                case "Auto":
                    return CameraFocusType.Auto;
                case "Manual":
                case "MFOnePush":
                    return CameraFocusType.Manual;
                default:
                    return CameraFocusType.Manual;
            }
        }

        public void SetWhiteBalance(CameraWhiteBalanceType wb_type)
        {
            string whbKind;

            // The preset temperatures and Manual share the common request at the end. Auto, High
            // and Low each send their own buttons and return early.
            switch (wb_type)
            {
                case CameraWhiteBalanceType.P3200K:
                    whbKind = "3200K";
                    break;
                case CameraWhiteBalanceType.P5600K:
                    whbKind = "5600K";
                    break;
                case CameraWhiteBalanceType.Manual:
                    whbKind = "Manual";
                    break;
                // Auto first selects Awb and then presses Adjust. Completion depends only on the
                // Awb step, and Adjust is sent whether or not Awb succeeded, with its result not
                // checked.
                case CameraWhiteBalanceType.Auto:
                    {
                        // Step1
                        var awbSelected = _manager.SetWebButtonEvent("Whb", "Awb");
                        if (awbSelected)
                        {
                            SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                        }

                        // Step2
                        _manager.SetWebButtonEvent("Whb", "Adjust");

                        return;
                    }
                // High sends WhPaintRP and Low sends WhPaintRM. GetCustomValue shows the resulting
                // red paint value once a snapshot has been taken.
                case CameraWhiteBalanceType.High:
                    {
                        var redPaintRaised = _manager.SetWebButtonEvent("Whb", "WhPaintRP");
                        if (redPaintRaised)
                        {
                            SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                        }

                        return;
                    }
                case CameraWhiteBalanceType.Low:
                    {
                        var redPaintLowered = _manager.SetWebButtonEvent("Whb", "WhPaintRM");
                        if (redPaintLowered)
                        {
                            SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                        }

                        return;
                    }
                default:
                    return;
            }

            var result = _manager.SetWebButtonEvent("Whb", whbKind);

            if (result)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraWhiteBalanceType GetWhiteBalance()
        {
            string whbStatus;

            if (_useCameraStateCache)
            {
                whbStatus = _cameraState.WhiteBalanceStatus;
            }
            else
            {
                if (_manager.GetCameraStatus(out var cameraData) == false)
                {
                    return CameraWhiteBalanceType.Manual;
                }

                whbStatus = (string)cameraData["Whb"]["Status"];
            }

            // Awb reads as Auto. Faw, OnePush, and any unknown or null status fall back to Manual,
            // as does a failed live query.
            switch (whbStatus)
            {
                case "Awb":
                    return CameraWhiteBalanceType.Auto;
                case "Manual":
                    return CameraWhiteBalanceType.Manual;
                case "3200K":
                    return CameraWhiteBalanceType.P3200K;
                case "5600K":
                    return CameraWhiteBalanceType.P5600K;
                case "Faw":
                case "OnePush":
                default:
                    return CameraWhiteBalanceType.Manual;
            }
        }

        /// <summary>
        /// This and the three following methods are empty: they send no request and no callback.
        /// </summary>
        public void CheckState()
        {
        }

        public void ResetCamerasState()
        {
        }

        public void CallbackSubscribe()
        {
        }

        public void CallbackUnsubscribe()
        {
        }

        public void PrepareStateCache()
        {
            // Takes one snapshot and then turns the cache on, so a batch of getter calls costs a
            // single status request. If the snapshot fails, the cache is still turned on and the
            // getters read the previous snapshot, or null.
            this.UpdateState();
            _useCameraStateCache = true;
        }

        public void ReleaseStateCache()
        {
            // From here on each getter sends its own GetCamStatus again. The snapshot is kept, and
            // GetCustomValue goes on reading it.
            _useCameraStateCache = false;
        }

        #endregion // ICameraDriver Members

        private void SendCallbackResult(CmdResult cmd_result)
        {
            // Runs the receiver on the thread pool via Task.Run, so callers never wait on it. Two
            // results sent in a row, such as Iris then StateMode, can therefore arrive in either
            // order or at the same time. An exception from the receiver stays inside the discarded
            // task.
            Task.Run(() => _callbackReceived.CallbackReceivedData(cmd_result));
        }

        private void UpdateState()
        {
            // A failed request leaves every field unchanged.
            if (_manager.GetCameraStatus(out var cameraData) == false)
            {
                return;
            }

            // Fields are copied in order. A missing section or a value int.Parse cannot read
            // throws partway through, and the fields already copied keep their new values.
            _cameraState.CameraStatus = (string)cameraData["Camera"]["Status"];
            _cameraState.ZoomPosition = int.Parse((string)cameraData["Zoom"]["Position"]);
            _cameraState.FocusValue = int.Parse((string)cameraData["Focus"]["Value"]);
            _cameraState.IrisValue = (string)cameraData["Iris"]["Value"];
            _cameraState.ShutterValue = (string)cameraData["Shutter"]["Value"];
            _cameraState.GainValue = (string)cameraData["Gain"]["Value"];
            // WhiteBalanceValue and WhiteBalanceStatus both come from Whb Status, so they always
            // match after a snapshot.
            _cameraState.WhiteBalanceValue = (string)cameraData["Whb"]["Status"];
            _cameraState.FocusStatus = (string)cameraData["Focus"]["Status"];
            _cameraState.ExposureStatus = (string)cameraData["Exposure"]["Status"];
            _cameraState.WhiteBalanceStatus = (string)cameraData["Whb"]["Status"];
            _cameraState.WhiteBalancePaintRLetter = (string)cameraData["Whb"]["WhPRValue"];
            _cameraState.WhiteBalancePaintBLetter = (string)cameraData["Whb"]["WhPBValue"];
        }
    }
}
