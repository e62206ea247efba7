/*
 * Keeps a list of signal detectors stored in user settings and reports their combined state to the
 * VisualRadioPlugin module through events. Activate reads the settings, subscribes to events and
 * starts a background thread. That thread attaches each non-test detector to the recorder device
 * named by its ResDeviceId, then waits for the stop flag and detaches them. A status post of all
 * detectors is sent on a get_status request from VisualRadio and on every detector status change.
 * DU_GPI events update each detector's GpiState bit, which is folded into the next post. The
 * detector list is shared by the checker thread, the event handler and the add/remove methods.
 */
using System;
using System.Collections.Generic;
using Solrovan.SolrovanMedia;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Plugins;
using Solrovan.Sys;
using Thread = System.Threading.Thread;

namespace Solrovan.ManCamSystem.Detector
{
    /// <summary>
    /// Plugin-side manager for signal detectors; it is an event endpoint, so OnEvent receives what
    /// ReSubscribeEvents subscribes to.
    /// </summary>
    public class SignalDetector : IEventEndPoint
    {
        /// <summary>
        /// На каждое подключенное устройство может быть по несколько дополнительных мест в которые можно вставить GPI-вход от морды ГВ
        /// или любой другой GPI-вход
        /// </summary>
        public int DeviceDetectorCountLimit { get; set; }

        /// <summary>
        /// List order defines the SignalDevice_{i} index used when saving and loading;
        /// SignalDevicesList hands out this same list, not a copy.
        /// </summary>
        private List<DeviceDetector> DeviceDetectors = new List<DeviceDetector>();
        /// <summary>
        /// Address table loaded from the same settings node; GetModuleAddress reads it on every
        /// event and every status post.
        /// </summary>
        private ModuleAddressManager addressManager = new ModuleAddressManager();
        private IValueContainer settingsContainer;
        private string settingsRootNodeName = "SignalDetectorSettings";
        private IEventServerConnection EventSubscription;

        /// <summary>
        /// Polled by the checker thread every 250 ms; setting it true ends the wait loop and
        /// triggers detector teardown.
        /// </summary>
        private bool StopSignalCheckerThread;
        private Thread SignalCheckerThread;

        /// <summary>
        /// Событие регулярно срабатывает при срабатывании физического устройства - индикатора сигнала
        /// </summary>
        public event UpdateIndicatorLevel OnUpdateIndicatorLevel;

        /// <summary>
        /// Имя события, которое передается при запросе состояния модуля
        /// </summary>
        private const string SignalDetectorStatusEventName = "status";
        /// <summary>
        /// Subscribed once per SolrovanEvt module address, but answered only when the sender equals
        /// the VisualRadioPlugin address.
        /// </summary>
        private const string GetSignalDetectorEventName = "get_status";
        /// <summary>
        /// GPI change events, subscribed with no address filter.
        /// </summary>
        private const string EventCmdDuGpi = "DU_GPI";

        /// <summary>
        /// Возвращает объект для работы с обращениями
        /// </summary>
        public ModuleAddressManager ModuleAddressManager
        {
            get { return addressManager; }
            set { addressManager = value; }
        }

        /// <summary>
        /// Order matters: the settings node must exist before LoadSettings, the connection before
        /// ReSubscribeEvents, and addresses must be loaded before subscribing. The checker starts
        /// last because its thread reads the detector list only once at start.
        /// </summary>
        public void Activate(IPluginSitePersist environment)
        {
            settingsContainer = environment.GetSettingsNode(SettingsScope.User);
            //Подписываемся на события
            EventSubscription = EventManager.Connect(this, "SignalDeviceDetectorThread");

            LoadSettings();
            ReSubscribeEvents();
            StartSignalChecker();
        }

        /// <summary>
        /// Смотрим какие нужно подписаться события и подписываемся
        /// </summary>
        public void ReSubscribeEvents()
        {
            // Drops all current subscriptions first so repeated calls do not stack duplicates.
            EventSubscription.UnSubscribe();
            foreach (IModuleAddress moduleAddress in addressManager.ModuleList.FindAll(x =>
                x.AddressType == ModuleAddressType.SolrovanEvt))
            {
                // EvtAddress splits the stored address string into the Module and Host used for
                // the subscription filter.
                EvtAddress evtAddress = new EvtAddress(moduleAddress.Address);
                EventSubscription.Subscribe(GetSignalDetectorEventName, null, evtAddress.Module, evtAddress.Host);
            }

            EventSubscription.Subscribe(EventCmdDuGpi);
        }

