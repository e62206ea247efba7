/*
 * Controls one camera through ViscaJvcCameraManager. Each setter maps an interface enum onto a
 * button-event name and command string, or onto a pan/tilt, zoom or preset call, and on success
 * reports a CmdResult to the ICallbackReceived on a thread-pool task. The status getters read a
 * status JSON object, either fresh from the manager or from the ViscaJvcCameraState snapshot that
 * PrepareStateCache fills before turning the cache flag on until ReleaseStateCache. Speeds are
 * kept only in the local ViscaJvcCameraConfig: SetSpeed and ApplyPreset write them, and move, zoom
 * and focus-step commands read them when they run.
 */
using System;
using System.Threading.Tasks;
using Solrovan.Sys;
using Newtonsoft.Json.Linq;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers.Visca;


namespace VisualRadioPlugin.Drivers.ViscaJvc
{
    public class ViscaJvcCameraDriver : IDeviceDriver
    {
        /// <summary>
        /// Id and DriverId both take the config's UniqId, and GetActiveCamera always returns this
        /// one BaseCamera instance.
        /// </summary>
        public ViscaJvcCameraDriver(ICallbackReceived callback, DeviceConfig config, IDebugLog logger)
        {
            _callbackReceived = callback;
            _camera = new BaseCamera
            {
                Id = config.UniqId,
                DriverId = config.UniqId,
                Name = config.Name,
                CameraType = config.ProtocolType
            };

            // The manager belongs to this driver and is disposed in Dispose.
            _manager = new ViscaJvcCameraManager(config, "jvc", "0000", logger);
        }

        private readonly BaseCamera _camera;
        private readonly ICallbackReceived _callbackReceived;
        private readonly ViscaJvcCameraManager _manager;

        /// <summary>
        /// Snapshot written by UpdateState. The status getters read it only while
        /// _useCameraStateCache is true, but GetCustomValue reads it regardless of the flag.
        /// </summary>
        private readonly ViscaJvcCameraState _cameraState = new ViscaJvcCameraState();

        /// <summary>
        /// Speeds start at the ViscaJvcCameraConfig defaults. SetSpeed and ApplyPreset overwrite
        /// them, and SavePreset copies them into presets.
        /// </summary>
        private readonly ViscaJvcCameraConfig _cameraConfig = new ViscaJvcCameraConfig();

        /// <summary>
        /// Chooses, for the status getters, between a live status request and the snapshot.
        /// </summary>
        private bool _useCameraStateCache = false;

        public void ApplyPreset(BaseDevicePreset dev_preset)
        {
            // The cast sits outside the try, so a preset of another type throws
            // InvalidCastException to the caller. A null preset instead fails inside the try and
            // returns quietly.
            var preset = (ViscaJvcPreset) dev_preset;

            try
            {
                // Speeds are stored before the move is requested, so they stay changed even when
                // the move fails. Later manual moves and zooms then use the preset's speeds.
                _cameraConfig.PanSpeed = preset.PanSpeed;
                _cameraConfig.TiltSpeed = preset.TiltSpeed;
                _cameraConfig.ZoomSpeed = preset.ZoomSpeed;
                _cameraConfig.FocusSpeed = preset.FocusSpeed;

                // A false result or any exception ends the method with no callback, so listeners
                // hear only of moves the manager accepted.
                if (!_manager.SetPtzPreset(ViscaJvcCameraManager.SetPtzPresetOperation.Move, preset.CameraPresetId))
                    return;
            }
            catch (Exception e)
            {
                var er = e.Message;
                return;
            }


            // SetPreset and SetCamera completions go out on separate tasks, so the listener may
            // receive them in either order.
            SendCallbackResult(new CmdResult(DeviceCommand.SetPreset, DeviceCommandResult.CommandComplete));
            SendCallbackResult(new CmdResult(DeviceCommand.SetCamera, DeviceCommandResult.CommandComplete));
        }

        public void SavePreset(BaseDevicePreset dev_preset)
        {
            var preset = (ViscaJvcPreset) dev_preset;

            // Refreshes the snapshot, but only the speeds and the slot number below end up in the
            // preset. If the status request fails, the snapshot keeps its previous values.
            UpdateState();

            try
            {
                preset.PanSpeed = _cameraConfig.PanSpeed;
                preset.TiltSpeed = _cameraConfig.TiltSpeed;
                preset.ZoomSpeed = _cameraConfig.ZoomSpeed;
                preset.FocusSpeed = _cameraConfig.FocusSpeed;

                // Sends the Set operation for slot CameraPresetId. Its bool result is not checked
                // and no callback is sent.
                _manager.SetPtzPreset(ViscaJvcCameraManager.SetPtzPresetOperation.Set, preset.CameraPresetId);
            }
            catch (Exception e)
            {
                var er = e.Message;
            }
        }

