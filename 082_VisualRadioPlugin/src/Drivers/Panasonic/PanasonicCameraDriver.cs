/*
 * Drives a Panasonic camera by turning each IDeviceDriver request into a PanasonicCommand, sending
 * it through IHttpExplorer and reporting the outcome through ICallbackReceived. A null or empty
 * reply is treated as failure throughout; in most public setters failure produces a
 * device-disabled callback and any other reply produces a complete callback. The mode and position
 * getters query the camera on every call. The Try* helpers also copy what they read or set into
 * the shared PanasonicCamera object, which later calls read for speeds, step sizes and auto flags.
 * Presets are applied and captured by chaining these helpers in a fixed order that stops at the
 * first failed command.
 */
using System;
using Solrovan.Sys;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.Drivers.Panasonic
{
    public class PanasonicCameraDriver : IDeviceDriver, IDisposable
    {
        #region Private members

        /// <summary>
        /// Receives the complete or device-disabled notification that the public setters end with,
        /// sent through PanasonicHelper; SavePreset and the N/A members send none.
        /// </summary>
        private readonly ICallbackReceived _callbackReceived;
        /// <summary>
        /// Shared camera state: speed and image engine values plus mode and auto flags. The Try*
        /// helpers update it only after a successful reply, and movement, zoom and focus read their
        /// speeds from it.
        /// </summary>
        private readonly PanasonicCamera _camera;
        /// <summary>
        /// Carries every command; a null or empty string from SendCommand is the only failure
        /// signal this class checks. It is disposed together with the driver.
        /// </summary>
        private readonly IHttpExplorer _explorer;
        /// <summary>
        /// Left null by the unit-testing constructor, which never reaches any of the logging calls.
        /// </summary>
        private readonly IDebugLog _logger;

        /// <summary>
        /// Copied from DeviceConfig.ErrorLog. It gates warnings only, not the info entry that
        /// records the model and software version.
        /// </summary>
        private readonly bool _errorLog;
        #endregion

        #region Constructor

        /// <summary>
        /// The camera is probed before _camera exists. CheckModelAndVersion uses only _explorer and
        /// _logger, so this order is valid; probe failures and unsupported models are logged and
        /// never stop construction.
        /// </summary>
        public PanasonicCameraDriver(ICallbackReceived callback_received, DeviceConfig config, IHttpExplorer explorer, IDebugLog logger)
        {
            _callbackReceived = callback_received;
            _explorer = explorer;
            _logger = logger;
            _errorLog = config.ErrorLog;

            CheckModelAndVersion();
            _camera = new PanasonicCamera(config);
        }

        /// <summary>
        /// Sends the model query, then the version query, then classifies the model. An empty model
        /// reply ends the check early and skips the version query and the type check.
        /// </summary>
        private void CheckModelAndVersion()
        {
            var cameraModel = GetModel();
            if (string.IsNullOrEmpty(cameraModel))
            {
                LogWarning("Failed to get camera model");
                return;
            }

            var cameraSoftware = GetVersion();
            if (string.IsNullOrEmpty(cameraSoftware))
                LogWarning("Failed to get camera software version");
            else
                _logger.DoDbgLog(nameof(PanasonicCameraDriver), nameof(GetModel), $"Camera Model: {cameraModel} Software: {cameraSoftware}",
                    EVT_LOG_TYPE.INFO);

            // Still reached when only the version query failed; an unsupported type produces a
            // warning but the driver stays fully usable.
            var cameraType = PanasonicCamera.GetPanasonicCameraType(cameraModel);
            if (cameraType == PanasonicCameraType.UnSupported)
                LogWarning("UnSupported camera model");

        }

        /// <summary>
        /// For unit testing
        /// </summary>
        public PanasonicCameraDriver(ICallbackReceived callback_received, IHttpExplorer explorer, PanasonicCamera camera)
        {
            // This constructor skips the model probe and leaves _errorLog false, so LogWarning
            // returns before it would touch the null _logger.
            _callbackReceived = callback_received;
            _camera = camera;
            _explorer = explorer;
        }

        #endregion

        #region IDeviceDriver impl

        /// <summary>
        /// Returns the shared instance that this driver mutates, not a snapshot, so callers see
        /// later mode and engine changes.
        /// </summary>
        public BaseCamera GetActiveCamera()
        {
            return _camera;
        }

        /// <summary>
        /// Connectivity comes from the model query alone: any non-empty reply counts as connected,
        /// and the reply content is not checked.
        /// </summary>
        public bool IsConnected()
        {
            var model = GetModel();
            return !string.IsNullOrEmpty(model);
        }

        /// <summary>
        /// A failed query returns State.None, which lets callers tell "no answer" apart from
        /// Standby.
        /// </summary>
        public State GetPowerState()
        {
            return !TryGetPowerState(out var mode)
                ? State.None
                : mode;
        }

        /// <summary>
        /// None returns without any callback, and values outside None, On and Standby throw. On and
        /// Standby are sent as "1" and "0" by TrySetPowerState, and only a successful reply reaches
        /// the complete callback below.
        /// </summary>
        public void SetPower(State power)
        {
            switch (power)
            {
                case State.None:
                    return;
                case State.On:
                case State.Standby:
                    if (!TrySetPowerState(power))
                    {
                        PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Power);
                        return;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(power), power, null);
            }
            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Power);
        }

        /// <summary>
        /// A failed scene query yields StateMode.None. That value is not Auto, so the iris,
        /// shutter, gain and white-balance methods go on to their own queries.
        /// </summary>
        public StateMode GetStateMode()
        {
            return !TryGetStateMode(out var mode)
                ? StateMode.None
                : mode;
        }

        /// <summary>
        /// Follows the same pattern as SetPower: None is ignored silently, unknown values throw,
        /// and a failed send gives a device-disabled callback instead of complete.
        /// </summary>
        public void SetStateMode(StateMode state_mode)
        {
            switch (state_mode)
            {
                case StateMode.None:
                    return;
                case StateMode.Auto:
                case StateMode.Manual:
                    if (!TrySetStateMode(state_mode))
                    {
                        PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.StateMode);
                        return;
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(state_mode), state_mode, null);
            }
            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.StateMode);
        }

        /// <summary>
        /// Builds exactly one command, chosen by direction, and sends it. Up and Down take the
        /// stored tilt speed, Left and Right take the stored pan speed, and Stop and Home use fixed
        /// PanasonicCamera constants.
        /// </summary>
        public void MoveDevice(CameraMoveType move_type)
        {
            PanasonicCommand command;

            switch (move_type)
            {
                case CameraMoveType.Up:
                case CameraMoveType.Down:
                    {
                        // GetPanasonicSpeed receives both the direction and the stored speed, so
                        // the sign or offset for the direction is encoded there rather than here.
                        var speed = _camera.GetEngineValue(CameraEngineType.Tilt).Value;
                        var panasonicSpeed = PanasonicHelper.GetPanasonicSpeed(move_type, speed);
                        command = PanasonicCommandFactory.Build(PanasonicCommandTypes.TiltSpeedControl, panasonicSpeed);
                    }
                    break;
                case CameraMoveType.Left:
                case CameraMoveType.Right:
                    {
                        var speed = _camera.GetEngineValue(CameraEngineType.Pan).Value;
                        var panasonicSpeed = PanasonicHelper.GetPanasonicSpeed(move_type, speed);
                        command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PanSpeedControl, panasonicSpeed);
                    }
                    break;
                case CameraMoveType.Stop:
                    // Stop sends a fixed combined pan and tilt speed value; this value must not
                    // be recomputed from the stored speeds.
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PanAndTiltSpeedsControl, PanasonicCamera.PAN_AND_TILT_SPEEDS_STOP_VALUE);
                    break;
                case CameraMoveType.Home:
                    // Home is an absolute position command rather than a speed command, so it does
                    // not depend on any stored speed.
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PanTiltPositionControl, PanasonicCamera.PAN_TILT_POSITION_HOME_VALUE);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(move_type), move_type, null);
            }

            // Any non-empty reply counts as success; the reply body is not parsed.
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Move);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Move);
        }

        /// <summary>
        /// zoom_type is not checked here and is passed straight to GetPanasonicSpeed together with
        /// the stored zoom speed, so every value produces a send.
        /// </summary>
        public void Zoom(CameraZoomType zoom_type)
        {
            var speed = _camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value;
            var panasonicSpeed = PanasonicHelper.GetPanasonicSpeed(zoom_type, speed);
            var zoomCommand = PanasonicCommandFactory.Build(PanasonicCommandTypes.ZoomSpeedControl, panasonicSpeed);
            var zResponse = _explorer.SendCommand(zoomCommand);
            if (string.IsNullOrEmpty(zResponse))
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Zoom);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Zoom);
        }

        /// <summary>
        /// Changes only the locally stored speed; no command goes to the camera. Engine types other
        /// than the five speed types return without a callback, and the five always report
        /// complete.
        /// </summary>
        public void SetSpeed(CameraEngineType engine_type, int speed)
        {
            DeviceCommand command;
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                    command = DeviceCommand.PanSpeed;
                    break;
                case CameraEngineType.Tilt:
                    command = DeviceCommand.TiltSpeed;
                    break;
                case CameraEngineType.ZoomSpeed:
                    command = DeviceCommand.ZoomSpeed;
                    break;
                case CameraEngineType.FocusSpeed:
                    command = DeviceCommand.FocusSpeed;
                    break;
                case CameraEngineType.PresetSpeed:
                    command = DeviceCommand.PresetSpeed;
                    break;
                default:
                    return;
            }

            // The new speed is read later by MoveDevice, Zoom, TrySetFocusPosition and preset
            // saving through the same GetEngineValue call.
            _camera.GetEngineValue(engine_type).Value = speed;
            PanasonicHelper.SendCompleteCommand(_callbackReceived, command);
        }

        /// <summary>
        /// Only the five speed types are served from _camera. Any other type gets a new zero
        /// EngineValue (min, max and value all 0) that is not stored anywhere.
        /// </summary>
        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                case CameraEngineType.Tilt:
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.FocusSpeed:
                case CameraEngineType.PresetSpeed:
                    return _camera.GetEngineValue(engine_type);
                default:
                    return new EngineValue(0, 0, 0);
            }
        }

        /// <summary>
        /// Returns _camera's text for the four image values and an empty string for every other
        /// type; no camera query is made.
        /// </summary>
        public string GetCustomValue(CameraEngineType engine_type)
        {
            switch (engine_type)
            {
                case CameraEngineType.IrisValue:
                case CameraEngineType.ShutterValue:
                case CameraEngineType.GainValue:
                case CameraEngineType.WhiteBalanceValue:
                    return _camera.GetLocalValueText(engine_type);
                default:
                    return string.Empty;
            }
        }

        public CameraFocusType GetFocus()
        {
            return !TryGetFocusMode(out var mode) 
                ? CameraFocusType.None 
                : mode;
        }

        /// <summary>
        /// Auto and Manual switch the autofocus mode, while Up, Down and Stop send a focus speed
        /// command using the stored focus speed. None is ignored, and unknown values throw.
        /// </summary>
        public void SetFocus(CameraFocusType focus_type)
        {
            bool isSucceeded;
            switch (focus_type)
            {
                case CameraFocusType.Auto:
                case CameraFocusType.Manual:
                    isSucceeded = TrySetFocusMode(focus_type);
                    break;
                case CameraFocusType.Up:
                case CameraFocusType.Down:
                case CameraFocusType.Stop:
                    isSucceeded = TrySetFocusPosition(focus_type);
                    break;
                case CameraFocusType.None:
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(focus_type), focus_type, null);
            }

            if (!isSucceeded)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Focus);
                return;
            }
            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Focus);
        }

        /// <summary>
        /// In full-auto scene mode the iris is reported as Auto without an iris query. A failed
        /// iris query also reports Auto, so Auto is the fallback for every failure.
        /// </summary>
        public CameraIrisType GetIris()
        {
            if (GetStateMode() == StateMode.Auto)
                return CameraIrisType.Auto;

            return TryGetIrisMode(out var irisMode) 
                ? irisMode 
                : CameraIrisType.Auto;
        }

        /// <summary>
        /// Manual iris changes are refused with a device-disabled callback while the scene mode
        /// reads Auto. A failed scene query does not block the change.
        /// </summary>
        public void SetIris(CameraIrisType iris_type)
        {
            if (GetStateMode() == StateMode.Auto)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Iris);
                return;
            }

            var engineVal = _camera.GetEngineValue(CameraEngineType.IrisValue);
            // Steps are taken on a copy so the stored iris value changes only when TrySetPosition
            // succeeds and writes it back. A failed send leaves the cache untouched.
            var engine = new EngineValue(engineVal.Min, engineVal.Max, engineVal.Value) { IncrementValue = engineVal.IncrementValue };

            bool isSucceeded;
            switch (iris_type)
            {
                case CameraIrisType.Up:
                case CameraIrisType.Down:
                    var vChangeType = iris_type == CameraIrisType.Up
                        ? ValueChangeType.Increment
                        : ValueChangeType.Decrement;
                    engine.ChangeValue(vChangeType);
                    // Sent as three upper-case hex digits, for example 255 becomes "0FF".
                    isSucceeded = TrySetPosition(PanasonicCommandTypes.IrisPositionControl, engine.Value, "X3");
                    break;
                case CameraIrisType.Auto:
                case CameraIrisType.Manual:
                    isSucceeded = TrySetIrisMode(iris_type);
                    break;
                default:
                    // Iris types other than Up, Down, Auto and Manual return without sending or
                    // calling back.
                    return;
            }

            if (!isSucceeded)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Iris);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Iris);
        }

        /// <summary>
        /// Shutter depends on two gates: full-auto scene mode and auto iris both force Auto.
        /// GetIris sends its own scene query, so this path can query the scene mode twice.
        /// </summary>
        public CameraShutterType GetShutter()
        {
            if (GetStateMode() == StateMode.Auto)
                return CameraShutterType.Auto;

            return GetIris() == CameraIrisType.Auto
                ? CameraShutterType.Auto
                : !TryGetPosition(PanasonicCommandTypes.ShutterPositionQuery, out _)
                    ? CameraShutterType.Auto
                    : _camera.IsAutoShutter ? CameraShutterType.Auto : CameraShutterType.Manual;
        }

        /// <summary>
        /// Refused while the scene mode reads Auto or the iris reads Auto, because GetShutter
        /// reports Auto in both cases anyway.
        /// </summary>
        public void SetShutter(CameraShutterType shutter_type)
        {
            if (GetStateMode() == StateMode.Auto)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Shutter);
                return;
            }

            if (GetIris() == CameraIrisType.Auto)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Shutter);
                return;
            }

            var engineVal = _camera.GetEngineValue(CameraEngineType.ShutterValue);
            var engine = new EngineValue(engineVal.Min, engineVal.Max, engineVal.Value) { IncrementValue = engineVal.IncrementValue };

            int value;
            switch (shutter_type)
            {
                // Up steps across 0, 3 and 5 directly and uses ChangeValue only elsewhere. For
                // example, a stored 0 becomes 3, 3 becomes 5, and any other value moves one
                // increment through ChangeValue on the copy.
                case CameraShutterType.Up:
                    if (engine.Value == 0)
                        value = 3;
                    else
                    {
                        if (engine.Value == 3)
                            value = 5;
                        else
                        {
                            engine.ChangeValue(ValueChangeType.Increment);
                            value = engine.Value;
                        }
                    }
                    break;
                case CameraShutterType.Down:
                    // Down mirrors Up: 5 becomes 3, 3 becomes 0, and other values move one
                    // decrement.
                    if (engine.Value == 5)
                        value = 3;
                    else
                    {
                        if (engine.Value == 3)
                            value = 0;
                        else
                        {
                            engine.ChangeValue(ValueChangeType.Decrement);
                            value = engine.Value;
                        }
                    }
                    break;
                case CameraShutterType.Auto:
                    value = PanasonicCamera.AUTO_SHUTTER_VALUE;
                    break;
                case CameraShutterType.Manual:
                    // The stored shutter value is never overwritten with the auto value (see
                    // TrySetPosition), so Manual re-sends the last manual setting.
                    value = engine.Value;
                    break;
                default:
                    return;
            }

            // The "X" format adds no padding, so 3 is sent as "3" and 26 as "1A".
            var isSucceeded = TrySetPosition(PanasonicCommandTypes.ShutterPositionControl, value, "X");
            if (!isSucceeded)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Shutter);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Shutter);
        }

        /// <summary>
        /// Decided by the IsAutoGain flag that the gain query has just refreshed; the number itself
        /// is discarded, and a failed query reports Auto.
        /// </summary>
        public CameraGainType GetGain()
        {
            if (GetStateMode() == StateMode.Auto)
                return CameraGainType.Auto;

            return !TryGetPosition(PanasonicCommandTypes.GainPositionQuery, out _)
                ? CameraGainType.Auto
                : _camera.IsAutoGain ? CameraGainType.Auto : CameraGainType.Manual;
        }

        public void SetGain(CameraGainType gain_type)
        {
            if (GetStateMode() == StateMode.Auto)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Gain);
                return;
            }

            var engineVal = _camera.GetEngineValue(CameraEngineType.GainValue);
            var engine = new EngineValue(engineVal.Min, engineVal.Max, engineVal.Value) { IncrementValue = engineVal.IncrementValue };

            int value;
            switch (gain_type)
            {
                case CameraGainType.Up:
                    // Up and Down step a copy of the stored gain by its increment, so the cache
                    // changes only after a successful send.
                    engine.ChangeValue(ValueChangeType.Increment);
                    value = engine.Value;
                    break;
                case CameraGainType.Down:
                    engine.ChangeValue(ValueChangeType.Decrement);
                    value = engine.Value;
                    break;
                case CameraGainType.Auto:
                    // Auto is a reserved value sent through the same position command.
                    // TrySetPosition recognises it, so it sets IsAutoGain and keeps the last
                    // manual gain.
                    value = PanasonicCamera.AUTO_GAIN_VALUE;
                    break;
                case CameraGainType.Manual:
                    value = engine.Value;
                    break;
                default:
                    return;
            }

            // Sent as two upper-case hex digits, for example 8 becomes "08".
            var isSucceeded = TrySetPosition(PanasonicCommandTypes.GainPositionControl, value, "X2");
            if (!isSucceeded)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.Gain);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.Gain);
        }

        /// <summary>
        /// Follows the same rule as the iris: full-auto scene mode or a failed or unrecognised mode
        /// reply both report Auto.
        /// </summary>
        public CameraWhiteBalanceType GetWhiteBalance()
        {
            if (GetStateMode() == StateMode.Auto)
                return CameraWhiteBalanceType.Auto;

            return !TryGetWhiteBalanceMode(out var mode) 
                ? CameraWhiteBalanceType.Auto 
                : mode;
        }

        public void SetWhiteBalance(CameraWhiteBalanceType wb_type)
        {
            if (GetStateMode() == StateMode.Auto)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.WhiteBalance);
                return;
            }

            var engineVal = _camera.GetEngineValue(CameraEngineType.WhiteBalanceValue);
            var engine = new EngineValue(engineVal.Min, engineVal.Max, engineVal.Value) { IncrementValue = engineVal.IncrementValue };

            bool isSucceeded;
            switch (wb_type)
            {
                case CameraWhiteBalanceType.High:
                case CameraWhiteBalanceType.Low:
                    var vChangeType = (wb_type == CameraWhiteBalanceType.High
                        ? ValueChangeType.Increment
                        : ValueChangeType.Decrement);
                    engine.ChangeValue(vChangeType);
                    // High and Low step the colour-temperature value by one increment and send it
                    // as three hex digits. The camera's white-balance mode is not changed first.
                    isSucceeded = TrySetPosition(PanasonicCommandTypes.ColorTemperatureB1Control, engine.Value, "X3");
                    break;
                case CameraWhiteBalanceType.Indoor:
                case CameraWhiteBalanceType.Outdoor:
                case CameraWhiteBalanceType.Auto:
                case CameraWhiteBalanceType.Manual:
                    isSucceeded = TrySetWhiteBalanceMode(wb_type);
                    break;
                // ColorTemperature, like any unlisted type, returns without sending anything or
                // calling back.
                case CameraWhiteBalanceType.ColorTemperature:
                    return;
                default:
                    return;
            }

            if (!isSucceeded)
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.WhiteBalance);
                return;
            }

            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.WhiteBalance);
        }

        /// <summary>
        /// No state is cached between calls, because each getter queries the camera directly, so
        /// the cache hooks have nothing to do.
        /// </summary>
        public void PrepareStateCache()
        {
        }

        public void ReleaseStateCache()
        {
        }

        public void SetRedGain(int value)
        {
            //N/A
        }

        public void SetBlueGain(int value)
        {
            //N/A
        }

        public int GetRedGain()
        {
            //N/A
            return 0;
        }

        public int GetBlueGain()
        {
            //N/A
            return 0;
        }

        public void ApplyPreset(BaseDevicePreset base_device_preset)
        {
            // The cast throws InvalidCastException for any preset that is not a
            // PanasonicCameraPreset.
            var devicePreset = (PanasonicCameraPreset)base_device_preset;
            if (!TryUpdateCameraFromPreset(devicePreset))
            {
                PanasonicHelper.SendDeviceDisabledCommand(_callbackReceived, DeviceCommand.SetPreset);
                return;
            }
            PanasonicHelper.SendCompleteCommand(_callbackReceived, DeviceCommand.SetPreset);
        }

        /// <summary>
        /// A failed capture returns silently and leaves the caller's preset untouched. Success also
        /// sends no callback, unlike ApplyPreset.
        /// </summary>
        public void SavePreset(BaseDevicePreset base_device_preset)
        {
            if (!TryUpdatePresetFromCamera(out var preset))
                return;

            ((PanasonicCameraPreset)base_device_preset).UpdateBy(preset);
        }

        /// <summary>
        /// Applies the preset in a fixed order and stops at the first failed command; commands
        /// already sent stay in effect. The camera is switched on first, because a camera in
        /// standby would not act on the later commands.
        /// </summary>
        private bool TryUpdateCameraFromPreset(PanasonicCameraPreset preset)
        {
            if (!TryGetPowerState(out var powerMode))
                return false;

            if (powerMode != State.On)
            {
                if (!TrySetPowerState(State.On))
                    return false;
            }

            // The speeds are stored locally only, so later moves use the preset's speeds;
            // PlaybackSpeed also drives the pan/tilt move just below.
            var panValue = _camera.GetEngineValue(CameraEngineType.Pan);
            panValue.Value = preset.PanSpeed;

            var tiltValue = _camera.GetEngineValue(CameraEngineType.Tilt);
            tiltValue.Value = preset.TiltSpeed;

            var zoomValue = _camera.GetEngineValue(CameraEngineType.ZoomSpeed);
            zoomValue.Value = preset.ZoomSpeed;

            var fPositionValue = _camera.GetEngineValue(CameraEngineType.FocusSpeed);
            fPositionValue.Value = preset.FocusSpeed;

            var presetSpeed = _camera.GetEngineValue(CameraEngineType.PresetSpeed);
            presetSpeed.Value = preset.PlaybackSpeed;

            if (!TrySetPanTiltPosition(preset.PanPosition, preset.TiltPosition, preset.PlaybackSpeed))
                return false;

            if (!TrySetPosition(PanasonicCommandTypes.ZoomPositionControl, preset.ZoomPosition, "X3"))
                return false;

            // The focus position is sent only for manual focus, because under autofocus it would
            // be overridden.
            var focus = preset.FocusAuto ? CameraFocusType.Auto : CameraFocusType.Manual;
            if (!TrySetFocusMode(focus))
                return false;

            if (!preset.FocusAuto)
            {
                if (!TrySetPosition(PanasonicCommandTypes.FocusPositionControl, preset.FocusPosition, "X3"))
                    return false;
            }

            // The image settings below are applied only in manual scene mode. Iris position and
            // shutter are sent only when the iris is manual, matching the gates in SetIris and
            // SetShutter.
            var autoMode = preset.AutoMode ? StateMode.Auto : StateMode.Manual;
            if (!TrySetStateMode(autoMode))
                return false;

            if (!preset.AutoMode)
            {
                var iris = preset.IrisAuto ? CameraIrisType.Auto : CameraIrisType.Manual;
                if (!TrySetIrisMode(iris))
                    return false;

                if (!preset.IrisAuto)
                {
                    if (!TrySetPosition(PanasonicCommandTypes.IrisPositionControl, preset.IrisPosition, "X3"))
                        return false;

                    // The flag is set before the send, so it follows the preset even if the send
                    // then fails.
                    _camera.IsAutoShutter = preset.ShutterValue == PanasonicCamera.AUTO_SHUTTER_VALUE;
                    if (!TrySetPosition(PanasonicCommandTypes.ShutterPositionControl, preset.ShutterValue, "X"))
                        return false;
                }

                _camera.IsAutoGain = preset.GainValue == PanasonicCamera.AUTO_GAIN_VALUE;
                if (!TrySetPosition(PanasonicCommandTypes.GainPositionControl, preset.GainValue, "X2"))
                    return false;

                if (!TrySetWhiteBalanceMode(preset.WhiteBalanceType))
                    return false;

                // Colour temperature is sent only for Manual white balance; the Auto, Indoor and
                // Outdoor modes ignore ColorTempValue.
                if ((preset.WhiteBalanceType == CameraWhiteBalanceType.Manual) &&
                    (!TrySetPosition(PanasonicCommandTypes.ColorTemperatureB1Control, preset.ColorTempValue, "X3")))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Captures a preset by querying the camera in sequence, and any failed query returns false
        /// with state null. It may switch the camera on as a side effect.
        /// </summary>
        private bool TryUpdatePresetFromCamera(out PanasonicCameraPreset state)
        {
            state = null;

            //camera may be in StandBy so ensure that it always working mode for preset retrieving
            if (!TryGetPowerState(out var powerMode))
                return false;

            if (powerMode != State.On)
            {
                if (!TrySetPowerState(State.On))
                    return false;
            }

            //pan/tilt/zoom/focus positions
            if (!TryGetPanTiltPosition(out var panPosition, out var tiltPosition))
                return false;

            if (!TryGetPosition(PanasonicCommandTypes.ZoomPositionQuery, out var zoomPosition))
                return false;

            if (!TryGetFocusMode(out var focusType))
                return false;

            var focusAuto = focusType == CameraFocusType.Auto;
            // The focus position is queried even under autofocus, so the preset always carries a
            // number.
            if (!TryGetPosition(PanasonicCommandTypes.FocusPositionQuery, out var focusPosition))
                return false;

            //mode, iris, shutter, gain, wb
            if (!TryGetStateMode(out var stateMode))
                return false;
            var autoMode = stateMode == StateMode.Auto;

            if (!TryGetIrisMode(out var irisMode))
                return false;
            var irisAuto = irisMode == CameraIrisType.Auto;

            {
                // The image queries run unconditionally, whatever the scene, iris or focus modes
                // are, so every preset field is filled.
                if (!TryGetPosition(PanasonicCommandTypes.IrisPositionQuery, out var irisPosition))
                    return false;

                if (!TryGetPosition(PanasonicCommandTypes.ShutterPositionQuery, out var shutterPosition))
                    return false;

                // For auto shutter the reserved auto value is stored in place of the raw reading,
                // which is what TryUpdateCameraFromPreset compares against.
                if (_camera.IsAutoShutter)
                    shutterPosition = PanasonicCamera.AUTO_SHUTTER_VALUE;

                if (!TryGetPosition(PanasonicCommandTypes.GainPositionQuery, out var gainPosition))
                    return false;

                if (_camera.IsAutoGain)
                    gainPosition = PanasonicCamera.AUTO_GAIN_VALUE;

                if (!TryGetWhiteBalanceMode(out var wbMode))
                    return false;

                if (!TryGetPosition(PanasonicCommandTypes.ColorTemperatureB1Query, out var wbOffset))
                    return false;

                state = new PanasonicCameraPreset
                {
                    PanPosition = panPosition,
                    TiltPosition = tiltPosition,
                    ZoomPosition = zoomPosition,
                    FocusAuto = focusAuto,
                    FocusPosition = focusPosition,
                    AutoMode = autoMode,
                    IrisAuto = irisAuto,
                    IrisPosition = irisPosition,
                    ShutterValue = shutterPosition,
                    GainValue = gainPosition,
                    WhiteBalanceType = wbMode,
                    ColorTempValue = wbOffset,
                    PanSpeed = _camera.GetEngineValue(CameraEngineType.Pan).Value,
                    TiltSpeed = _camera.GetEngineValue(CameraEngineType.Tilt).Value,
                    ZoomSpeed = _camera.GetEngineValue(CameraEngineType.ZoomSpeed).Value,
                    FocusSpeed = _camera.GetEngineValue(CameraEngineType.FocusSpeed).Value,
                    PlaybackSpeed = _camera.GetEngineValue(CameraEngineType.PresetSpeed).Value,
                };
            }
            return true;
        }

        #endregion
        #region commands

        /// <summary>
        /// Returns the raw reply, which may be null or empty when the camera does not answer;
        /// callers test it with IsNullOrEmpty.
        /// </summary>
        private string GetModel()
        {
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.ModelNumberQuery, null);
            return _explorer.SendCommand(command);
        }

        private string GetVersion()
        {
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.SoftwareVersionQuery, null);
            return _explorer.SendCommand(command);
        }

        private bool TryGetPowerState(out State mode)
        {
            mode = State.None;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PowerOnStandbyQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            // Only "0" maps to Standby; any other non-empty reply counts as On.
            mode = response == "0" ? State.Standby : State.On;
            return true;
        }

        private bool TrySetPowerState(State mode)
        {
            // Every state except On is sent as "0", including None.
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PowerOnStandbyControl, mode == State.On ? "1" : "0");
            var response = _explorer.SendCommand(command);
            return !string.IsNullOrEmpty(response);
        }

        private bool TryGetStateMode(out StateMode mode)
        {
            mode = StateMode.None;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.SceneFileQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            // Only reply "3" reads as Auto, but TrySetStateMode writes "4" for Auto, so read and
            // write use different codes. Every other reply reads as Manual, and the result is
            // copied to IsFullAuto.
            var full_auto = response == "3";
            mode = full_auto ? StateMode.Auto : StateMode.Manual;
            _camera.IsFullAuto = mode == StateMode.Auto;
            return true;
        }

        private bool TrySetStateMode(StateMode mode)
        {
            // Auto is written as "4" and every other mode as "1". IsFullAuto is updated only after
            // a non-empty reply.
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.SceneFileControl, mode == StateMode.Auto ? "4" : "1");
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            _camera.IsFullAuto = mode == StateMode.Auto;
            return true;
        }

        private bool TryGetFocusMode(out CameraFocusType mode)
        {
            mode = CameraFocusType.None;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AutoFocusOnOffQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;
            
            // Reply "0" maps to Manual and any other non-empty reply to Auto, which matches
            // TrySetFocusMode writing "0" for Manual.
            var auto_focus = response == "0";
            mode = auto_focus ? CameraFocusType.Manual : CameraFocusType.Auto;
            return true;
        }

        private bool TrySetFocusMode(CameraFocusType mode)
        {
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AutoFocusOnOffControl, mode == CameraFocusType.Auto ? "1" : "0");
            var response = _explorer.SendCommand(command);
            return !string.IsNullOrEmpty(response);
        }

        /// <summary>
        /// Up, Down and Stop are turned into one speed command by GetPanasonicSpeed using the
        /// stored focus speed.
        /// </summary>
        private bool TrySetFocusPosition(CameraFocusType focus_type)
        {
            var speed = _camera.GetEngineValue(CameraEngineType.FocusSpeed).Value;
            var panasonicSpeed = PanasonicHelper.GetPanasonicSpeed(focus_type, speed);

            var focusCommand = PanasonicCommandFactory.Build(PanasonicCommandTypes.FocusSpeedControl, panasonicSpeed);
            var response = _explorer.SendCommand(focusCommand);
            return !string.IsNullOrEmpty(response);
        }

        private bool TryGetIrisMode(out CameraIrisType iris_mode)
        {
            iris_mode = CameraIrisType.Auto;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AutoIrisOnOffQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            // Only "1" means auto iris. On failure the output stays Auto and IsAutoIris is left
            // unchanged.
            var auto_iris = response == "1";
            iris_mode = auto_iris ? CameraIrisType.Auto : CameraIrisType.Manual;
            _camera.IsAutoIris = iris_mode == CameraIrisType.Auto;
            return true;
        }

        private bool TrySetIrisMode(CameraIrisType mode)
        {
            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AutoIrisOnOffControl, mode == CameraIrisType.Auto ? "1" : "0");
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;
            _camera.IsAutoIris = mode == CameraIrisType.Auto;
            return true;
        }

        private bool TryGetWhiteBalanceMode(out CameraWhiteBalanceType mode)
        {
            mode = CameraWhiteBalanceType.Auto;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AwbModeQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            // Both "0" and "3" read as Auto. Any reply outside the listed codes returns false
            // without updating _camera.WhiteBalanceMode.
            switch (response)
            {
                case "0":
                case "3":
                    mode = CameraWhiteBalanceType.Auto;
                    break;
                case "4":
                    mode = CameraWhiteBalanceType.Indoor;
                    break;
                case "5":
                    mode = CameraWhiteBalanceType.Outdoor;
                    break;
                case "9":
                    mode = CameraWhiteBalanceType.Manual;
                    break;
                default:
                    return false;
            }
            _camera.WhiteBalanceMode = mode;
            return true;
        }

        private bool TrySetWhiteBalanceMode(CameraWhiteBalanceType mode)
        {
            PanasonicCommand command;
            switch (mode)
            {
                case CameraWhiteBalanceType.Auto:
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AwbModeControl, "0");
                    break;
                case CameraWhiteBalanceType.Indoor:
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AwbModeControl, "4");
                    break;
                case CameraWhiteBalanceType.Outdoor:
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AwbModeControl, "5");
                    break;
                case CameraWhiteBalanceType.Manual:
                    command = PanasonicCommandFactory.Build(PanasonicCommandTypes.AwbModeControl, "9");
                    break;
                // High, Low and ColorTemperature have no mode code, so they fail here without any
                // command being sent.
                default:
                    return false;
            }

            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            _camera.WhiteBalanceMode = mode;
            return true;
        }

        /// <summary>
        /// Queries a value, decodes it with FromHexString and refreshes the matching cache entry
        /// for the four image types. Zoom, focus and other queries only return the number.
        /// </summary>
        private bool TryGetPosition(PanasonicCommandTypes type, out int value)
        {
            value = 0;

            var command = PanasonicCommandFactory.Build(type, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            value = PanasonicHelper.FromHexString(response);
            switch (type)
            {
                case PanasonicCommandTypes.IrisPositionQuery:
                    _camera.GetEngineValue(CameraEngineType.IrisValue).Value = value;
                    break;
                case PanasonicCommandTypes.ShutterPositionQuery:
                    _camera.IsAutoShutter = value == PanasonicCamera.AUTO_SHUTTER_VALUE;
                    // The reserved auto value only raises the flag, so the cached shutter keeps
                    // the last manual value for SetShutter's Manual case.
                    if (value != PanasonicCamera.AUTO_SHUTTER_VALUE)
                        _camera.GetEngineValue(CameraEngineType.ShutterValue).Value = value;
                    break;
                case PanasonicCommandTypes.GainPositionQuery:
                    _camera.IsAutoGain = value == PanasonicCamera.AUTO_GAIN_VALUE;
                    if (value != PanasonicCamera.AUTO_GAIN_VALUE)
                        _camera.GetEngineValue(CameraEngineType.GainValue).Value = value;
                    break;
                case PanasonicCommandTypes.ColorTemperatureB1Query:
                    _camera.GetEngineValue(CameraEngineType.WhiteBalanceValue).Value = value;
                    break;
            }
            return true;
        }

        private bool TrySetPosition(PanasonicCommandTypes type, int value, string format)
        {
            // format sets the hex width, for example 255 with "X3" becomes "0FF". The cache is
            // updated below only after a non-empty reply.
            var command = PanasonicCommandFactory.Build(type, value.ToString(format));
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            switch (type)
            {
                case PanasonicCommandTypes.IrisPositionControl:
                    _camera.GetEngineValue(CameraEngineType.IrisValue).Value = value;
                    break;
                case PanasonicCommandTypes.ShutterPositionControl:
                    _camera.IsAutoShutter = value == PanasonicCamera.AUTO_SHUTTER_VALUE;
                    if (value != PanasonicCamera.AUTO_SHUTTER_VALUE)
                        _camera.GetEngineValue(CameraEngineType.ShutterValue).Value = value;
                    break;
                case PanasonicCommandTypes.GainPositionControl:
                    _camera.IsAutoGain = value == PanasonicCamera.AUTO_GAIN_VALUE;
                    if (value != PanasonicCamera.AUTO_GAIN_VALUE)
                        _camera.GetEngineValue(CameraEngineType.GainValue).Value = value;
                    break;
                case PanasonicCommandTypes.ColorTemperatureB1Control:
                    _camera.GetEngineValue(CameraEngineType.WhiteBalanceValue).Value = value;
                    break;
            }

            return true;
        }

        private bool TryGetPanTiltPosition(out int pan, out int tilt)
        {
            // 32768 is returned as both outputs if the query fails.
            pan = 32768;
            tilt = 32768;

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PanTiltPositionQuery, null);
            var response = _explorer.SendCommand(command);
            if (string.IsNullOrEmpty(response))
                return false;

            // The reply is split into two equal halves: pan first, then tilt. For an odd length
            // the last character is dropped, for example 9 characters give two halves of 4.
            var half_length = response.Length / 2;
            var pan_value = response.Substring(0, half_length);
            var tilt_value = response.Substring(half_length, half_length);

            pan = PanasonicHelper.FromHexString(pan_value);
            tilt = PanasonicHelper.FromHexString(tilt_value);

            return true;
        }

        private bool TrySetPanTiltPosition(int pan_value, int tilt_value, int speed_value)
        {
            // Each position is padded to four hex digits, for example 32768 becomes "8000". The
            // speed is reduced by one before it is formatted, for example a speed of 10 becomes
            // "09".
            var value_str = $"{pan_value:X4}{tilt_value:X4}";
            var speed_str = (speed_value - 1).ToString("X2");
            var field_str = $"{value_str}{speed_str}2"; //Specifies the execution time of P/T operation in circumstances for synchronization with zoom and other operations

            var command = PanasonicCommandFactory.Build(PanasonicCommandTypes.PanTiltWithSpeedControl, field_str);
            var response = _explorer.SendCommand(command);
            return !string.IsNullOrEmpty(response);
        }

        #endregion

        /// <summary>
        /// Writes warnings only when the config enabled error logging; otherwise they are dropped.
        /// </summary>
        private void LogWarning(string message)
        {
            if (_errorLog)
                _logger.DoDbgLog(nameof(PanasonicCameraDriver), nameof(PanasonicCameraDriver), message, EVT_LOG_TYPE.WARNING);
        }

        /// <summary>
        /// Disposes only the explorer; the camera object and the callback receiver are left to
        /// their owners.
        /// </summary>
        public void Dispose()
        {
            _explorer?.Dispose();
        }
    }
}