        /// <summary>
        /// Stops the thread first, so detectors are detached before saving; after this
        /// EventSubscription is null, so ReSubscribeEvents needs another Activate.
        /// </summary>
        public void Deactivate()
        {
            StopSignalChecker();
            SaveSettings();
            EventSubscription.UnSubscribe();
            EventSubscription.Disconnect();
            EventSubscription = null;
        }

        public void LoadSettings()
        {
            // Cleared first, so a missing settings node leaves the list empty rather than keeping
            // old detectors.
            DeviceDetectors.Clear();
            IValueContainer moduleSettings = settingsContainer.FindNode(settingsRootNodeName);
            if (moduleSettings != null)
            {
                // Stored count is clipped to the limit: with 5 stored and a limit of 3, only
                // SignalDevice_0..SignalDevice_2 are loaded; a limit of 0 loads none.
                int count = System.Math.Min(DeviceDetectorCountLimit,
                    System.Convert.ToInt32(moduleSettings.GetValue("SignalDevicesCount")));
                for (int i = 0; i < count; i++)
                {
                    // Every field lives under a key of the form SignalDevice_{i}\Field.
                    string csnDspName = string.Format("SignalDevice_{0}", i);
                    DeviceDetector det = new DeviceDetector();
                    det.Id = System.Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\UniqId", csnDspName)));
                    det.DetectorId = System.Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\Id", csnDspName)));
                    det.Name = System.Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\Name", csnDspName)));
                    det.ResDeviceId =
                        System.Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\RecDevId", csnDspName)));
                    det.TopLevelValue =
                        System.Convert.ToInt32(
                            moduleSettings.GetValue(string.Format(@"{0}\TopLevelValue", csnDspName)));
                    det.BottomLevelValue =
                        System.Convert.ToInt32(
                            moduleSettings.GetValue(string.Format(@"{0}\BottomLevelValue", csnDspName)));
                    det.BottomLevelResponsePeriod =
                        System.Convert.ToDouble(
                            moduleSettings.GetValue(string.Format(@"{0}\BottomLevelResponsePeriod", csnDspName)));

                    // These three values are optional; when absent the detector keeps whatever
                    // defaults DeviceDetector gives them.
                    object settingsValue = moduleSettings.GetValue(string.Format(@"{0}\LowFreq", csnDspName));
                    if (settingsValue != null)
                        det.LowFreq = System.Convert.ToInt32(settingsValue);
                    settingsValue = moduleSettings.GetValue(string.Format(@"{0}\HighFreq", csnDspName));
                    if (settingsValue != null)
                        det.HighFreq = System.Convert.ToInt32(settingsValue);
                    settingsValue = moduleSettings.GetValue(string.Format(@"{0}\MiddleAmpWeight", csnDspName));
                    if (settingsValue != null)
                        det.MiddleAmpWeight = System.Convert.ToInt32(settingsValue);

                    // Flags are stored as integers 0/1; any nonzero stored value reads back as
                    // true.
                    det.UsingLeftChannel =
                        System.Convert.ToBoolean(Convert.ToInt32(moduleSettings.GetValue(string.Format(@"{0}\UsingLeftChannel", csnDspName))));
                    det.UsingRightChannel =
                        System.Convert.ToBoolean(Convert.ToInt32(moduleSettings.GetValue(string.Format(@"{0}\UsingRightChannel", csnDspName))));

                    det.GpiName = Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\GpiName", csnDspName)));
                    det.UseGpi = Convert.ToBoolean(Convert.ToInt32(moduleSettings.GetValue(string.Format(@"{0}\UseGpi", csnDspName))));
                    // An empty GpiBit string means no bit is assigned (null), matching
                    // SaveSettings which writes "" for null; OnEvent ignores detectors without a
                    // bit.
                    string gpitxt = Convert.ToString(moduleSettings.GetValue(string.Format(@"{0}\GpiBit", csnDspName)));
                    det.GpiBit = string.IsNullOrEmpty(gpitxt) ? null : (int?)Convert.ToInt32(gpitxt);
                    det.TestMode =
                        System.Convert.ToBoolean(Convert.ToInt32(moduleSettings.GetValue(string.Format(@"{0}\TestMode", csnDspName))));

                    DeviceDetectors.Add(det);
                }

                // The address table is only loaded when the node exists.
                addressManager.Load(moduleSettings);
            }
            // VisualRadioPlugin is registered after every load, whether or not settings were
            // found, so status posts always look for it.
            addressManager.AddModule("VisualRadioPlugin", ModuleAddressType.SolrovanEvt);
        }