        public void Dispose()
        {
            this._manager?.Dispose();
        }

        public BaseCamera GetActiveCamera()
        {
            return _camera;
        }

        public bool IsConnected()
        {
            // Connected means a single status request succeeded; the returned JSON is discarded.
            return _manager.GetCameraStatus(out var cameraDataJObject);
        }

        public State GetPowerState()
        {
            string cameraStatus;

            // With the cache on, no request is made and the status comes from the last snapshot.
            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.CameraStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return State.None;
                }

                // A response without a Camera object throws NullReferenceException here. A Camera
                // object without Status casts to null, which falls through the switch to
                // State.None.
                cameraStatus = (string) cameraDataJObject["Camera"]["Status"];
            }

            // NO_CARD, REC_PAUSE and REC count as powered on, STANDBY and STOP as off. Any other
            // string, including null, gives State.None.
            switch (cameraStatus)
            {
                case CameraStatuses.NO_CARD:
                case CameraStatuses.REC_PAUSE:
                case CameraStatuses.REC:
                    return State.On;
                case CameraStatuses.STANDBY:
                case CameraStatuses.STOP:
                    return State.Off;
            }


            return State.None;
        }

        /// <summary>
        /// Power cannot be changed through this driver: the call has no effect and sends no
        /// callback.
        /// </summary>
        public void SetPower(State power)
        {
            //DO NOTHING
        }

        /// <summary>
        /// Zoom and ZoomSpeed share one field, as do Focus and FocusSpeed, and other engine types
        /// are ignored. The value is stored without clamping; the ranges appear only in
        /// GetEngineValue.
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
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.Zoom:
                    _cameraConfig.ZoomSpeed = speed;
                    break;
                case CameraEngineType.Focus:
                case CameraEngineType.FocusSpeed:
                    _cameraConfig.FocusSpeed = speed;
                    break;
            }
        }

        /// <summary>
        /// Each call builds a new EngineValue around the current speed, bounded 1–30 for pan and
        /// tilt, 1–8 for zoom and 1–3 for focus. Changing the returned object does not write back,
        /// so a new speed takes effect only through SetSpeed. Example: PanSpeed 30 stepped up stays
        /// 30, and stepped down gives 29.
        /// </summary>
        public EngineValue GetEngineValue(CameraEngineType engine_type)
        {
            switch (engine_type)
            {
                case CameraEngineType.Pan:
                    return new EngineValue(1, 30, this._cameraConfig.PanSpeed);
                case CameraEngineType.Tilt:
                    return new EngineValue(1, 30, this._cameraConfig.TiltSpeed);
                case CameraEngineType.ZoomSpeed:
                case CameraEngineType.Zoom:
                    return new EngineValue(1, 8, this._cameraConfig.ZoomSpeed);
                case CameraEngineType.Focus:
                case CameraEngineType.FocusSpeed:
                    return new EngineValue(1, 3, this._cameraConfig.FocusSpeed);
                default:
                    // Unknown engines get a 0–0 range, in which ChangeValue never moves the value.
                    return new EngineValue(0, 0, 0);
            }
        }

        /// <summary>
        /// Reads only the snapshot, so values date from the last UpdateState run by
        /// PrepareStateCache or SavePreset. White balance shows the Whb WhPRValue field rather than
        /// the white-balance status.
        /// </summary>
        public string GetCustomValue(CameraEngineType engine_type)
        {
            switch (engine_type)
            {
                case CameraEngineType.Shutter:
                case CameraEngineType.ShutterValue:
                    return _cameraState.ShutterValue;
                case CameraEngineType.Iris:
                case CameraEngineType.IrisValue:
                    return _cameraState.IrisValue;
                case CameraEngineType.WhiteBalance:
                case CameraEngineType.WhiteBalanceValue:
                    return _cameraState.WhiteBalancePaintRLetter;
                case CameraEngineType.Gain:
                case CameraEngineType.GainValue:
                    return _cameraState.GainValue;
                default:
                    // "-" is returned for engines that have no text value.
                    return "-";
            }
        }

        /// <summary>
        /// Any type other than In or Out sends Stop, so this same method also ends a running zoom.
        /// </summary>
        public void Zoom(CameraZoomType zoom_type)
        {
            var zoom = ViscaJvcCameraManager.ZoomDirection.Stop;
            switch (zoom_type)
            {
                case CameraZoomType.In:
                    zoom = ViscaJvcCameraManager.ZoomDirection.Tele;
                    break;
                case CameraZoomType.Out:
                    zoom = ViscaJvcCameraManager.ZoomDirection.Wide;
                    break;
            }

            // The current ZoomSpeed is sent with every zoom call, Stop included. Completion is
            // reported only when the manager returns true.
            if (_manager.ZoomSwitchOperation(zoom, _cameraConfig.ZoomSpeed))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Zoom, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Only one axis moves per call and the other is sent as Stop. Home sets both axes to Home,
        /// and any unlisted move type stops both.
        /// </summary>
        public void MoveDevice(CameraMoveType move_type)
        {
            var pan_direction = ViscaJvcCameraManager.PanDirection.Stop;
            var tilt_direction = ViscaJvcCameraManager.TiltDirection.Stop;

            switch (move_type)
            {
                case CameraMoveType.Up:
                    tilt_direction = ViscaJvcCameraManager.TiltDirection.Up;
                    break;
                case CameraMoveType.Down:
                    tilt_direction = ViscaJvcCameraManager.TiltDirection.Down;
                    break;
                case CameraMoveType.Left:
                    pan_direction = ViscaJvcCameraManager.PanDirection.Left;
                    break;
                case CameraMoveType.Right:
                    pan_direction = ViscaJvcCameraManager.PanDirection.Right;
                    break;
                case CameraMoveType.Home:
                    tilt_direction = ViscaJvcCameraManager.TiltDirection.Home;
                    pan_direction = ViscaJvcCameraManager.PanDirection.Home;
                    break;
            }

            // Pan and tilt speeds are read when the call runs, so a SetSpeed or ApplyPreset made
            // beforehand changes the move.
            if (_manager.SetPanTiltControl(pan_direction, 0, _cameraConfig.PanSpeed,
                tilt_direction, 0, _cameraConfig.TiltSpeed))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Only Auto and Manual are sent; any other mode returns with no request and no callback.
        /// </summary>
        public void SetStateMode(StateMode state_mode)
        {
            string command;

            switch (state_mode)
            {
                case StateMode.Auto:
                    command = "Auto";
                    break;
                case StateMode.Manual:
                    command = "Manual";
                    break;
                default:
                    return;
            }

            if (_manager.SetWebButtonEvent("Exposure", command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Any status other than exactly "Auto" reports Manual, including IrisPriority,
        /// ShutterPriority and null. Only a failed live request gives None.
        /// </summary>
        public StateMode GetStateMode()
        {
            string cameraStatus;
            
            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return StateMode.None;
                }

                cameraStatus = (string) cameraDataJObject["Exposure"]["Status"];
            }

            if (cameraStatus == "Auto")
            {
                return StateMode.Auto;
            }

            return StateMode.Manual;
        }

        /// <summary>
        /// Up and Down step the iris through the Iris event, while Auto and Manual switch the
        /// Exposure mode that GetStateMode reads. On success, StateMode completion is sent
        /// alongside Iris in all four cases.
        /// </summary>
        public void SetIris(CameraIrisType iris_type)
        {
            string event_type;
            string command;
            switch (iris_type)
            {
                case CameraIrisType.Up:
                    event_type = "Iris";
                    command = "Open1";
                    break;
                case CameraIrisType.Down:
                    event_type = "Iris";
                    command = "Close1";
                    break;
                case CameraIrisType.Auto:
                    event_type = "Exposure";
                    command = "Auto";
                    break;
                case CameraIrisType.Manual:
                    event_type = "Exposure";
                    command = "IrisPriority";
                    break;
                default:
                    return;
            }

            if (_manager.SetWebButtonEvent(event_type, command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Iris, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Exposure IrisPriority or Manual means manual iris, and any other status, ShutterPriority
        /// included, reports Auto. A failed live request falls back to Manual.
        /// </summary>
        public CameraIrisType GetIris()
        {
            string cameraStatus;

            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return CameraIrisType.Manual;
                }

                cameraStatus = (string) cameraDataJObject["Exposure"]["Status"];
            }

            if (cameraStatus == "IrisPriority" || cameraStatus == "Manual")
            {
                return CameraIrisType.Manual;
            }

            return CameraIrisType.Auto;
        }

        /// <summary>
        /// Same pattern as SetIris. Up and Down send Faster and Slower on the Shutter event, and
        /// Manual selects ShutterPriority exposure.
        /// </summary>
        public void SetShutter(CameraShutterType shutter_type)
        {
            string event_type;
            string command;

            switch (shutter_type)
            {
                case CameraShutterType.Up:
                    event_type = "Shutter";
                    command = "Faster";
                    break;
                case CameraShutterType.Down:
                    event_type = "Shutter";
                    command = "Slower";
                    break;
                case CameraShutterType.Auto:
                    event_type = "Exposure";
                    command = "Auto";
                    break;
                case CameraShutterType.Manual:
                    event_type = "Exposure";
                    command = "ShutterPriority";
                    break;
                default:
                    return;
            }

            if (_manager.SetWebButtonEvent(event_type, command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Shutter, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// ShutterPriority or Manual reports Manual, so IrisPriority exposure reads as automatic
        /// shutter.
        /// </summary>
        public CameraShutterType GetShutter()
        {
            string cameraStatus;

            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return CameraShutterType.Manual;
                }

                cameraStatus = (string) cameraDataJObject["Exposure"]["Status"];
            }

            if (cameraStatus == "ShutterPriority" || cameraStatus == "Manual")
            {
                return CameraShutterType.Manual;
            }

            return CameraShutterType.Auto;
        }

        /// <summary>
        /// Gain Manual sends the same Exposure Manual command as SetStateMode(Manual), and Gain
        /// Auto sends Exposure Auto.
        /// </summary>
        public void SetGain(CameraGainType gain_type)
        {
            string event_type;
            string command;

            switch (gain_type)
            {
                case CameraGainType.Up:
                    event_type = "Gain";
                    command = "Up1";
                    break;
                case CameraGainType.Down:
                    event_type = "Gain";
                    command = "Down1";
                    break;
                case CameraGainType.Auto:
                    event_type = "Exposure";
                    command = "Auto";
                    break;
                case CameraGainType.Manual:
                    event_type = "Exposure";
                    command = "Manual";
                    break;
                default:
                    return;
            }

            if (_manager.SetWebButtonEvent(event_type, command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Gain, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Only an exact "Manual" exposure reports manual gain, so both priority modes read as
        /// Auto.
        /// </summary>
        public CameraGainType GetGain()
        {
            string cameraStatus;

            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.ExposureStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return CameraGainType.Manual;
                }

                cameraStatus = (string) cameraDataJObject["Exposure"]["Status"];
            }


            if (cameraStatus == "Manual")
            {
                return CameraGainType.Manual;
            }

            return CameraGainType.Auto;
        }

        /// <summary>
        /// Up and Down put the focus speed into the command, so FocusSpeed 2 gives Far2 or Near2.
        /// An unhandled type reports CommandNotFound, which none of the other setters here do.
        /// </summary>
        public void SetFocus(CameraFocusType focus_type)
        {
            string command;

            switch (focus_type)
            {
                case CameraFocusType.Auto:
                    command = "Auto";
                    break;
                case CameraFocusType.Manual:
                    command = "Manual";
                    break;
                case CameraFocusType.Stop:
                    command = "Stop";
                    break;
                case CameraFocusType.Up:
                    command = $"Far{_cameraConfig.FocusSpeed}";
                    break;
                case CameraFocusType.Down:
                    command = $"Near{_cameraConfig.FocusSpeed}";
                    break;
                default:
                    SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandNotFound));
                    return;
            }

            if (_manager.SetWebButtonEvent("Focus", command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
                SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// MFOnePush and Manual both map to Manual, as does an unknown status or a failed request;
        /// only "Auto" gives Auto.
        /// </summary>
        public CameraFocusType GetFocus()
        {
            string cameraStatus;

            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.FocusStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return CameraFocusType.Manual;
                }

                cameraStatus = (string) cameraDataJObject["Focus"]["Status"];
            }

            switch (cameraStatus)
            {
                case "Auto":
                    return CameraFocusType.Auto;
                case "MFOnePush":
                case "Manual":
                    return CameraFocusType.Manual;
            }

            return CameraFocusType.Manual;
        }

        /// <summary>
        /// Indoor and Outdoor select the 3200K and 5600K settings. Auto sends Awb and then Adjust;
        /// Adjust is sent even when Awb failed, and its result is not reported. High and Low send
        /// WhPaintRP and WhPaintRM and report on success.
        /// </summary>
        public void SetWhiteBalance(CameraWhiteBalanceType wb_type)
        {
            string command;

            switch (wb_type)
            {
                case CameraWhiteBalanceType.Indoor:
                    command = "3200K";
                    break;
                case CameraWhiteBalanceType.Outdoor:
                    command = "5600K";
                    break;
                case CameraWhiteBalanceType.Manual:
                    command = "Manual";
                    break;
                case CameraWhiteBalanceType.Auto:
                    if (_manager.SetWebButtonEvent("Whb", "Awb"))
                    {
                        SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                    }

                    _manager.SetWebButtonEvent("Whb", "Adjust");
                    return;
                case CameraWhiteBalanceType.High:
                    if(_manager.SetWebButtonEvent("Whb", "WhPaintRP"))
                    {
                        SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                    }

                    return;
                case CameraWhiteBalanceType.Low:
                    if (_manager.SetWebButtonEvent("Whb", "WhPaintRM"))
                    {
                        SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
                    }

                    return;
                default:
                    return;
            }

            if (_manager.SetWebButtonEvent("Whb", command))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// Maps back the four statuses that SetWhiteBalance sends. This method never returns High
        /// or Low, and anything it does not recognise reads as Manual.
        /// </summary>
        public CameraWhiteBalanceType GetWhiteBalance()
        {
            string cameraStatus;

            if (_useCameraStateCache)
            {
                cameraStatus = _cameraState.WhiteBalanceStatus;
            }
            else
            {
                if (!_manager.GetCameraStatus(out var cameraDataJObject))
                {
                    return CameraWhiteBalanceType.Manual;
                }

                cameraStatus = (string) cameraDataJObject["Whb"]["Status"];
            }

            switch (cameraStatus)
            {
                case "Awb":
                    return CameraWhiteBalanceType.Auto;
                case "Manual":
                    return CameraWhiteBalanceType.Manual;
                case "3200K":
                    return CameraWhiteBalanceType.Indoor;
                case "5600K":
                    return CameraWhiteBalanceType.Outdoor;
                default:
                    return CameraWhiteBalanceType.Manual;
            }
        }

        /// <summary>
        /// Call before a run of getters so that they share one status request. If the request
        /// fails, the flag is still set and the getters read the previous snapshot.
        /// </summary>
        public void PrepareStateCache()
        {
            UpdateState();
            _useCameraStateCache = true;
        }

        /// <summary>
        /// After this, each status getter makes its own live request again.
        /// </summary>
        public void ReleaseStateCache()
        {
            _useCameraStateCache = false;
        }

        #region Not Implemented.

        /// <summary>
        /// Red and blue gain setters do nothing, and both getters always return 0.
        /// </summary>
        public void SetRedGain(int value)
        {
        }

        public void SetBlueGain(int value)
        {
        }

        public int GetRedGain()
        {
            return 0;
        }

        public int GetBlueGain()
        {
            return 0;
        }

        #endregion

        /// <summary>
        /// Each result runs on its own thread-pool task, so the caller does not wait for listeners
        /// and results sent back to back may arrive in any order.
        /// </summary>
        private void SendCallbackResult(CmdResult cmd_result)
        {
            Task.Run(() => { _callbackReceived.CallbackReceivedData(cmd_result); });
        }

        /// <summary>
        /// A failed request leaves the snapshot untouched. int.Parse throws on a missing or
        /// non-numeric Zoom Position or Focus Value; CameraStatus is then already updated while the
        /// later fields keep their old values, and the exception reaches the caller.
        /// </summary>
        private void UpdateState()
        {
            if (!_manager.GetCameraStatus(out var cameraDataJObject))
            {
                return;
            }

            _cameraState.CameraStatus = (string) cameraDataJObject["Camera"]["Status"];
            _cameraState.ZoomPosition = int.Parse((string) cameraDataJObject["Zoom"]["Position"]);
            _cameraState.FocusValue = int.Parse((string) cameraDataJObject["Focus"]["Value"]);
            _cameraState.IrisValue = (string) cameraDataJObject["Iris"]["Value"];
            _cameraState.ShutterValue = (string) cameraDataJObject["Shutter"]["Value"];
            _cameraState.GainValue = (string) cameraDataJObject["Gain"]["Value"];
            // WhiteBalanceValue and WhiteBalanceStatus are both taken from Whb.Status.
            _cameraState.WhiteBalanceValue = (string) cameraDataJObject["Whb"]["Status"];
            _cameraState.FocusStatus = (string) cameraDataJObject["Focus"]["Status"];
            _cameraState.ExposureStatus = (string) cameraDataJObject["Exposure"]["Status"];
            _cameraState.WhiteBalanceStatus = (string) cameraDataJObject["Whb"]["Status"];
            _cameraState.WhiteBalancePaintRLetter = (string)cameraDataJObject["Whb"]["WhPRValue"];
            _cameraState.WhiteBalancePaintBLetter = (string)cameraDataJObject["Whb"]["WhPBValue"];
        }
    }
}
