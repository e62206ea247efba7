/*
 * Drives automatic camera switching for one scene. MonitorStart fills a CameraControlManager with
 * a CommonView per eligible device map and starts a loop. Every 50 ms, the loop advances device
 * timers and picks the device that should be shown. When that device's camera differs from the
 * current one, it updates CurrentCamera and raises OnSwitchView and, if configured,
 * OnEnterTitration. Detector reports come in through UpdateDetectorsStatus, which creates or
 * updates MicrophoneViews on worker threads chained to run in call order. The loop and the workers
 * share the devices under locker, and nothing runs unless CurrentCamera is in automatic mode.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Solrovan.Sys;

namespace Solrovan.ManCamSystem.Objects
{
    public class SwitchCameraLogic
    {
        private Thread switchMonitorThread;
        /// <summary>
        /// Starts true, so SwitchMonitorState reads false until MonitorStart launches the loop.
        /// </summary>
        private bool stopSwitchMonitorThread = true;
        private UsingCamera currentCamera = new UsingCamera();
        private ISceneItem activeScene;
        private CameraControlManager ccm = new CameraControlManager();
        public event SwitchView OnSwitchView;
        public event EnterTitration OnEnterTitration;
        private object locker = new object();
        
        /// <summary>
        /// Workers in creation order; each new one waits for the last entry to stop.
        /// </summary>
        private List<Thread> updateDetectorStateThreadQueue = new List<Thread>();

        public SwitchCameraLogic(ISceneItem sceneItem)
        {
            activeScene = sceneItem;
            currentCamera.ActiveSceneId = sceneItem.Id;
        }

        public bool SwitchMonitorState => !stopSwitchMonitorThread;    

        public UsingCamera CurrentCamera
        {
            get => currentCamera;
            set => currentCamera = value;
        }

        /// <summary>
        /// A scene with the same Id is ignored; any other value stops a running monitor, swaps the
        /// scene and restarts it so devices are rebuilt from the new scene.
        /// </summary>
        public ISceneItem ActiveScene
        {
            get => activeScene;
            set
            {
                ISceneItem newScene = value;

                if (activeScene != null && newScene != null)
                {
                    if (newScene.Id == activeScene.Id)
                        return;
                }

                bool currentMonitorState = SwitchMonitorState;

                if (currentMonitorState)
                {
                    MonitorStop();
                }

                activeScene = newScene;

                if (currentMonitorState)
                {
                    MonitorStart();
                }
            }
        }
        
        public void AddDevice(IDevice dev)
        {
            ccm.Add(dev);
        }

        public IDevice FindDevice(string deviceId)
        {
            return ccm.Find(deviceId);
        }

        public List<IDevice> FindDevices(string deviceId)
        {
            return ccm.FindAll(deviceId);
        }

        public List<IDevice> FindDevicesByDetectorId(string detectorId)
        {
            return ccm.FindAllByDetectorId(detectorId);
        }

        /// <summary>
        /// Ignored outside automatic mode; e.g. three quick calls give T1, T2, T3, where T2 polls
        /// until T1 stops and T3 until T2 stops.
        /// </summary>
        public void UpdateDetectorsStatus(Dictionary<ICustomItem, DetectorState> micStates)
        {
            if (!currentCamera.AutomaticMode) return;

            // The queue is emptied only when every thread in it has stopped; one live thread keeps
            // the whole chain.
            if (!updateDetectorStateThreadQueue.Exists(th => th.ThreadState != ThreadState.Stopped))
                updateDetectorStateThreadQueue.Clear();

            Thread updateThread = new Thread(UpdateDetectorsStatusThread);
            updateThread.Name = "UpdateDetectorsStatusThread";

            Thread prevThread = updateDetectorStateThreadQueue.Count > 0 ? updateDetectorStateThreadQueue[updateDetectorStateThreadQueue.Count - 1] : null;

            List<object> args = new List<object>();
            args.Add(prevThread);
            args.Add(micStates);

            updateDetectorStateThreadQueue.Add(updateThread);
            updateThread.Start(args);
        }

        /// <summary>
        /// A detector with no devices yet gets one MicrophoneView per device map the scene assigns
        /// to it, starting in the reported state; otherwise its devices get the new state, except
        /// in the skipped cases below.
        /// </summary>
        private void UpdateDetectorsStatusThread(object arg)
        {
            try
            {
                List<object> args = (List<object>)arg;

                if (args.Count != 2)
                {
                    DebugLog.DoDbgLog("ManCamSystem", "UpdateDetectorsStatusThread", "args.Count != 2");
                    return;
                }

                Thread prevThread = (Thread)args[0];

                while (prevThread != null && prevThread.ThreadState != ThreadState.Stopped)
                {
                    Thread.Sleep(50);
                }

                Dictionary<ICustomItem, DetectorState> micStates = (Dictionary<ICustomItem, DetectorState>)args[1];

                lock (locker)
                {
                    foreach (KeyValuePair<ICustomItem, DetectorState> item in micStates)
                    {
                        List<IDevice> findDev = FindDevicesByDetectorId(item.Key.Id);

                        if (findDev.Count == 0)
                        {
                            foreach (var activeDevMaps in activeScene.GetDevicesForDetector(item.Key.Id))
                            {
                                AddDevice(new MicrophoneView(activeDevMaps, item.Key, item.Value));
                            }

                            continue;
                        }

                        foreach (var dev in findDev)
                        {
                            // Activating is dropped for a device already above Deactivating, and
                            // Deactivating is dropped for a device already Deactivating.
                            if(dev.State > DetectorState.Deactivating && item.Value == DetectorState.Activating)
                                continue;
                            if(dev.State == DetectorState.Deactivating && item.Value == DetectorState.Deactivating)
                                continue;
                            dev.UpdateState(item.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and end only this worker; the next one sees it stopped and
                // proceeds.
                DebugLog.DoDbgLog("ManCamSystem", "UpdateDeviceStatus",
                    $"Exception in UpdateDetectorsStatusThread:{ex.Message}");
            }
        }

        /// <summary>
        /// Rebuilds the device set from scratch, so MicrophoneViews from earlier reports are
        /// dropped until their detectors report again.
        /// </summary>
        public void MonitorStart()
        {
            if (!currentCamera.AutomaticMode) return;

            MonitorStop();

            lock (locker)
            {
                ccm.Clear();

                var viewParam = activeScene.ViewLogicParam;
                var devMaps = activeScene.DeviceMapItems;

                if (devMaps != null)
                {
                    foreach (var devMap in devMaps)
                    {
                        if (devMap.VirtualDevice == null)
                        {
                            DebugLog.DoDbgLog("ManCamSystem", "MonitorStart",
                                $"Can`t find virtual device for preset {activeScene.Name}");
                            continue;
                        }

                        // External sources get no device, and a LargeView with detectors enters
                        // only as MicrophoneViews when a detector reports.
                        if (devMap.SourceType == VideoSourceType.ExternalAudio || devMap.SourceType == VideoSourceType.ExternalView)
                        {
                            continue;
                        }

                        if (devMap.SourceType == VideoSourceType.LargeView && devMap.DeviceDetectors.Count > 0)
                        {
                            continue;
                        }

                        var camView = new CommonView(devMap);

                        AddDevice(camView);
                    }
                }
                else
                {
                    // With no device maps the loop is not started.
                    DebugLog.DoDbgLog("ManCamSystem", "MonitorStart",
                        $"Can`t find common view camera for preset {activeScene.Name}");
                    return;
                }
            }

            stopSwitchMonitorThread = false;
            switchMonitorThread = new Thread(SwitchMonitorThreadCycle);
            switchMonitorThread.Name = "SwitchMonitorThread";
            switchMonitorThread.Start();
        }

        /// <summary>
        /// Waits up to one second; a loop still running afterwards exits on its next check because
        /// switchMonitorThread no longer refers to it, even if MonitorStart has reset the stop
        /// flag.
        /// </summary>
        public void MonitorStop()
        {
            if (switchMonitorThread != null)
            {
                stopSwitchMonitorThread = true;
                switchMonitorThread.Join(1000);
                switchMonitorThread = null;
            }
        }

        /// <summary>
        /// When no camera is active, takes the first CommonView, or else the first device, counts
        /// it as switched and makes its virtual device the active camera.
        /// </summary>
        private void SetDefaultActiveCamera()
        {
            if (!currentCamera.IsEmpty)
            {
                return;
            }

            var device = ccm.FindCmnViews();

            if (device.Count > 0)
            {
                var firstItem = device[0];
                firstItem.SwitchCount++;

                if (firstItem.DeviceMap != null && firstItem.DeviceMap.VirtualDevice != null)
                {
                    currentCamera.ActiveCameraId = firstItem.DeviceMap.VirtualDevice.Id;
                }
                return;
            }

            if (ccm.devicesList.Count == 0)
            {
                return;
            }

            var firstDevice = ccm.devicesList[0];
            firstDevice.SwitchCount++;

            if (firstDevice.DeviceMap != null && firstDevice.DeviceMap.VirtualDevice != null)
            {
                currentCamera.ActiveCameraId = firstDevice.DeviceMap.VirtualDevice.Id;
            }
        }

        /// <summary>
        /// ViewLogicParam is read once per thread; a scene change restarts the thread through
        /// ActiveScene.
        /// </summary>
        private void SwitchMonitorThreadCycle()
        {
            DateTime lastSwitchTime = DateTime.Now;

            var viewParam = activeScene.ViewLogicParam;

            while (!stopSwitchMonitorThread && currentCamera.AutomaticMode && switchMonitorThread == Thread.CurrentThread)
            {
                Thread.Sleep(50);

                try
                {
                    lock (locker)
                    {
                        ccm.CheckState(viewParam);

                        double timeFromLastSwitch = (DateTime.Now - lastSwitchTime).TotalMilliseconds;

                        // ChangeView is a minimum gap in milliseconds: with 2000, a switch at t=0
                        // blocks the next one until 2000 ms pass, while device timers still
                        // advance; continue releases the lock.
                        if (viewParam.IsChangeView && timeFromLastSwitch < viewParam.ChangeView)
                        {
                            continue;
                        }

                        var activeMap = activeScene.GetVirtualDevice(currentCamera.ActiveCameraId);

                        var activeDevice = ccm.FindByMap(activeMap);

                        var viewDevice = GetViewDevice(activeDevice);

                        // Between two different microphones the least-switched common view is
                        // shown and held for MinHoldCmnView ms; the sleep is inside the lock, so
                        // detector reports wait.
                        if (viewParam.IsSwitchWithCmnView && activeDevice is MicrophoneView && viewDevice is MicrophoneView
                            && activeDevice != null && viewDevice != null && activeDevice.Id != viewDevice.Id)
                        {
                            IDevice cmDevice = ccm.FindMinCmnView();
                            if (cmDevice != null)
                            {
                                SwitchView(activeDevice, cmDevice);
                                cmDevice.SwitchCount++;
                                Thread.Sleep(viewParam.MinHoldCmnView);
                            }
                        }

                        // The old device is still the one found before any in-between switch, so
                        // OnSwitchView gets that microphone's map as old.
                        if (SwitchView(activeDevice, viewDevice))
                        {
                            if (!string.IsNullOrEmpty(viewParam.TitrationAction))
                            {
                                // For TitrationSwitchCount 3, counts 0, 3, 6 before this switch
                                // fire, i.e. the 1st, 4th and 7th switches; 1 fires every time and
                                // 0 never.
                                bool isTitrationSwitchCount =
                                    viewParam.TitrationSwitchCount > 1 ? viewDevice.SwitchCount % viewParam.TitrationSwitchCount == 0 : true;

                                if(viewParam.TitrationSwitchCount > 0 & isTitrationSwitchCount)
                                {
                                    if(OnEnterTitration != null)
                                    {
                                        DeviceMap viewDevMap = FindDeviceMap(viewDevice);
                                        TitrationItem titration = null;

                                        if(viewDevMap != null && viewDevMap.VirtualDevice != null)
                                        {
                                            titration = GetTitrationItem(viewDevMap.VirtualDevice.Id);
                                        }

                                        if(titration != null)
                                        {
                                            string sendData = titration.ToString();

                                            if(!string.IsNullOrEmpty(sendData))
                                            {
                                                OnEnterTitration(viewParam.TitrationAction, sendData);
                                            }
                                        }
                                    }
                                }
                            }

                            // Marking the device MapToCamera starts its hold time if its state
                            // changes, and resetting lastSwitchTime starts the ChangeView gap.
                            viewDevice.SwitchCount++;
                            viewDevice.UpdateState(DetectorState.MapToCamera);
                            lastSwitchTime = DateTime.Now;
                        }
                    }
                }
                catch (Exception ex)
                {
                    DebugLog.DoDbgLog("ManCamSystem", "SwitchMonitorThreadCycle",
                        $"Exception in SwitchMonitor: {ex.Message}");
                }
            }
        }

        private TitrationItem GetTitrationItem(string camId)
        {
            if(activeScene == null)
                return null;

            return activeScene.TitrationItems.Find(x => x.DeviceId == camId);
        }

        /// <summary>
        /// A PlayerView is located through its detector, other devices through their device map Id.
        /// </summary>
        private DeviceMap FindDeviceMap(IDevice device)
        {
            if(activeScene == null || device == null)
                return null;

            if(device is PlayerView){
                return activeScene.GetFirstDeviceForDetector(device.Id);
            }

            return activeScene.FindDevice(device.Id);
        }

        /// <summary>
        /// Returns false with no change or event when there is no target, the target has no map, or
        /// its camera is already active; the old map may be null.
        /// </summary>
        private bool SwitchView(IDevice oldActiveDev, IDevice freshActiveDevice)
        {
            if (freshActiveDevice == null)
            {
                return false;
            }

            DeviceMap oldDevMap = FindDeviceMap(oldActiveDev);
            DeviceMap newDevMap = FindDeviceMap(freshActiveDevice);

            if (newDevMap == null)
            {
                return false;
            }

            if (currentCamera.ActiveCameraId == newDevMap.VirtualDevice.Id)
            {
                return false;
            }

            currentCamera.ActiveCameraId = newDevMap.VirtualDevice.Id;

            if (OnSwitchView != null)
            {
                OnSwitchView(oldDevMap, newDevMap);
            }

            return true;
        }

        /// <summary>
        /// Returns the device to show, or null to keep the current one. Devices on camera keep it
        /// while any of them ranks in the top priority of all waiting devices.
        /// </summary>
        private IDevice GetViewDevice(IDevice activeDevice)
        {
            var mapView = ccm.FindByState(DetectorState.MapToCamera);
            mapView.AddRange(ccm.FindByState(DetectorState.Deactivating));

            if (mapView.Count > 0)
            {
                var notActiveItems = new List<IDevice>(mapView);
                notActiveItems.AddRange(ccm.FindByState(DetectorState.NeedMapToCamera));
                notActiveItems.AddRange(ccm.FindByState(DetectorState.ActiveSwitch));
                notActiveItems = CameraControlManager.SelectPriorityDevices(notActiveItems);

                if (IsDevicesPriorityHigher(mapView, notActiveItems))
                {
                    return null;
                }

                // The combined list always holds mapView's devices, so mapView is cleared here and
                // is empty for the next step.
                if (notActiveItems.Count > 0)
                    mapView.Clear();
            }

            mapView.AddRange(ccm.FindByState(DetectorState.NeedMapToCamera));
            mapView = CameraControlManager.SelectPriorityDevices(mapView);

            if (mapView.Count > 0)
            {
                var activeItems = new List<IDevice>(mapView);
                activeItems.AddRange(ccm.FindByState(DetectorState.ActiveSwitch));      
                activeItems = CameraControlManager.SelectPriorityDevices(activeItems);

                var isPriotyHigher = IsDevicesPriorityHigher(mapView, activeItems);

                // NeedMapToCamera devices are kept only if one of them reaches the top priority
                // shared with ActiveSwitch devices; otherwise ActiveSwitch devices are used, then
                // the least-switched CommonView.
                if (!isPriotyHigher)
                {
                    mapView.Clear();
                }
            }

            if (mapView.Count == 0)
            {
                mapView.AddRange(ccm.FindByState(DetectorState.ActiveSwitch));
                mapView = CameraControlManager.SelectPriorityDevices(mapView);
            }

            if (mapView.Count == 0)
            {
                return ccm.FindMinCmnView();
            }

            if (mapView.Count == 1)
            {
                return mapView[0];
            }

            // Sort places a PlayerView first among equal priorities, so it wins any tie.
            if (mapView[0] is PlayerView)
                return mapView[0];

            IDevice deactivating = mapView.Find(dev => dev.State == DetectorState.Deactivating);

            if (deactivating != null)
            {
                return deactivating;
            }

            // The shown device is dropped; if it was the only candidate, the checks below end with
            // null.
            mapView.RemoveAll(dev => activeDevice != null && activeDevice.Id == dev.Id);

            // When no remaining candidate has a non-CommonView source, the least-switched
            // CommonView among them is chosen.
            if (!mapView.Exists(dev =>
            {
                var dm = FindDeviceMap(dev);

                if(dm == null)
                    return false;
                
                return dm.SourceType != VideoSourceType.CommonView;
            }))
            {
                var cmnViews = mapView.FindAll(item =>
                {
                    if(!(item is CommonView))
                        return false;

                    return true;
                });

                return GetSwitchCountDevice(cmnViews, true);
            }

            if (mapView.Count == 1)
                return mapView[0];

            // Candidates whose source type differs from the active device's are preferred, e.g.
            // after a LargeView other LargeView maps are avoided when possible.
            var activeDevices = mapView.FindAll(item =>
            {
                if (activeDevice != null && activeDevice.DeviceMap != null &&
                    item.DeviceMap != null && item.DeviceMap.SourceType == activeDevice.DeviceMap.SourceType)
                    return false;
                return true;
            });

            return GetSwitchCountDevice(activeDevices.Count > 0 ? activeDevices : mapView, true);
        }

        /// <summary>
        /// Linear scan for the lowest or highest SwitchCount; ties keep the earlier item and an
        /// empty list gives null.
        /// </summary>
        public IDevice GetSwitchCountDevice(List<IDevice> devices, bool minSwitchCount)
        {
            IDevice foundItem = null;

            foreach (IDevice item in devices)
            {
                if (foundItem == null)
                    foundItem = item;
                else
                {
                    if (minSwitchCount)
                        foundItem = foundItem.SwitchCount > item.SwitchCount ? item : foundItem;
                    else
                        foundItem = foundItem.SwitchCount < item.SwitchCount ? item : foundItem;
                }
            }

            return foundItem;
        }

        /// <summary>
        /// True when any device in the first list also appears, by Id, in the second.
        /// </summary>
        private bool IsDevicesPriorityHigher(List<IDevice> checkDevices, List<IDevice> allDevices)
        {
            return checkDevices.Exists(curDev => allDevices.Exists(nextDev => curDev.Id == nextDev.Id));
        }
    }
}