        public void SaveSettings()
        {
            // Creates the root node on first save so the keys below have somewhere to go.
            IValueContainer moduleSettings = settingsContainer.FindNode(settingsRootNodeName);
            if (moduleSettings == null)
                moduleSettings = settingsContainer.CreateNode(settingsRootNodeName, settingsRootNodeName);
            // Writes the current list length; LoadSettings later reads back at most
            // DeviceDetectorCountLimit of these entries.
            moduleSettings.SetValue("SignalDevicesCount", DeviceDetectors.Count);
            for (int i = 0; i < DeviceDetectors.Count; i++)
            {
                DeviceDetector detector = DeviceDetectors[i];
                string csnDspName = string.Format("SignalDevice_{0}", i);
                moduleSettings.SetValue(string.Format(@"{0}\UniqId", csnDspName), detector.Id.ToString());
                moduleSettings.SetValue(string.Format(@"{0}\Id", csnDspName), detector.DetectorId);
                moduleSettings.SetValue(string.Format(@"{0}\Name", csnDspName), detector.Name);
                // A null recorder id is saved as an empty string.
                moduleSettings.SetValue(string.Format(@"{0}\RecDevId", csnDspName),
                    detector.ResDeviceId == null ? "" : detector.ResDeviceId);
                    
                moduleSettings.SetValue(string.Format(@"{0}\TopLevelValue", csnDspName), detector.TopLevelValue.ToString());
                moduleSettings.SetValue(string.Format(@"{0}\BottomLevelValue", csnDspName), detector.BottomLevelValue.ToString());
                moduleSettings.SetValue(string.Format(@"{0}\BottomLevelResponsePeriod", csnDspName), detector.BottomLevelResponsePeriod.ToString());
                moduleSettings.SetValue(string.Format("{0}\\LowFreq", csnDspName), detector.LowFreq.ToString());
                moduleSettings.SetValue(string.Format("{0}\\HighFreq", csnDspName), detector.HighFreq.ToString());
                moduleSettings.SetValue(string.Format("{0}\\MiddleAmpWeight", csnDspName), detector.MiddleAmpWeight.ToString());
                // Booleans are written as 0/1 integers, the form LoadSettings parses with ToInt32
                // then ToBoolean.
                moduleSettings.SetValue(string.Format(@"{0}\UsingLeftChannel", csnDspName), Convert.ToInt32(detector.UsingLeftChannel));
                moduleSettings.SetValue(string.Format(@"{0}\UsingRightChannel", csnDspName), Convert.ToInt32(detector.UsingRightChannel));
                moduleSettings.SetValue(string.Format(@"{0}\GpiName", csnDspName), detector.GpiName);
                moduleSettings.SetValue(string.Format(@"{0}\GpiBit", csnDspName), detector.GpiBit.HasValue ? detector.GpiBit.ToString() : "");
                moduleSettings.SetValue(string.Format(@"{0}\UseGpi", csnDspName), Convert.ToInt32(detector.UseGpi));
                moduleSettings.SetValue(string.Format(@"{0}\TestMode", csnDspName), Convert.ToInt32(detector.TestMode));
            }
            addressManager.Save(moduleSettings);
        }

        /// <summary>
        /// Additions beyond the limit are dropped with no error: with a limit of 2 and two
        /// detectors present, a third call does nothing.
        /// </summary>
        public void AddSignalDevice(DeviceDetector device)
        {
            if (DeviceDetectors.Count >= DeviceDetectorCountLimit)
                return;

            DeviceDetectors.Add(device);
        }

