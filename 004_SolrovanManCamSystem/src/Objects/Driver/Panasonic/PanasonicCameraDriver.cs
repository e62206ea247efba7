/*
 * Drives one network camera over HTTP. Each control operation is delegated to a per-feature
 * command object in _engineCommands, which sends camera commands through the shared HttpExplorer.
 * A successful change is reported to the host through ICallbackReceived on a background task.
 * Speeds are set and read on the command objects without passing the HttpExplorer, while modes and
 * positions are queried through it. Presets pass through a CameraPresetManager loaded at
 * construction. SavePreset reads the camera's current state into a preset and stores it,
 * SelectPreset pushes a stored preset back to the camera, and each change to the preset list ends
 * with a reload and a refresh callback.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;

using Solrovan.Sys;
using Solrovan.Plugins;


namespace Solrovan.ManCamSystem.Objects.Driver.Panasonic
{
    public class PanasonicCameraDriver : IDeviceDriver, IDeviceDriverPreset
    {
        /// <summary>
        /// Sends one text command to the camera's CGI scripts over a single HttpClient whose base
        /// address is fixed at construction, blocking the caller for up to half a second per
        /// command.
        /// </summary>
        private class HttpExplorer : IHttpExplorer
        {
            HttpClient _client = new HttpClient();

            public HttpExplorer(string address, string port)
            {
                _client.BaseAddress = new Uri($"http://{address}:{port}");
            }

            private async Task<string> GetAsyncCommand(string cmd)
            {
                string result = string.Empty;

                // PTZ commands contain '#'
                bool is_ptz = cmd.Contains("#");
                // Commands with '#' go to the aw_ptz script, all others to aw_cam.
                string cgi = is_ptz ? "aw_ptz" : "aw_cam";
                // Only PTZ commands are URL-encoded, which turns '#' into %23 so it is not read as
                // the start of a URL fragment; res=1 is appended to every request.
                string endpoint = $"/cgi-bin/{cgi}?cmd={(is_ptz ? HttpUtility.UrlEncode(cmd) : cmd)}&res=1";

                HttpResponseMessage response = await _client.GetAsync(endpoint);

                // A non-success status yields an empty string rather than an exception.
                if (response.IsSuccessStatusCode)
                {
                    result = await response.Content.ReadAsStringAsync();
                }
                return result;
            }

            public string SendSyncCommand(string cmd)
            {
                string result = string.Empty;

                // The continuation copies the reply into result; if the request itself fails,
                // reading x.Result throws, and that failure comes out of Wait as an
                // AggregateException.
                var task = GetAsyncCommand(cmd).ContinueWith(x => {
                    result = x.Result;
                });
                // On a 500 ms timeout the log entry is written and the still-empty result is
                // returned, so callers see the same empty string as for an HTTP error.
                if (!task.Wait(500))
                {
                    DebugLog.DoDbgLog("PanasonicDriver", "HttpExplorer", "SendSyncCommand Timeout", EVT_LOG_TYPE.ERROR_LOG);
                }

                return result;
            }

            public void Dispose()
            {
                _client.Dispose();
            }
        }

        private ICamera _camera;
        private VideoDevice _deviceSettings;
        private ICallbackReceived _callbackReceived;
        /// <summary>
        /// Holds one command object per feature, with Pan and Tilt as separate entries; looking up
        /// a type not added in the constructor throws KeyNotFoundException.
        /// </summary>
        private Dictionary<CameraEngineType, IPanasonicCommand> _engineCommands = new Dictionary<CameraEngineType, IPanasonicCommand>();
        private HttpExplorer _httpExplorer;
        private CameraPresetManager<PanasonicPreset> _presetManager;

        /// <summary>
        /// Last direction passed to MoveDevice, used to send Stop to the axis that was moving;
        /// starts as Stop.
        /// </summary>
        private CameraMoveType _prevMoveType = CameraMoveType.Stop;

        public PanasonicCameraDriver(IPluginSite plugSite,
                                            ICallbackReceived callback, VideoDevice device_settings)
        {
            _callbackReceived = callback;
            _deviceSettings = device_settings;
            // The driver exposes a single camera built from the device settings, and its DriverId
            // reuses the settings' unique id.
            _camera = new Camera();
            _camera.Id = device_settings.UniqId;
            _camera.DriverId = _camera.Id;
            _camera.Name = device_settings.Name;
            _camera.CameraType = device_settings.ProtocolType;

            _httpExplorer = new HttpExplorer(device_settings.IpAddress, device_settings.Port);

            _engineCommands.Add(CameraEngineType.Pan, new PanCommand());
            _engineCommands.Add(CameraEngineType.Tilt, new TiltCommand());
            _engineCommands.Add(CameraEngineType.Zoom, new ZoomCommand());
            _engineCommands.Add(CameraEngineType.Focus, new FocusCommand());
            _engineCommands.Add(CameraEngineType.StateMode, new SceneModeCommand());
            _engineCommands.Add(CameraEngineType.Iris, new IrisCommand());
            _engineCommands.Add(CameraEngineType.Shutter, new ShutterCommand());
            _engineCommands.Add(CameraEngineType.Gain, new GainCommand());
            _engineCommands.Add(CameraEngineType.WhiteBalance, new WhiteBalanceCommand());
            _engineCommands.Add(CameraEngineType.Power, new PowerCommand());

            // Presets are keyed by the camera id and loaded once here; later reloads happen
            // through RefreshPresetList.
            _presetManager = new CameraPresetManager<PanasonicPreset>(_camera.Id);
            _presetManager.LoadPresets();
        }

        public ICamera[] GetDevices()
        {
            return new ICamera[] { _camera };
        }

        /// <summary>
        /// The device list is fixed, so this only reports completion.
        /// </summary>
        public void RefreshDevicesList()
        {
            SendCallbackResult(new CmdResult(DeviceCommand.RefreshCameraList, DeviceCommandResult.CommandComplete));
        }

        public ICamera GetActiveCamera()
        {
            return _camera;
        }
        public State GetPowerState()
        {
            return ((PowerCommand)_engineCommands[CameraEngineType.Power]).GetMode(_httpExplorer);
        }
        public void SetPower(State power)
        {
            if (_engineCommands[CameraEngineType.Power].ChangeState(_httpExplorer, power))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Zoom, DeviceCommandResult.CommandComplete));
            }
        }

        /// <summary>
        /// The argument is not used: with one camera there is nothing to switch, and only
        /// completion is reported.
        /// </summary>
        public void SetActiveCamera(ICamera device)
        {
            SendCallbackResult(new CmdResult(DeviceCommand.SetCamera, DeviceCommandResult.CommandComplete));
        }

        public void SetSpeed(CameraEngineType engineType, int speed)
        {
            // The speed variants map onto the Zoom and Focus commands, which hold the speed; any
            // other type is used as given.
            if (engineType == CameraEngineType.ZoomSpeed)
            {
                engineType = CameraEngineType.Zoom;
            }

            if (engineType == CameraEngineType.FocusSpeed)
            {
                engineType = CameraEngineType.Focus;
            }

            _engineCommands[engineType].SetSpeed(speed);
        }

        public EngineValue GetEngineValue(CameraEngineType engineType)
        {
            if (engineType == CameraEngineType.ZoomSpeed)
            {
                engineType = CameraEngineType.Zoom;
            }

            if (engineType == CameraEngineType.FocusSpeed)
            {
                engineType = CameraEngineType.Focus;
            }

            // The speed is read from the command object without passing the HttpExplorer; the
            // first two arguments are constants.
            return new EngineValue(1, 49, _engineCommands[engineType].GetSpeed());
        }

        public string GetCustomValue(CameraEngineType engineType)
        {
            return _engineCommands[engineType].GetValue(_httpExplorer);
        }

        public void Zoom(CameraZoomType zoomType)
        {
            if (_engineCommands[CameraEngineType.Zoom].ChangeState(_httpExplorer, zoomType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Zoom, DeviceCommandResult.CommandComplete));
            }
        }

        public void MoveDevice(CameraMoveType moveType)
        {
            bool res = false;

            // Left and Right drive the pan command; Up, Down and Home drive the tilt command.
            switch (moveType)
            {
                case CameraMoveType.Left:
                case CameraMoveType.Right:
                    res = _engineCommands[CameraEngineType.Pan].ChangeState(_httpExplorer, moveType);
                    break;

                case CameraMoveType.Up:
                case CameraMoveType.Down:
                case CameraMoveType.Home:
                    res = _engineCommands[CameraEngineType.Tilt].ChangeState(_httpExplorer, moveType);
                    break;

                // Stop goes to whichever axis moved last: Left then Stop stops pan, and Up then
                // Stop stops tilt. After Home, after Stop, or before any move, nothing is sent and
                // no callback fires.
                case CameraMoveType.Stop:
                    if (_prevMoveType == CameraMoveType.Up || _prevMoveType == CameraMoveType.Down)
                    {
                        res = _engineCommands[CameraEngineType.Tilt].ChangeState(_httpExplorer, moveType);
                    }
                    else if (_prevMoveType == CameraMoveType.Left || _prevMoveType == CameraMoveType.Right)
                    {
                        res = _engineCommands[CameraEngineType.Pan].ChangeState(_httpExplorer, moveType);
                    }
                    break;
            }

            if (res)
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Move, DeviceCommandResult.CommandComplete));
            }

            // Recorded even when the command failed, so the next Stop still targets this axis.
            _prevMoveType = moveType;
        }

        public void SetStateMode(StateMode stateMode)
        {
            if (_engineCommands[CameraEngineType.StateMode].ChangeState(_httpExplorer, stateMode))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.StateMode, DeviceCommandResult.CommandComplete));
            }
        }

        public StateMode GetStateMode()
        {
            return ((SceneModeCommand)_engineCommands[CameraEngineType.StateMode]).GetMode(_httpExplorer);
        }

        public void SetIris(CameraIrisType irisType)
        {
            if (_engineCommands[CameraEngineType.Iris].ChangeState(_httpExplorer, irisType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Iris, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraIrisType GetIris()
        {
            return ((IrisCommand)_engineCommands[CameraEngineType.Iris]).GetMode(_httpExplorer);
        }

        public void SetShutter(CameraShutterType shutterType)
        {
            if (_engineCommands[CameraEngineType.Shutter].ChangeState(_httpExplorer, shutterType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Shutter, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraShutterType GetShutter()
        {
            // With auto iris the shutter is reported as Auto without querying it; otherwise a
            // second HTTP request reads the shutter mode.
            if (GetIris() == CameraIrisType.Auto)
            {
                return CameraShutterType.Auto;
            }

            return ((ShutterCommand)_engineCommands[CameraEngineType.Shutter]).GetMode(_httpExplorer);
        }

        public void SetGain(CameraGainType gainType)
        {
            if (_engineCommands[CameraEngineType.Gain].ChangeState(_httpExplorer, gainType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Gain, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraGainType GetGain()
        {
            return ((GainCommand)_engineCommands[CameraEngineType.Gain]).GetMode(_httpExplorer);
        }

        public void SetFocus(CameraFocusType focusType)
        {
            if (_engineCommands[CameraEngineType.Focus].ChangeState(_httpExplorer, focusType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.Focus, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraFocusType GetFocus()
        {
            return ((FocusCommand)_engineCommands[CameraEngineType.Focus]).GetMode(_httpExplorer);
        }

        public void SetWhiteBalance(CameraWhiteBalanceType wbType)
        {
            if (_engineCommands[CameraEngineType.WhiteBalance].ChangeState(_httpExplorer, wbType))
            {
                SendCallbackResult(new CmdResult(DeviceCommand.WhiteBalance, DeviceCommandResult.CommandComplete));
            }
        }

        public CameraWhiteBalanceType GetWhiteBalance()
        {
            // Auto scene mode reports white balance as Auto without a separate query.
            if (GetStateMode() == StateMode.Auto)
            {
                return CameraWhiteBalanceType.Auto;
            }

            return ((WhiteBalanceCommand)_engineCommands[CameraEngineType.WhiteBalance]).GetMode(_httpExplorer);
        }

        /// <summary>
        /// CheckState and the five methods after it have empty bodies in this driver, so calling
        /// them has no effect.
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
        }

        public void ReleaseStateCache()
        {
        }

        /// <summary>
        /// The callback runs on a thread-pool task, so callers never wait on the host and the
        /// callback does not run on the caller's thread; two callbacks sent in quick succession may
        /// run in either order.
        /// </summary>
        private void SendCallbackResult(CmdResult cmdResult)
        {
            Task.Run(() =>
            {
                _callbackReceived.CallbackReceivedData(cmdResult);
            });
        }


        public int GetMaxAvailablePresets()
        {
            return _presetManager.MaxAvailablePresets;
        }

        public IDevicePreset[] GetDevicePresets()
        {
            return _presetManager.Presets.ToArray();
        }

        /// <summary>
        /// Returns the same list as GetDevicePresets; this driver has no separate set of presets.
        /// </summary>
        public IDevicePreset[] GetAllDevicePresets()
        {
            return GetDevicePresets();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any preset that is not a PanasonicPreset. Each
        /// feature's speed is stored before its position call, and pan and tilt positions go out in
        /// one call through the Pan entry. Focus, iris and white balance positions are sent only
        /// when the preset marks them manual, while shutter and gain positions are always sent.
        /// </summary>
        public void SelectPreset(IDevicePreset dev_preset) {
            PanasonicPreset preset = (PanasonicPreset)dev_preset;

            _engineCommands[CameraEngineType.Pan].SetSpeed(preset.PanSpeed);
            _engineCommands[CameraEngineType.Tilt].SetSpeed(preset.TiltSpeed);
            ((PanTiltCommand)_engineCommands[CameraEngineType.Pan]).SetPosition(_httpExplorer, preset.PanPosition, preset.TiltPosition);
            _engineCommands[CameraEngineType.Zoom].SetSpeed(preset.ZoomSpeed);
            _engineCommands[CameraEngineType.Zoom].SetPosition(_httpExplorer, preset.ZoomPosition);
            _engineCommands[CameraEngineType.Focus].SetSpeed(preset.FocusSpeed);
            _engineCommands[CameraEngineType.Focus].ChangeState(_httpExplorer, preset.FocusAuto ? CameraFocusType.Auto : CameraFocusType.Manual);
            _engineCommands[CameraEngineType.StateMode].ChangeState(_httpExplorer, preset.FullStateModeAuto ? StateMode.Auto : StateMode.Manual);
            if (!preset.FocusAuto)
            {
                _engineCommands[CameraEngineType.Focus].SetPosition(_httpExplorer, preset.FocusPosition);
            }
            _engineCommands[CameraEngineType.Iris].ChangeState(_httpExplorer, preset.IrisAuto ? CameraIrisType.Auto : CameraIrisType.Manual);
            if (!preset.IrisAuto)
            {
                _engineCommands[CameraEngineType.Iris].SetPosition(_httpExplorer, preset.IrisPosition);
            }
            _engineCommands[CameraEngineType.Shutter].SetPosition(_httpExplorer, preset.ShutterPosition);
            _engineCommands[CameraEngineType.Gain].SetPosition(_httpExplorer, preset.GainPosition);
            _engineCommands[CameraEngineType.WhiteBalance].ChangeState(_httpExplorer, preset.WhiteBalanceAuto ? CameraWhiteBalanceType.Auto : CameraWhiteBalanceType.Manual);
            if (!preset.WhiteBalanceAuto)
            {
                _engineCommands[CameraEngineType.WhiteBalance].SetPosition(_httpExplorer, preset.WhiteBalanceValue);
            }
            // The return values of the calls above are not checked, so completion is reported
            // whatever the camera answered.
            SendCallbackResult(new CmdResult(DeviceCommand.SetPreset, DeviceCommandResult.CommandComplete));
        }

        /// <summary>
        /// An unknown id returns silently, with no callback.
        /// </summary>
        public void SelectPresetById(string presetId)
        {
            IDevicePreset preset = _presetManager.Presets.Find(x => x.Id == presetId);
            if (preset == null)
            {
                return;
            }

            SelectPreset(preset);
        }

        public void SavePreset(IDevicePreset dev_preset) {
            PanasonicPreset preset = (PanasonicPreset)dev_preset;

            // The ScheduleId from the device settings is converted to int and set on the preset
            // before the camera is read.
            preset.ScheduleId = Convert.ToInt32(_deviceSettings.ScheduleId);

            // Every value below is read live from the camera except the speeds, which come from
            // the command objects. If any read throws, the exception is caught, fields not yet
            // read keep the values the preset already had, and the preset is still saved.
            try
            {
                preset.PanPosition = _engineCommands[CameraEngineType.Pan].GetPosition(_httpExplorer);
                preset.TiltPosition = _engineCommands[CameraEngineType.Tilt].GetPosition(_httpExplorer);
                preset.PanSpeed = _engineCommands[CameraEngineType.Pan].GetSpeed();
                preset.TiltSpeed = _engineCommands[CameraEngineType.Tilt].GetSpeed();
                preset.ZoomPosition = _engineCommands[CameraEngineType.Zoom].GetPosition(_httpExplorer);
                preset.FocusAuto = ((FocusCommand)_engineCommands[CameraEngineType.Focus]).GetMode(_httpExplorer) == CameraFocusType.Auto ? true : false;
                // Focus, iris and white balance positions are read only in manual mode; in auto
                // mode the previously stored positions stay.
                if (!preset.FocusAuto)
                {
                    preset.FocusPosition = _engineCommands[CameraEngineType.Focus].GetPosition(_httpExplorer);
                }
                preset.FullStateModeAuto = ((SceneModeCommand)_engineCommands[CameraEngineType.StateMode]).GetMode(_httpExplorer) == StateMode.Auto ? true : false;
                preset.IrisAuto = ((IrisCommand)_engineCommands[CameraEngineType.Iris]).GetMode(_httpExplorer) == CameraIrisType.Auto ? true : false;
                if (!preset.IrisAuto)
                {
                    preset.IrisPosition = _engineCommands[CameraEngineType.Iris].GetPosition(_httpExplorer);
                }
                preset.ShutterPosition = _engineCommands[CameraEngineType.Shutter].GetPosition(_httpExplorer);
                preset.GainPosition = _engineCommands[CameraEngineType.Gain].GetPosition(_httpExplorer);
                preset.ZoomSpeed = _engineCommands[CameraEngineType.Zoom].GetSpeed();
                preset.FocusSpeed = _engineCommands[CameraEngineType.Focus].GetSpeed();
                preset.WhiteBalanceAuto = ((WhiteBalanceCommand)_engineCommands[CameraEngineType.WhiteBalance]).GetMode(_httpExplorer) == CameraWhiteBalanceType.Auto ? true : false;
                if (!preset.WhiteBalanceAuto)
                {
                    preset.WhiteBalanceValue = _engineCommands[CameraEngineType.WhiteBalance].GetPosition(_httpExplorer);
                }
            }
            catch (Exception ex)
            {
                String errorMessage = ex.Message;
            }

            // UpdatePreset stores the preset, then RefreshPresetList reloads all presets and
            // notifies the host.
            _presetManager.UpdatePreset(preset);
            RefreshPresetList();
        }

        public void RemovePreset(IDevicePreset preset)
        {
            _presetManager.RemovePreset(preset);
            RefreshPresetList();
        }

        /// <summary>
        /// Reloads from the manager so later preset arrays match what was stored, then reports
        /// completion; SavePreset, RemovePreset and ClearAllPresets all end here.
        /// </summary>
        public void RefreshPresetList()
        {
            _presetManager.LoadPresets();
            SendCallbackResult(new CmdResult(DeviceCommand.RefreshPresetsList, DeviceCommandResult.CommandComplete));
        }

        public void ClearAllPresets()
        {
            _presetManager.ClearAll();
            RefreshPresetList();
        }

        public void Dispose()
        {
            _presetManager.Dispose();
        }
    }
}
