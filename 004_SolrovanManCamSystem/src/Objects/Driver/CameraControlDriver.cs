/*
 * Presents several protocol-specific camera drivers as one IDeviceDriver. The constructor builds
 * one driver per configured device and makes the first one the active driver. Most control and
 * preset calls go only to the active driver and return a neutral default when there is none.
 * Device listing, refresh, reset, preset-wide operations and disposal run across every driver.
 * SetActiveCamera changes the active driver by finding the driver that reports the given camera.
 * Remote clients register callback channels through CallbackSubscribe, and CallbackReceivedData
 * pushes command results to each open subscriber.
 */
using Solrovan.Plugins;
using Solrovan.Sys;
using D3API.Common.Generic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace Solrovan.ManCamSystem.Objects.Driver
{
    /// <summary>
    /// Single instance mode makes one object serve every client session, so the driver list, active
    /// driver and subscriber list are shared across sessions.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CameraControlDriver : IDeviceDriver, IDeviceDriverPreset, IDisposable, ICallbackReceived
    {
        /// <summary>
        /// Holds the driver that single-camera calls are routed to; null means no driver is active.
        /// </summary>
        SafeObject<IDeviceDriver> _activeCamera = new SafeObject<IDeviceDriver>();

        private readonly ThreadSafeList<IDeviceDriver> _devices = new ThreadSafeList<IDeviceDriver>();

        /// <summary>
        /// Guarded by a lock on the list itself, because subscribe, unsubscribe and result delivery
        /// can run on different threads.
        /// </summary>
        List<IDeviceDriverCallback> callbackSubscribers = new List<IDeviceDriverCallback>();

        /// <summary>
        /// Each driver gets this object as its second argument; this class implements
        /// ICallbackReceived, whose CallbackReceivedData relays results to subscribers. An
        /// exception is logged and swallowed, so a failure partway through leaves only the drivers
        /// built before it.
        /// </summary>
        public CameraControlDriver(IPluginSite plugSite, List<VideoDevice> device_settings)
        {
            try
            {
                foreach (var d in device_settings)
                {
                    switch (d.ProtocolType)
                    {
                        case CameraProtocolType.Vaddio:
                            _devices.Add(new ProductionViewVaddioDriver(plugSite, this, d));
                            break;
                        case CameraProtocolType.Visca:
                            _devices.Add(new ViscaCameraDriver(plugSite, this, d));
                            break;
                        case CameraProtocolType.Panasonic:
                            _devices.Add(new Panasonic.PanasonicCameraDriver(plugSite, this, d));
                            break;
                        case CameraProtocolType.ViscaJvc:
                            _devices.Add(new ViscaJvc.ViscaJvcCameraDriver(plugSite, this, d));
                            break;
                        // A protocol type not listed above is skipped without a log entry, and
                        // that device gets no driver.
                        default:
                            break;
                    }
                }

                // Defaults to the first driver in the list; if no device matched a protocol the
                // active driver is null and a warning is logged.
                this._activeCamera.Item = _devices.FirstOrDefault();
                CheckActiveCamera();
            }
            catch (Exception e)
            {
                DebugLog.DoDbgLog("CameraControlDriver", "CameraControlDriver", e.Message, EVT_LOG_TYPE.EL_ERROR);
            }
        }

        /// <summary>
        /// Logs a warning on every call made while no driver is active, so repeated calls without a
        /// selected camera repeat the log entry.
        /// </summary>
        private bool CheckActiveCamera()
        {
            if (this._activeCamera.Item == null)
            {
                DebugLog.DoDbgLog("CameraControlDriver", "CameraControlDriver", "Active driver for camera not selected", EVT_LOG_TYPE.EL_WARNING);
                return false;
            }

            return true;
        }

        public void RefreshDevicesList()
        {
            // Works on an array snapshot, so the loop does not run over the live thread-safe list.
            _devices.ToArray().ToList().ForEach(x => x.RefreshDevicesList());
        }

        /// <summary>
        /// Concatenates the cameras from every driver, keeping driver order.
        /// </summary>
        public ICamera[] GetDevices()
        {
            var devList = _devices.ToArray().ToList();
            var cameras = new List<ICamera>();
            devList.ForEach(x => cameras.AddRange(x.GetDevices()));
            return cameras.ToArray();
        }

        /// <summary>
        /// The owning driver is found by matching camera Id only. If no driver reports that Id, the
        /// active driver becomes null, the previous selection is lost and later routed calls return
        /// defaults until a known camera is selected.
        /// </summary>
        public void SetActiveCamera(ICamera device)
        {
            _activeCamera.Item =
                _devices.FirstOrDefault(driver => driver.GetDevices().ToList().Exists(x => x.Id == device.Id));

            if(!CheckActiveCamera())
                return;

            // The chosen driver is also told which of its cameras to use.
            _activeCamera.Item.SetActiveCamera(device);
        }

        public ICamera GetActiveCamera()
        {
            if (!CheckActiveCamera())
                return null;

            return _activeCamera.Item.GetActiveCamera();
        }

        public State GetPowerState()
        {
            if (!CheckActiveCamera())
                return State.None;

            return _activeCamera.Item.GetPowerState();
        }

        public void SetPower(State power)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetPower(power);
        }

        public void SetStateMode(StateMode stateMode)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetStateMode(stateMode);
        }

        public StateMode GetStateMode()
        {
            if (!CheckActiveCamera())
                return StateMode.None;

            return _activeCamera.Item.GetStateMode();
        }

        public void SetIris(CameraIrisType irisType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetIris(irisType);
        }

        /// <summary>
        /// With no active driver the iris, shutter, gain, focus and white balance getters all
        /// report Auto.
        /// </summary>
        public CameraIrisType GetIris()
        {
            if (!CheckActiveCamera())
                return CameraIrisType.Auto;

            return _activeCamera.Item.GetIris();
        }

        public void SetShutter(CameraShutterType shutterType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetShutter(shutterType);
        }

        public CameraShutterType GetShutter()
        {
            if (!CheckActiveCamera())
                return CameraShutterType.Auto;

            return _activeCamera.Item.GetShutter();
        }

        public void SetGain(CameraGainType gainType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetGain(gainType);
        }

        public CameraGainType GetGain()
        {
            if (!CheckActiveCamera())
                return CameraGainType.Auto;

            return _activeCamera.Item.GetGain();
        }

        public void SetFocus(CameraFocusType focusType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetFocus(focusType);
        }

        public CameraFocusType GetFocus()
        {
            if (!CheckActiveCamera())
                return CameraFocusType.Auto;

            return _activeCamera.Item.GetFocus();
        }

        public void SetWhiteBalance(CameraWhiteBalanceType wbType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SetWhiteBalance(wbType);
        }

        public CameraWhiteBalanceType GetWhiteBalance()
        {
            if (!CheckActiveCamera())
                return CameraWhiteBalanceType.Auto;

            return _activeCamera.Item.GetWhiteBalance();
        }

        public EngineValue GetEngineValue(CameraEngineType engineType)
        {
            // A 0 to 0 range with value 0, so ChangeValue on it can never move the value.
            if (!CheckActiveCamera())
                return new EngineValue(0, 0, 0);

            return _activeCamera.Item.GetEngineValue(engineType);
        }

        public string GetCustomValue(CameraEngineType engineType)
        {
            if (!CheckActiveCamera())
                return "";
            return _activeCamera.Item.GetCustomValue(engineType);
        }

        public void SetSpeed(CameraEngineType engineType, int speed)
        {
            if (!CheckActiveCamera())
                return;
            
            _activeCamera.Item.SetSpeed(engineType, speed);
        }

        public void Zoom(CameraZoomType zoomType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.Zoom(zoomType);
        }

        public void MoveDevice(CameraMoveType moveType)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.MoveDevice(moveType);
        }

        public void CheckState()
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.CheckState();
        }

        /// <summary>
        /// An active driver is required, yet the reset is sent to every driver, not only the active
        /// one.
        /// </summary>
        public void ResetCamerasState()
        {
            if (!CheckActiveCamera())
                return;

            var devList = _devices.ToArray().ToList();
            devList.ForEach(x => x.ResetCamerasState());
        }

        public int GetMaxAvailablePresets()
        {
            if (!CheckActiveCamera())
                return 0;

            return _activeCamera.Item.GetMaxAvailablePresets();
        }

        public IDevicePreset[] GetDevicePresets()
        {
            // Returns null, not an empty array, when no driver is active.
            if (!CheckActiveCamera())
                return null;

            return _activeCamera.Item.GetDevicePresets();
        }

        /// <summary>
        /// Gathers the presets of every driver into one array, regardless of which driver is
        /// active.
        /// </summary>
        public IDevicePreset[] GetAllDevicePresets()
        {
            var devList = _devices.ToArray();

            var presetList = new List<IDevicePreset>();

            foreach (var dev in _devices)
            {
                presetList.AddRange(dev.GetDevicePresets());
            }

            return presetList.ToArray();
        }

        public void SelectPreset(IDevicePreset preset)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SelectPreset(preset);
        }

        /// <summary>
        /// Sends the id to every driver without checking for an active driver.
        /// </summary>
        public void SelectPresetById(string presetId)
        {
            var devList = _devices.ToArray();
            foreach (var dev in devList)
            {
                dev.SelectPresetById(presetId);
            }
        }

        public void SavePreset(IDevicePreset preset)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.SavePreset(preset);
        }

        public void RemovePreset(IDevicePreset preset)
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.RemovePreset(preset);
        }

        public void RefreshPresetList()
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.RefreshPresetList();
        }

        public void ClearAllPresets()
        {
            var devList = _devices.ToArray().ToList();
            devList.ForEach(x => x.ClearAllPresets());
        }

        /// <summary>
        /// Disposes each driver but leaves them in the list.
        /// </summary>
        public void Dispose()
        {
            var devList = _devices.ToArray().ToList();
            devList.ForEach(x => x.Dispose());
        }

        /// <summary>
        /// OperationContext.Current exists only inside a service operation, so this must be called
        /// by a remote client through the service. A channel already in the list is not added
        /// twice.
        /// </summary>
        public void CallbackSubscribe()
        {
            var callback = OperationContext.Current.GetCallbackChannel<IDeviceDriverCallback>();
            lock (callbackSubscribers)
            if (!callbackSubscribers.Contains(callback))
            {
                callbackSubscribers.Add(callback);
            }
        }

        public void CallbackUnsubscribe()
        {
            var callback = OperationContext.Current.GetCallbackChannel<IDeviceDriverCallback>();
            lock (callbackSubscribers)
            if (callbackSubscribers.Contains(callback))
            {
                callbackSubscribers.Remove(callback);
            }
        }

        public void PrepareStateCache()
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.PrepareStateCache();
        }

        public void ReleaseStateCache()
        {
            if (!CheckActiveCamera())
                return;

            _activeCamera.Item.ReleaseStateCache();
        }

        /// <summary>
        /// Copies the subscriber list under the lock so the remote Receive calls run without
        /// holding it. Channels that are not Opened are skipped, and a failing subscriber is logged
        /// without stopping delivery to the others. Afterwards every channel that is not Opened is
        /// removed, so closed or faulted clients drop out after the next result.
        /// </summary>
        public void CallbackReceivedData(CmdResult cmdResult)
        {
            List<IDeviceDriverCallback> subscribers;
            lock (callbackSubscribers)
                subscribers = callbackSubscribers.ToList();

            subscribers.ForEach((callback) =>
            {
                if (((ICommunicationObject) callback).State != CommunicationState.Opened)
                    return;

                try
                {
                    callback.Receive(cmdResult.DeviceCommand, cmdResult.DeviceCommandResult);
                }
                catch (Exception e)
                {
                    DebugLog.DoDbgLog("CameraControlDriver", "CallbackReceivedData", e.Message, EVT_LOG_TYPE.EL_WARNING);
                }
            });

            lock (callbackSubscribers)
            callbackSubscribers.RemoveAll(
                (callback) => !(((ICommunicationObject) callback).State == CommunicationState.Opened));
        }
    }
}