        /// <summary>
        /// The checker thread reads the list only at start and at stop, so add and remove take
        /// effect on running checks after StopSignalChecker and StartSignalChecker.
        /// </summary>
        public void RemoveSignalDevice(DeviceDetector device)
        {
            DeviceDetectors.Remove(device);
        }

        public List<DeviceDetector> SignalDevicesList
        {
            get { return DeviceDetectors; }
        }

        #region ForManagerLogic

        /// <summary>
        /// Если у нас есть подключенные по событиям источник и подключения DB или IceCast,
        /// по событию Detecting сообщаем модулю VisualRadio состояниее наших детекторов.
        /// VisualRadio будет отображать состояние по телепорту
        /// а DB и IceCast будут отображать состояние по AudioBridge
        /// (они подключены своими настройками напрямую к VisualRadio,
        /// а VisualRadio получив состояния наших детекторов проксирует их в AudioBridge)
        /// </summary>
        public void Detecting()
        {
            PostSignalDetectorState();
        }

        /// <summary>
        /// Builds one status event holding a "channel" child per detector with its DetectorId and
        /// 0/1 status, addressed to VisualRadioPlugin; the receiver is an empty string when that
        /// address is unknown.
        /// </summary>
        private void PostSignalDetectorState()
        {
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = this.EventEndPointName;
            evt.Type = SignalDetectorStatusEventName;
            evt.Receiver = GetModuleAddress("VisualRadioPlugin");

            if (DeviceDetectors != null)
                foreach (DeviceDetector deviceDetector in DeviceDetectors)
                {
                    IValueContainer childNode = evt.CreateNode("channel", "");
                    childNode.SetValue("id", deviceDetector.DetectorId);
                    // With UseGpi the status needs both GPI and signal: GpiState false and
                    // SignalExists true gives 0; without UseGpi only SignalExists counts.
                    childNode.SetValue(SignalDetectorStatusEventName, Convert.ToInt32(deviceDetector.UseGpi ? (deviceDetector.GpiState && deviceDetector.SignalExists) : deviceDetector.SignalExists));
                }

            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Получаем адрес нужного модуля
        /// </summary>
        /// <param name="moduleName">Имя модуля</param>
        /// <returns>ModuleAddress</returns>
        private string GetModuleAddress(string moduleName)
        {
            // Returns an empty string and logs a warning when the module is unregistered or its
            // address is empty; callers use the result without further checks.
            IModuleAddress address = addressManager.GetModuleByName(moduleName);
            if (address == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName,
                    string.Format("Can`t find Address for module {0}", moduleName), EVT_LOG_TYPE.MSG_WRNING);
                return string.Empty;
            }
            if (string.IsNullOrEmpty(address.Address))
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName,
                    string.Format("Module Address is NULL for module {0}", moduleName), EVT_LOG_TYPE.MSG_WRNING);
                return string.Empty;
            }
            return address.Address;
        }

        #endregion ForManagerLogic

        #region IEventEndPoint

        public string EventEndPointName
        {
            get { return "SignalDetectorManagerPlugin"; }
        }

        /// <summary>
        /// Accepts every event; all filtering happens in OnEvent.
        /// </summary>
        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Ignores events this endpoint sent itself, such as its own status posts.
            if (evt.Sender == EventEndPointName) return null;
            string visualRadioAddress = GetModuleAddress("VisualRadioPlugin");
            // get_status is honoured only from the exact VisualRadio address; other modules
            // subscribed for it get no reply.
            if (evt.Sender == visualRadioAddress)
            {
                if (evt.Type == GetSignalDetectorEventName)
                {
                    PostSignalDetectorState();
                }
            }

            // DU_GPI is processed from any sender.
            if (evt.Type == EventCmdDuGpi)
            {
                string duName = ((IValueContainer) evt).GetValue("DU_COM_NAME").ToString();
                long newVal = Convert.ToInt64(((IValueContainer) evt).GetValue("NEW_VAL"));
                long oldVal = Convert.ToInt64(((IValueContainer) evt).GetValue("OLD_VAL"));

                // Every detector bound to this GPI name and having a bit takes that bit of the new
                // value; several detectors may share one name.
                DeviceDetectors.ForEach(dev =>
                {
                    if (dev.GpiName == duName && dev.GpiBit.HasValue)
                    {
                        // Example: NEW_VAL 5 (binary 101) with GpiBit 2 gives (5>>2)&1 = 1, so
                        // true; with GpiBit 1 it gives 0, so false. No status post is sent here;
                        // the next post carries the new state.
                        dev.GpiState = (((newVal >> dev.GpiBit.Value) & 0x1) == 1L);
                    }
                });
            }

            return null;
        }
        #endregion IEventEndPoint

        #region TestThread
        /// <summary>
        /// Resets the stop flag before starting, otherwise a thread started after StopSignalChecker
        /// would exit at once.
        /// </summary>
        public void StartSignalChecker()
        {
            StopSignalCheckerThread = false;
            SignalCheckerThread = new Thread(SignalChecker);
            SignalCheckerThread.Name = "SignalCheckerThread";
            SignalCheckerThread.Start();
        }

        /// <summary>
        /// Waits at most 500 ms; the thread checks the flag every 250 ms, and the reference is
        /// cleared whether or not it has finished.
        /// </summary>
        public void StopSignalChecker()
        {
            StopSignalCheckerThread = true;
            if (SignalCheckerThread != null)
                SignalCheckerThread.Join(500);
            SignalCheckerThread = null;
        }

        /// <summary>
        /// Runs on the checker thread: returns without starting anything if no device manager
        /// exists, otherwise reads the media device list once and matches each detector to a
        /// recorder with the same Id.
        /// </summary>
        private void SignalChecker()
        {
            var dmManager = SolrovanEnvironment.DmManagerImpl;
            if (dmManager == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", "SignalChecker", "IDmManager does not exist", EVT_LOG_TYPE.MSG_ERROR);
                return;
            }

            List<IDmDeviceInfo> recorderDevices = dmManager.GetMediaDevicesInfo();

            foreach (DeviceDetector devDetect in DeviceDetectors)
            {
                // Test-mode detectors are skipped here and at teardown, so they are never started
                // or stopped by this thread.
                if(devDetect.TestMode) continue;
                IDmDeviceInfo recorderDevice = recorderDevices.Find(info => (info.Id == devDetect.ResDeviceId && info.IsRecorder));
                // Detectors with no matching recorder device are not started.
                if (recorderDevice != null)
                {
                    // Handlers are attached before StartCheck so that events raised as checking
                    // begins already reach this class.
                    devDetect.OnChangeDeviceDetectorStatus += OnChangeDeviceDetectorStatus;
                    devDetect.OnUpdateIndicatorLevel += OnDevDetectUpdateIndicatorLevel;
                    devDetect.StartCheck(dmManager, recorderDevice);
                   
                }
            }

            // Idle wait; detectors do their own work after StartCheck, and this loop only holds
            // the thread until the stop flag is set.
            while (!StopSignalCheckerThread)
            {
                System.Threading.Thread.Sleep(250);
            }

            // Teardown for every non-test detector, detaching both handlers so a later
            // StartSignalChecker does not attach them twice.
            foreach (DeviceDetector device in DeviceDetectors)
            {
                if(device.TestMode) continue;
                device.StopCheck();
                device.OnChangeDeviceDetectorStatus -= OnChangeDeviceDetectorStatus;
                device.OnUpdateIndicatorLevel -= OnDevDetectUpdateIndicatorLevel;
            }
        }

        /// <summary>
        /// Relays a detector's level reading to outside subscribers of OnUpdateIndicatorLevel; with
        /// no subscribers the reading is dropped.
        /// </summary>
        private void OnDevDetectUpdateIndicatorLevel(DeviceDetector detector, int value)
        {
            if (OnUpdateIndicatorLevel != null)
                OnUpdateIndicatorLevel.Invoke(detector,value);
        }

        /// <summary>
        /// Any single detector's status change posts the state of all detectors, not just the one
        /// that changed.
        /// </summary>
        private void OnChangeDeviceDetectorStatus(ManCamSystem.Objects.DeviceDetector detector)
        {
            PostSignalDetectorState();
        }

        #endregion TestThread
    }
}
