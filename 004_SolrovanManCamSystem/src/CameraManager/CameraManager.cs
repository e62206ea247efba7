using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Solrovan.Events;
using Solrovan.ManCamSystem.Objects;
using Solrovan.Sys;
using Solrovan.AirSchedule;

namespace Solrovan.ManCamSystem.CameraManager
{
    public delegate void ReceiveDevicesList(List<ICustomItem> listDevices);
    public delegate void ActivePresetChanged(ISceneItem activePreset);
    public delegate void ModeChanged(ModeType mode);

    /// <summary>
    /// Основной класс модуля управления камерами
    /// </summary>
    public class CameraManager : IEventEndPoint
    {
        //------------------------------------------ Публичные переменные

        public event SwitchView     OnSwitchCamera;
        public event SwitchViewPreset OnSwitchCameraPreset;
        public event ReceiveDevicesList OnReceiveDevicesList;
        public event ActivePresetChanged OnActivePresetChanged;
        public event ModeChanged OnModeChanged;

        //------------------------------------------ Приватные переменные

        //Подключение к EventManager-у
        private IEventServerConnection EventSubscription;

        //Summary:
        //  Класс содержащий логику определения активной камеры
        private SwitchCameraLogic SwitchLogic;

        //Summary:
        //  Имя события на запрос списка устройств
        private const String GetDeviceEventName = "get_device_list";

        //Summary:
        //  Имя события содержащего список устройств
        private const String DevicesEventName = "devices_list";

        //Summary:
        //    Имя события содержащего информациб об активной камере
        private const String StatusEventName = "status";

        //Summary:
        //  Имя события установки параметров камеры
        private const String SetStatusEventName = "set_status";

        //Summary:
        //  Имя события на запрос информации о состоянии камеры
        private const String GetStatusEventName = "get_status";

        //Summary:
        //  Имя события задания титра
        private const String PlayTitrationEventName = "remote_play_titration";

        //Summary:
        //Имя события запуска "Бегущей строки"
        private const string PlayMovieClipEventName = "remote_play_movie_clip";

        //Summary:
        //  Хранит настройки менеджера камер
        private SceneManagerSettings Settings;

        //Summary:
        //  Хранит данные по текущему запущенному объекту в XPlayer
        private PlayerElem CurrentPlayerElem;

        //Summary:
        //  Хранит данные по текущему воспроизводимому объекту в фоне 
        private PlayerElem CurrentBackgroundPlayerElem;

        //Summary:
        //  Поток для определения того изменил ли xplayer состояние воспроизведения
        private Thread PlayerCheckStateThread = null;
        //Summary:
        //  Таймер используется для проверки состояния воспроизведения XPlayer-а 
        private System.Windows.Forms.Timer XPlayerTimerNotify = new System.Windows.Forms.Timer();

        //Summary:
        //  Тип объета воспроизводимрго в данный момент XPlayer -ом
        private enum ActivePlayer
        {
            //Ничего не проигрывается, либо не определен статус воспросиведения 
            None = 0,

            //XPlayer - default воспроизводит видео 
            Default = 1,

            //XPlayer - background воспроизводит видео
            Background = 2
        }


        //Summary:
        //  Тип объекта который сейчас воспроизводится
        private ActivePlayer ActivePlayerType;

        //Summary:
        //  Активен ли в данный момент CameraManager
        private bool isActive = false;

        //Summary:
        //  Время между переключениями камер не в автоматическом режиме
        private DateTime LastVaddioCameraSwitch = DateTime.Now;

        //Summary:
        //  Задержка переключения камер не в автоматическом режиме
        private int VaddioSwitchDelay = 10;

        //------------------------------------------ Конструкторы/Деструкторы

        //Summary:
        //  Конструктор класса CameraManager
        public CameraManager()
        {
            XPlayerTimerNotify.Tick += new EventHandler(OnXPlayerTimerNotifyTick);
        }

        //------------------------------------------ Открытые методы

        //Summary:
        //  Активен ли CameraManager 
        public bool IsActive
        {
            get { return isActive; }
        }

        public int CameraSwitchDelay
        {
            get { return VaddioSwitchDelay; }
            set { VaddioSwitchDelay = value; }
        }

        //Summary:
        //  Запускает CameraManager после чего он обрабатывает все события
        //Parameters:
        //  settings - Настройки менеджера камер
        public void Activate(SceneManagerSettings settings, bool automaticMode)
        {
            Settings = settings;
            EventSubscription = EventManager.Connect(this, "MAIN_THREAD"); 
            ReSubscribeEvents();
            ActivateSwitchLogic(automaticMode);
        }


        //Summary:
        //  Активирует логику переключения камер
        private void ActivateSwitchLogic(bool automaticMode)
        {
            ISceneItem preset = Settings.SceneManager.GetActiveScene();
            // With no active scene the manager stays inactive and SwitchLogic stays null. Every
            // handler that checks for null then does nothing.
            isActive = (preset != null);
            if (preset == null)
                return;
            SwitchLogic = new SwitchCameraLogic(preset);
            SwitchLogic.CurrentCamera.AutomaticMode = automaticMode;
            SwitchLogic.OnSwitchView    += new SwitchView(OnSwitchView); //регистрируемся на событие переключения
            SwitchLogic.OnEnterTitration += new EnterTitration(OnEnterTitration);
            if (SwitchLogic.CurrentCamera.AutomaticMode)
            {
                SwitchMonitorStart(); //В автоматическом режиме запускается монитор переключения
            }
            else
            {
                // In manual mode the current hardware camera is requested from the control plugin.
                // Its status reply sets ActiveCameraId.
                GetActiveDevice();
            }

            // The timer polls both players every 10 seconds. It is a Windows Forms timer, so ticks
            // run on the UI thread, and activation must happen there.
            XPlayerTimerNotify.Interval = 10000; // 10 сек
            XPlayerTimerNotify.Start();

            UpdateActiveDeviceOnRemoteControl();
            // Default camera presets are applied last, after the remote panel has the state.
            // Entries with no preset or an empty preset id are skipped.
            ApplyDefaultPresetToSceneCameras(preset);
        }

        // Sets the default preset for all cameras in the scene
        private void ApplyDefaultPresetToSceneCameras(ISceneItem scene)
        {
            if (scene == null || scene.DeviceMapItems == null) return;
            
            // The handler is copied to a local variable so that an unsubscribe between the check
            // and the calls cannot leave a null delegate.
            var viewPreset = OnSwitchCameraPreset;
            if (viewPreset != null)
            {
                foreach (var deviceMap in scene.DeviceMapItems)
                {
                    if (deviceMap.DefaultCameraPreset != null && !string.IsNullOrEmpty(deviceMap.DefaultCameraPreset.Id))
                    {
                        viewPreset(deviceMap.DefaultCameraPreset.Id);
                    }
                }
            }
        }

        //Summary:
        //  Деактивирует логику переключения камер
        private void DeactivateSwitchLogic()
        {
            // Deactivating twice, or before a successful activation, does nothing.
            if (!isActive)
                return;
            XPlayerTimerNotify.Stop();
            if (SwitchLogic != null)
            {
                // The delegates are removed by equality, so this matches the handlers added in
                // ActivateSwitchLogic.
                SwitchLogic.OnEnterTitration -= new EnterTitration(OnEnterTitration);
                SwitchLogic.OnSwitchView -= new SwitchView(OnSwitchView);
                SwitchMonitorStop();
            }
            isActive = false;
        }

        //Summary:
        //  Деактивирует CameraManager
        public void Deactivate()
        {
            if (EventSubscription != null)
                EventSubscription.UnSubscribe();
            // Unsubscribe comes before disconnect, while the connection still exists.
            if (EventSubscription != null && EventSubscription.Connected)
                EventSubscription.Disconnect();
            EventSubscription = null;
            DeactivateSwitchLogic();
        }

        //Summary:
        //  Переводит в режим монитора переключения камер 
        public void SwitchMonitorStart()
        {
            if (SwitchLogic == null)
                return;
            if (!SwitchLogic.CurrentCamera.AutomaticMode)
                return;
            ActivePlayerType = ActivePlayer.None;
            CurrentPlayerElem = null;
            // Backdating the last switch by the full delay lets the first automatic switch after a
            // restart reach OnSwitchCamera at once, instead of waiting out the delay.
            LastVaddioCameraSwitch = DateTime.Now - new TimeSpan(0, 0, VaddioSwitchDelay);
            SwitchLogic.MonitorStart();
        }

        //Summary:
        //  Останавливает монитор переключения камер 
        public void SwitchMonitorStop()
        {
            if (SwitchLogic == null) return;
            SwitchLogic.MonitorStop(); //останавливаем переключение камер
        }

        //Summary:
        //  Проверяет состояние монитора переключения SwitchLogic.CurrentCamera.AutomaticMode
        //  если флаги эти различаются то изменяет состояние автоматического режима
        private void CheckSwitchMonitorState()
        {
            if (SwitchLogic == null)
                return;
            // The two flags disagree. Automatic mode is on but the monitor is stopped, so the
            // scene chosen by the remote panel is activated and monitoring begins.
            if (SwitchLogic.CurrentCamera.AutomaticMode && !SwitchLogic.SwitchMonitorState)
            {
                Settings.SceneManager.SetActiveScene(SwitchLogic.CurrentCamera.ActiveSceneId);
                SwitchMonitorStart();
            }
            else if (!SwitchLogic.CurrentCamera.AutomaticMode && SwitchLogic.SwitchMonitorState)
            {
                SwitchMonitorStop();
            }
        }

        //Summary:
        //  Осуществляет подписку на события
        public void ReSubscribeEvents()
        {
            // All previous subscriptions are dropped first, so calling this again does not
            // subscribe twice.
            EventSubscription.UnSubscribe();
            List<IModuleAddress> physCamerasList = Settings.ModuleAddressManager.ModuleList.FindAll(x => x.AddressType == ModuleAddressType.SolrovanEvt);
            foreach (var device in physCamerasList)
            {
                EvtAddress evtAddress = new EvtAddress(device.Address);
                // Module names decide which events each module is subscribed for. They must match
                // the names in OnEvent, or events arrive and are not handled.
                switch (device.ModuleName)
                {
                    case "BMDriverManagerPlugin":
                    case "DeviceEmulatorPlugin":
                    case "SkylarkManagerDriverPlugin":
                    case "OradDriverManagerPlugin":
                    case "VMixDriverManagerPlugin":
                        EventSubscription.Subscribe(DevicesEventName, null, evtAddress.Module, evtAddress.Host); //Прием списка устройств
                        EventSubscription.Subscribe(StatusEventName, null, evtAddress.Module, evtAddress.Host);  //Сообщение о переключении камер
                        break;
                    case "CaptionManagerPlugin":
                    case "SignalDetectorManagerPlugin":
                        EventSubscription.Subscribe(StatusEventName, null, evtAddress.Module, evtAddress.Host);  //Сообщение о переключении камер
                        break;
                    case "RemoteManagerPlugin":
                    case "VMixSceneManagerPlugin":
                        EventSubscription.Subscribe(SetStatusEventName, null, evtAddress.Module, evtAddress.Host);   //Установка активной камеры
                        EventSubscription.Subscribe(GetStatusEventName, null, evtAddress.Module, evtAddress.Host);   //Запрос статуса активной камеры
                        break;
                }
            }
        }

        //Summary:
        //  Определяет показывает ли XPlayer - Player сигнал или нет анализируя состояние его вопроизведения для камер и перехода из-за долгих интролюдийд
        //Parameters:
        //  playerAddr - адрес  - EventManager  XPlayerPlayer-а
        //  playerElem - класс содержащий информацию о воспроизводимом объекте
        //  activePlayer - тип объекта воспроизвождимый в данный момент: в фоне или в по умолчанию
        private void StartPlayerCheckState(string playerAddr, PlayerElem playerElem, ActivePlayer activePlayer)
        {
            // Only one check runs at a time. A notification that arrives while a check thread is
            // still running is dropped, not queued, so that state change is picked up only by the
            // next notification.
            if (PlayerCheckStateThread != null && PlayerCheckStateThread.ThreadState == System.Threading.ThreadState.Running)
                return;//Уже выполняется проверка состояния плеера
            List<object> arg = new List<object>();
            arg.Add(playerAddr);
            arg.Add(playerElem);
            arg.Add(activePlayer);
            // The check runs off the event thread because ExtractPlayerData may already have
            // opened a schedule. PlayerCheckState writes ActivePlayerType and device state from
            // this worker thread.
            PlayerCheckStateThread = new Thread(PlayerCheckState);
            PlayerCheckStateThread.Name = "CheckPlayerStateThread";
            PlayerCheckStateThread.Start(arg);
        }

        //Summary:
        //  Определяет показывает ли XPlayer - Player сигнал или нет анализируя состояние его вопроизведения для камер и перехода из-за долгих интролюдийд
        //  Парамеры класса: 
        //      List<object> - Array: [0] - string playerAddr - адрес  - EventManager  XPlayerPlayer-а
        //                     [1] - PlayerElem playerElem - класс содержащий информацию о воспроизводимом объекте
        //                     [2] - ActivePlayer activePlayer - тип объекта воспроизвождимый в данный момент: в фоне или в по умолчанию
        private void PlayerCheckState(object arg)
        {
            try
            {
                if (arg == null)
                    return;
                // The list order must match StartPlayerCheckState: address, PlayerElem,
                // ActivePlayer. Any other count is ignored.
                List<object> arrayArg = (List<object>)arg;
                if (arrayArg.Count != 3)
                    return;
                string playerAddr = (string)arrayArg[0];
                if (string.IsNullOrEmpty(playerAddr))
                    return;
                ICustomItem xplayer = Settings.DetectorManager.Find(playerAddr);
                if (xplayer == null)
                    return;
                if (SwitchLogic == null)
                    return;
                IDevice xplayerDev = SwitchLogic.FindDevice(xplayer.Id);
                PlayerElem playerElem = (PlayerElem)arrayArg[1];
                ActivePlayer activePlayer = (ActivePlayer)arrayArg[2];
                // A video counts as playing only when its position is above zero. Position 0 is
                // how stop notifications arrive, so it is handled as "not playing".
                if (playerElem != null && playerElem.playingElem == PlayingElem.Video && playerElem.posS10 > 0) //если проигрывается видео элемент
                {
                    ICustomItem detector = Settings.DetectorManager.Find(playerAddr);
                    if (detector == null)
                    {
                        DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, string.Format("Can`t find detector with id {0}", playerAddr), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                        return;
                    }
                    // The first time a video plays, its player has no device in the switch logic
                    // yet. It is added through the first device map bound to its detector. Later
                    // plays only change the existing device's state.
                    if (xplayerDev == null)
                    { //добавляем в логику переключения
                        DeviceMap deviceMap = SwitchLogic.ActiveScene.GetFirstDeviceForDetector(detector.Id);
                        if (deviceMap == null)
                            return;
                        SwitchLogic.AddDevice(new PlayerView(deviceMap, detector));
                    }
                    else //Изменяем состояние с Ожидания камеры на Запрос переключения на Камеру
                    {
                        xplayerDev.UpdateState(DetectorState.NeedMapToCamera);
                    }
                    ActivePlayerType = activePlayer;
                }
                else //если не воспроизводится видео
                {
                    if (xplayerDev != null)
                    {
                        // Only a state change resets ActivePlayerType. This keeps repeated "not
                        // playing" checks from firing state updates again and again.
                        if (xplayerDev.State != DetectorState.NotActive)
                        {
                            ActivePlayerType = ActivePlayer.None;
                            xplayerDev.UpdateState(DetectorState.NotActive);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, string.Format("Exception in PlayerCheckState:{0}", ex.Message), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
            }
        }

        #region IEventEndPoint members
        public string EventEndPointName { get { return "VisualRadioPlugin"; } }

        public bool OnAcceptEvent(IEvent evt)
        {
            return true;
        }

        public IEvent OnEvent(IEvent evt)
        {
            // Events this module sent itself are ignored, so its own status broadcasts cannot loop
            // back.
            if (evt.Sender == EventEndPointName)
                return null;
            // The sender is matched against every configured module address. If two entries share
            // an address, the event is handled once for each.
            foreach (IModuleAddress device in Settings.ModuleAddressManager.ModuleList)
            {
                if (evt.Sender != device.Address)
                    continue;
                switch (device.ModuleName)
                {
                    case "BMDriverManagerPlugin":
                    case "DeviceEmulatorPlugin":
                    case "SkylarkManagerDriverPlugin":
                    case "OradDriverManagerPlugin":
                    case "VMixDriverManagerPlugin":
                        if (evt.Type == DevicesEventName)
                        {
                            UpdateDevicesList(evt);  //Получение списка устройств
                        }
                        if (evt.Type == StatusEventName)
                        {
                            UpdateActiveDevice(evt); //Получение сообщения об изменении активной камеры
                            UpdateActiveDeviceOnRemoteControl();  //Отправка сообщения об изменении активной камеры
                        }
                        break;
                    case "RemoteManagerPlugin":
                    case "VMixSceneManagerPlugin":
                        if (evt.Type == GetStatusEventName)
                        {
                            UpdateActiveDeviceOnRemoteControl();
                        }
                        if (evt.Type == SetStatusEventName)
                        {
                            GetActiveDeviceFromRemoteControl(evt);
                            // Sync hardware to new state
                            if (SwitchLogic != null && !SwitchLogic.CurrentCamera.AutomaticMode) {
                                DeviceMap dm = SwitchLogic.ActiveScene.GetVirtualDevice(SwitchLogic.CurrentCamera.ActiveCameraId);
                                // Unassigned maps and maps without a physical device are skipped,
                                // because there is no hardware id to send.
                                if (dm != null && dm.PhysDevice != null && dm.SourceType != VideoSourceType.NotAssigned) {
                                    SetActiveDevice(dm.PhysDevice.Id);
                                }
                            }
                            UpdateActiveDeviceOnRemoteControl();
                        }
                        if (evt.Type == PlayTitrationEventName)
                        {
                            TitrateDeviceFromRemoteControl(evt);
                        }
                        if (evt.Type == PlayMovieClipEventName)
                        {
                            PlayMovieClipFromRemoteControl(evt);
                        }
                        break;
                    case "SignalDetectorManagerPlugin":
                        if (evt.Type == StatusEventName)
                        {
                            UpdateMicrophoneStatus(evt);
                        }
                        break;
                    case "CaptionManagerPlugin":
                        ExecuteTitrationCmd(evt);
                        break;
                    case "NotifyPlayer":
                        PlayerElem xpPlayerCurPlayElem = ExtractPlayerData(evt, CurrentPlayerElem); 
                        // Position 0 marks stopped playback. The check runs only if the default
                        // player was the one driving a camera; otherwise there is nothing to
                        // release.
                        if (xpPlayerCurPlayElem.posS10 == 0) //было отдано событие останова воспроизведения 
                        {
                            if (CurrentPlayerElem != null)
                                CurrentPlayerElem.Clear();
                            if (ActivePlayerType != ActivePlayer.Default)
                                break;
                            StartPlayerCheckState(device.Address, xpPlayerCurPlayElem, ActivePlayerType); //Проверим есть ли вирутальная камера ожидающая ее проигрывания
                        }
                        else
                        {
                            // This is a reference comparison. ExtractPlayerData returns the same
                            // CurrentPlayerElem instance when the element is unchanged, so
                            // equality here means "same element, new position".
                            if (CurrentPlayerElem == xpPlayerCurPlayElem &&  ActivePlayerType != ActivePlayer.None)
                                break; //состояние воспроизведения не изменилось или и так ждем появление камеры
                            CurrentPlayerElem = xpPlayerCurPlayElem;
                            StartPlayerCheckState(device.Address, xpPlayerCurPlayElem, ActivePlayer.Default); //Проверим есть ли вирутальная камера ожидающая ее проигрывания
                        }
                        break;
                    case "NotifyBackgroundPlayer":
                        // Background notifications matter only after the default player has
                        // reported at least once. Until then CurrentPlayerElem is null and they
                        // are ignored.
                        if (CurrentPlayerElem != null) //ранее начато проигрывание из расписания
                        {
                            string addrNotifyPlayer = GetModuleAddress("NotifyPlayer");
                            // The main program has finished while a camera was tied to it. A check
                            // with ActivePlayer.None releases the camera.
                            if (CurrentPlayerElem.IsEmpty() && ActivePlayerType != ActivePlayer.None) //проигрывание в основную программу закончилось 
                            {
                                StartPlayerCheckState(addrNotifyPlayer, CurrentPlayerElem, ActivePlayer.None);
                            }
                            else if (CurrentPlayerElem.playingElem != PlayingElem.Video &&
                                        CurrentPlayerElem.playingElem != PlayingElem.None &&
                                        (CurrentPlayerElem.playingElem != PlayingElem.Audio || CurrentPlayerElem.posS10 != 0))
                            {//проигрывание начато из другой программы
                                if (String.IsNullOrEmpty(addrNotifyPlayer))
                                {
                                    DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "Can`t find NotifyPlayer module address in background handler", EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                                    break;
                                }
                                PlayerElem xpPlayerCurPlayElemTmp = ExtractPlayerData(evt, CurrentBackgroundPlayerElem); 
                                // The playing type is forced to Video after extraction, because
                                // the background player's element type is not reported reliably.
                                xpPlayerCurPlayElemTmp.playingElem = PlayingElem.Video; //по какой-то причине определение на плагин XPlayer-а изначально выставляет None
                                if (xpPlayerCurPlayElemTmp.posS10 == 0) //проигрывание закончилось
                                {
                                    if (CurrentBackgroundPlayerElem != null)
                                        CurrentBackgroundPlayerElem.Clear();
                                    // A stop is passed on only when the background player owns the
                                    // camera. CurrentBackgroundPlayerElem was just cleared, so the
                                    // check sees "not playing".
                                    if (ActivePlayerType == ActivePlayer.Background) //для камер ждущих был ненулевой элемент
                                        StartPlayerCheckState(addrNotifyPlayer, CurrentBackgroundPlayerElem, ActivePlayerType); //Проверим есть ли вирутальная камера ожидающая ее проигрывания
                                }
                                else
                                {
                                    // This is a reference comparison, as for the default player
                                    // above.
                                    if (CurrentBackgroundPlayerElem == xpPlayerCurPlayElemTmp && ActivePlayerType != ActivePlayer.None)
                                        break; //состояние воспроизведения элемента не изменилось или и так ждем появления камеры
                                    CurrentBackgroundPlayerElem = xpPlayerCurPlayElemTmp;
                                    StartPlayerCheckState(addrNotifyPlayer, xpPlayerCurPlayElemTmp, ActivePlayer.Background); //Проверим есть ли вирутальная камера ожидающая ее проигрывания
                                }
                            }
                            //если проигрывание осуществляет программа, то ничего делать не надо, она правильно контролирует состояние проигрывания
                        }
                        break;
                }
            }
            return null;
        }
        #endregion

        //Summary:
        //  Запускает запрос о списке доступных устройств
        //Parameters:
        //  cameraControlPlugin - Плагин с которого запрашивается список устройств
        public void ReceiveDevices(String cameraControlPlugin)
        {
            Settings.CameraControlPlugin = cameraControlPlugin;
            String cameraControlAddress = GetModuleAddress(Settings.CameraControlPlugin);
            if (String.IsNullOrEmpty(cameraControlAddress))
                return;
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = GetDeviceEventName;
            evt.Receiver = cameraControlAddress;
            EventManager.FireEvent(evt);
        }

        //Summary:
        //  Устанавливает активную камеру на основе Id
        //Parameters:
        //  deviceId - Id камеры 
        private void SetActiveDevice(String deviceId)
        {
            String cameraControlAddress = GetModuleAddress(Settings.CameraControlPlugin);
            if (String.IsNullOrEmpty(cameraControlAddress))
                return;

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = SetStatusEventName;
            evt.Receiver = cameraControlAddress;
            evt.SetValue("active_camera", deviceId);
            EventManager.FireEvent(evt);
        }

        //Summary:
        //  Запрашивает активную камеру из плагина
        private void GetActiveDevice()
        {
            String cameraControlAddress = GetModuleAddress(Settings.CameraControlPlugin);
            if (String.IsNullOrEmpty(cameraControlAddress))
                return;
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = GetStatusEventName;
            evt.Receiver = cameraControlAddress;
            EventManager.FireEvent(evt);
        }

        //Summary:
        //  Создает локальную копию активной камеры
        //Parameters:
        //  evt - полученное событие статуса
        private void UpdateActiveDevice(IEvent evt)
        {
            if (SwitchLogic == null)
                return;
            String realCameraId = String.Empty;

            // If the reported physical camera is not mapped in the active scene, the active camera
            // id becomes empty.
            String activePhysCameraId = Convert.ToString(evt.GetValue("active_camera"));
            DeviceMap activeDeviceMap = SwitchLogic.ActiveScene.GetPhysicalDevice(activePhysCameraId);
            if (activeDeviceMap != null && activeDeviceMap.VirtualDevice != null)
                realCameraId = activeDeviceMap.VirtualDevice.Id;
            SwitchLogic.CurrentCamera.ActiveCameraId = realCameraId;
        }

        // Creates local copy of devices list
        // evt - event with list of devices
        private void UpdateDevicesList(IEvent evt)
        {
            List<ICustomItem> deviceList = new List<ICustomItem>();
            foreach (IValueContainer devNode in evt)
            {
                if (devNode.ContainerName != "device")
                    continue;
                ICustomItem item = new PhysDevice();
                foreach (IValue value in devNode.Values)
                {
                    if (value.Name == "id")
                        item.Id = value.Value.ToString();  // Unique ID of the device (only for internal purposes, NOT equal ID from Setting module)
                    if (value.Name == "name")
                        item.Name = value.Value.ToString(); // Custom device`s name (it equal ID from Setting module)
                }
                deviceList.Add(item);
            }
            if (OnReceiveDevicesList != null)
                OnReceiveDevicesList(deviceList);
        }

        // Sends a message about the current active device to the remote control
        private void UpdateActiveDeviceOnRemoteControl()
        {
            try
            {
                if (SwitchLogic == null)
                    return;
                String remoteControlAddress = GetModuleAddress("RemoteManagerPlugin");
                if (String.IsNullOrEmpty(remoteControlAddress))
                    return;

                String activeCameraId = string.Empty;
                DeviceMap dm = SwitchLogic.ActiveScene.GetVirtualDevice(SwitchLogic.CurrentCamera.ActiveCameraId);
                if (dm != null)
                {
                    if (dm.VirtualDevice == null)
                    {
                        DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "UpdateActiveDeviceOnRemoteControl. VirtualDevice is NULL", EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                        return;
                    }
                    activeCameraId = dm.VirtualDevice.Id;
                }
                IEvent evt = EventManager.CreateDigiEvent();
                evt.Sender = EventEndPointName;
                evt.Type = StatusEventName;
                evt.Receiver = remoteControlAddress;

                // The mode is sent as 1 for automatic and 0 for manual.
                evt.SetValue("mode", Convert.ToInt32(SwitchLogic.CurrentCamera.AutomaticMode));
                evt.SetValue("active_camera", activeCameraId);
                // auto_camera and real_camera both carry ActiveCameraId, not the AutoCameraId and
                // RealCameraId fields.
                evt.SetValue("auto_camera", SwitchLogic.CurrentCamera.ActiveCameraId);
                evt.SetValue("real_camera", SwitchLogic.CurrentCamera.ActiveCameraId);
                evt.SetValue("active_scene_id", SwitchLogic.ActiveScene.Id);
                evt.SetValue("auto_camera_preset_ctrl", Convert.ToInt32(SwitchLogic.CurrentCamera.AutoCameraCtrl));//Передача состояния PTZ управления камерами VC
                foreach (SceneItem preset in Settings.SceneManager.SceneItems)
                {
                    IValueContainer node = evt.CreateNode("presets", "");
                    node.SetValue("id", preset.Id);
                    node.SetValue("name", preset.Name);
                }
                foreach (DeviceMap deviceMap in SwitchLogic.ActiveScene.DeviceMapItems)
                {
                    // Only assigned maps whose virtual device is a VideoDevice are listed for the
                    // remote panel.
                    if (deviceMap.SourceType == VideoSourceType.NotAssigned)
                        continue;
                    if (deviceMap.VirtualDevice == null) 
                        continue;
                    VideoDevice vDevice = deviceMap.VirtualDevice as VideoDevice;//video or virtual device
                    if (vDevice == null) 
                        continue;
                    IValueContainer node = evt.CreateNode("devices", "");
                    node.SetValue("id", vDevice.Id);
                    node.SetValue("name", vDevice.Name);
                    node.SetValue("type", Convert.ToInt32(vDevice.DeviceType).ToString());
                }
                EventManager.FireEvent(evt);
            }
            catch (Exception ex)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, ex.Message, EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
            }
        }

        // Called when pressed "New Graphic" button on the remote control
        // Handles a command to show a graphic title 
        // evt - event with id of a device from which the command was sent.
        private void TitrateDeviceFromRemoteControl(IEvent evt)
        {
            if (SwitchLogic == null)
                return;
            // Remote caption requests are ignored in automatic mode.
            if (SwitchLogic.CurrentCamera.AutomaticMode)
                return;
            String camId = SwitchLogic.CurrentCamera.ActiveCameraId;
            ISceneItem activeScene = SwitchLogic.ActiveScene;
            if (activeScene == null)
                return;
            // The caption is looked up by the current manual camera id. A missing entry is logged
            // and nothing is sent.
            TitrationItem titrationItem = activeScene.TitrationItems.Find(x => x.DeviceId == camId);
            if (titrationItem == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName,
                    String.Format("Can`t find titration item for camera {0}", camId), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                return;
            }
            OnEnterTitration(activeScene.ViewLogicParam.TitrationAction, titrationItem.ToString());
        }

        // Called when pressed "Play Movie Clip" button on the remote control
        // Handles a command to play XPlayer movie clip at the moment
        // evt - event with a reference to the movie clip.
        private void PlayMovieClipFromRemoteControl(IEvent evt)
        {
            string elemName = Convert.ToString(evt.GetValue("action_name"));
            PlayMovieClip(elemName);
        }

        // Called when receiving a message with a camera state from the remote control
        // evt - event with id of a device from which the command was sent.
        private void GetActiveDeviceFromRemoteControl(IEvent evt)
        {
            bool mode = Convert.ToBoolean(evt.GetValue("mode"));
            String activeSceneId = Convert.ToString(evt.GetValue("active_scene_id"));

            String activeCameraId = Convert.ToString(evt.GetValue("active_camera"));
            bool remoteMode = Convert.ToBoolean(evt.GetValue("remote_mode"));
            bool AutoCameraPresetCtrl = Convert.ToBoolean(evt.GetValue("auto_camera_preset_ctrl"));

            if (SwitchLogic == null)
                return;
            // The real and auto camera ids are read first and written back unchanged, so the
            // remote panel cannot overwrite them. Only scene, mode, remote mode, active camera and
            // PTZ control come from the event.
            string realCameraId = SwitchLogic.CurrentCamera.RealCameraId;
            string autoCameraId = SwitchLogic.CurrentCamera.AutoCameraId;
            // The scene and mode changes are worked out before any field is overwritten. After
            // that, the comparison would always say "unchanged".
            bool sceneChanged = SwitchLogic.ActiveScene != null && activeSceneId != SwitchLogic.ActiveScene.Id;
            bool modeChanged = SwitchLogic.CurrentCamera.AutomaticMode != mode;

            SwitchLogic.CurrentCamera.ActiveSceneId = activeSceneId;
            SwitchLogic.CurrentCamera.AutomaticMode = mode;
            SwitchLogic.CurrentCamera.RemoteMode = remoteMode;
            SwitchLogic.CurrentCamera.RealCameraId = realCameraId;
            SwitchLogic.CurrentCamera.AutoCameraId = autoCameraId;
            SwitchLogic.CurrentCamera.ActiveCameraId = activeCameraId;
            SwitchLogic.CurrentCamera.AutoCameraCtrl = AutoCameraPresetCtrl;

            // The scene is switched before CheckSwitchMonitorState, so an automatic monitor that
            // restarts there runs on the new scene.
            if (sceneChanged)
            {
                ChangeActiveScene(activeSceneId);
            }
            CheckSwitchMonitorState();

            // When the scene changes, OnActivePresetChanged fires twice: once inside
            // ChangeActiveScene and once here.
            if (sceneChanged && OnActivePresetChanged != null)
            {
                OnActivePresetChanged(Settings.SceneManager.GetActiveScene());
            }
            if (modeChanged && OnModeChanged != null)
            {
                OnModeChanged(mode ? ModeType.Auto : ModeType.Manual);
            }
        }

        private void GetMicrophoneStatus()
        {
            String detectorAddress = GetModuleAddress("SignalDetectorManagerPlugin");
            if (String.IsNullOrEmpty(detectorAddress))
                return;
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = GetStatusEventName;
            evt.Receiver = detectorAddress;
            EventManager.FireEvent(evt);
        }

        //Отделение опроса PlayStatus от Детектора сигнала, т.к. последний теперь может быть не настроен
        private void OnXPlayerTimerNotifyTick(object sender, EventArgs e)
        {  
            SendProgressNotifyEvent("NotifyPlayer");
            SendProgressNotifyEvent("NotifyBackgroundPlayer");
        }

        private void SendProgressNotifyEvent(string player)
        {
            string xplayerAddr = GetModuleAddress(player);
            if (String.IsNullOrEmpty(xplayerAddr))
                return;
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = "ASK_NOTIFY";
            evt.Receiver = xplayerAddr;
            evt.SetValue("NOTIFY_NAME", "PROGRESS");
            // The interval value is a placeholder. The player adjusts it to its current state.
            evt.SetValue("NOTIFY_MS", 20000);//Нам все равно какое - значение будет перенастроен под тек состояние XPlayer-а
            evt.SetValue("NOTIFY_DIRECT", 1);
            EventManager.FireEvent(evt);
        }

        private void UpdateMicrophoneStatus(IEvent evt)
        {
            if (SwitchLogic == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "Switch logic was not activated", EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                return;
            }
            Dictionary<ICustomItem, DetectorState> deviceStatus = new Dictionary<ICustomItem, DetectorState>();
            foreach (IValueContainer node in evt)
            {
                if (node.ContainerName != "channel")
                    continue;
                String deviceId = String.Empty;
                DetectorState detectorState = DetectorState.None;
                foreach (IValue value in node.Values)
                {
                    if (value.Name == "id")
                        deviceId = value.Value.ToString();
                    // The signal flag is read from a value named like the status event. true means
                    // ActiveWithSignal, anything else means ActiveNoSignal. A channel with no such
                    // value stays None.
                    if (value.Name == StatusEventName)
                        detectorState = Convert.ToBoolean(value.Value) ? DetectorState.ActiveWithSignal : DetectorState.ActiveNoSignal;
                }

                ICustomItem device = Settings.DetectorManager.Find(deviceId);
                if (device == null)
                {
                    DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("Can`t find detector for id {0}", deviceId), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                    continue;
                }
                // Dictionary.Add throws if two channels resolve to the same detector. Nothing here
                // catches that, so the whole status update is lost.
                deviceStatus.Add(device, detectorState);
            }
            SwitchLogic.UpdateDetectorsStatus(deviceStatus);
        }

        private PlayerElem ExtractPlayerData(IEvent evt, PlayerElem currentElement)
        {
            PlayerElem retVal = new PlayerElem(); // Содержит структуру описывающую кадр
            IValueContainer vc = evt.FindNode("PROGRESS"); //Найдем раздел с таким названием
            if (vc == null) // Если нет елементов в событии
                return retVal;
            // Only the first element, ELEM_0, is read. An event with zero elements gives an empty
            // PlayerElem whose position is 0, which counts as stopped.
            if (Convert.ToInt32(vc.GetValue("ELEMS")) == 0)
                return retVal;
            vc = vc.FindNode("ELEM_0");
            if (vc == null)
                return retVal;

            retVal.elemId = Convert.ToInt64(vc.GetValue("ID"));//Уникальный ID элемента массива элементов в блоке, в котором воспроизводится элемент(нумерация с 0)
            retVal.blkId = Convert.ToInt64(vc.GetValue("BLOCK_ID"));//ID воспроизводимого содержимого в полиблоке  c сеткой/прайм-тайме(нумерация с 0)
            retVal.blkFileName = Convert.ToString(vc.GetValue("BLK_FILE_NAME"));//Имя файла блока + путь
            retVal.elemType = Convert.ToInt32(vc.GetValue("ELEM_TYPE"));//тип элемента
            retVal.title = Convert.ToString(vc.GetValue("NAME"));//Название элемента: песни, видео и пр. блоков, иначе название: фрагмента полиблока, интро-блока
            retVal.artist = Convert.ToString(vc.GetValue("ARTIST"));//Значение ИСПОЛНИТЕЛЬ для песни
            retVal.posS10 = Convert.ToInt32(vc.GetValue("POS_S10"));

            //Если текущий элемент равен предыдущему, то ничего не ищем     
            if (currentElement != null)
            {
                bool sameId = (currentElement.elemId == retVal.elemId);
                bool sameTitle = ((currentElement.title == retVal.title) && (currentElement.artist == retVal.artist));
                // An element id of 0 is not enough to count as the same element. A matching title
                // and artist also counts, and then the existing instance is returned with only its
                // position updated.
                bool sameIdentifier = (sameId && retVal.elemId != 0) || sameTitle;
                if (sameIdentifier)
                {
                    currentElement.posS10 = retVal.posS10;
                    return currentElement;
                }
            }
            // The block path is expected to look like folder\date\file (or folder/date/file, as
            // the host names it under Mono). The parent directory name is parsed as the schedule
            // date and the folder above it selects the schedule. For example,
            // "D:\Sched\2020-01-05\b1.blk" gives the date 2020-01-05 and the folder "D:\Sched".
            char[] separators = { '\\', '/' };
            int dateBegIndex = retVal.blkFileName.LastIndexOfAny(separators);
            if (dateBegIndex == -1)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "ExtractPlayerData. Bad blkFileName", EVT_LOG_TYPE.EVT_INFO_WARNING);
                return retVal;
            }
            string tmpFileName = retVal.blkFileName.Substring(0, dateBegIndex);
            dateBegIndex = tmpFileName.LastIndexOfAny(separators);
            if (dateBegIndex == -1)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, "ExtractPlayerData. Bad dateBegIndex.", EVT_LOG_TYPE.EVT_INFO_WARNING);
                return retVal;
            }
            string dateStr = tmpFileName.Substring(dateBegIndex + 1, tmpFileName.Length - dateBegIndex - 1);
            string folderPath = tmpFileName.Substring(0, dateBegIndex);
            // The date is parsed with the current culture. An unparsable folder name is logged and
            // the element is returned without a playing type.
            DateTime date;
            if (!DateTime.TryParse(dateStr, out date))
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("ExtractPlayerData. Bad date folder name: {0}.", dateStr), EVT_LOG_TYPE.EVT_INFO_WARNING);
                return retVal;
            }
            IScheduleFolder iScheduleFolder = ScheduleManager.GetScheduleFolder(folderPath);
            if (iScheduleFolder == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("ExtractPlayerData. Try to get schedule folder: {0}. IScheduleFolder is null.", folderPath), EVT_LOG_TYPE.EVT_INFO_WARNING);
                return retVal;
            }
            ISchedule iSchedule = iScheduleFolder.OpenSchedule(date);
            if (iSchedule == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("ExtractPlayerData. Try to load schedule on date {0}. ISchedule is null.", date.ToShortDateString()), EVT_LOG_TYPE.EVT_INFO_WARNING);
                return retVal;
            }
            foreach (IScheduleBlock iScheduleBlock in iSchedule.Blocks)
            {
                // Block file names are compared without regard to case. If no element matches,
                // playingElem keeps its default value.
                if (iScheduleBlock.FileName.ToLower() == retVal.blkFileName.ToLower())
                {
                    foreach (IMediaElem iMediaElement in iScheduleBlock.Elements)
                    {
                        if (iMediaElement.IdInScheduleBlock == retVal.elemId)
                        {
                            retVal.playingElem = iMediaElement.IsVideo ? PlayingElem.Video : PlayingElem.Audio;
                            break;
                        }
                    }
                    break;
                }
            }
            ((IDisposable)iSchedule).Dispose();
            return retVal;
        }

        private void ExecuteTitrationCmd(IEvent evt)
        {
            if (SwitchLogic == null)
                return;
            // Caption manager commands are obeyed only in remote mode.
            if (!SwitchLogic.CurrentCamera.RemoteMode)
                return;
            TitrationAction action = TitrationAction.PopFromEvent(evt);
            foreach (SimpleTitrationAction simpleAction in action.SimpleActions)
            {
                switch (simpleAction.Cmd)
                {
                    case "SetScene":
                        ChangePreset(simpleAction);
                        break;
                    case "ChangeCamera":
                        ChangeCCMCamera(simpleAction);
                        break;
                    case "ChangeMode":
                        ChangeCCMMode(simpleAction);
                        break;
                }
            }
            // After all the commands, the panel is updated and the monitor state is brought in
            // line, so a mode change from the console starts or stops monitoring.
            UpdateActiveDeviceOnRemoteControl();
            CheckSwitchMonitorState();
        }

        //Summary:
        //  Смена активной сцены производится при командах доступа из CCM консоли
        private void ChangeActiveScene(String sceneId)
        {
            if (SwitchLogic == null)
                return;
            // All scenes are marked inactive before the new one is activated, so only one scene
            // stays active.
            Settings.SceneManager.ResetAllActiveState();
            Settings.SceneManager.SetActiveScene(sceneId);
            SwitchLogic.ActiveScene = Settings.SceneManager.FindScene(sceneId);
            if (OnActivePresetChanged != null)
            {
                OnActivePresetChanged(Settings.SceneManager.GetActiveScene());
            }
            // Restarting the monitor resets its player tracking and switch delay for the new
            // scene.
            if (SwitchLogic.CurrentCamera.AutomaticMode)
            {
                SwitchMonitorStop();
                SwitchMonitorStart(); //Перезапустим монитор
            }
            ApplyDefaultPresetToSceneCameras(SwitchLogic.ActiveScene);
        }

        //Summary:
        //  Смена пресета производится при командах доступа из CCM консоли
        private void ChangePreset(SimpleTitrationAction simpleAction)
        {
            foreach (KeyValuePair<string, string> param in simpleAction.Params)
            {
                if (param.Key != "Scene")
                    continue;
                if (SwitchLogic == null)
                    return;
                ISceneItem tmpScene = Settings.SceneManager.FindSceneByName(param.Value);
                // Scenes are matched by name. An unknown name, or the scene that is already
                // active, does nothing. Only the first "Scene" parameter is looked at.
                if (tmpScene != null && SwitchLogic.ActiveScene != null && tmpScene.Id != SwitchLogic.ActiveScene.Id)
                {
                    ChangeActiveScene(tmpScene.Id);
                    return;
                }
                break;
            }
        }

        //Summary:
        //  Смена режима CCM производится при командах доступа из CCM консоли
        private void ChangeCCMCamera(SimpleTitrationAction simpleAction)
        {
            if (SwitchLogic == null)
                return;
            // Camera commands apply only in manual mode. In automatic mode the switch logic owns
            // camera selection.
            if (SwitchLogic.CurrentCamera.AutomaticMode)
                return;

            foreach (KeyValuePair<string, string> param in simpleAction.Params)
            {
                if (param.Key != "Camera")
                    continue;
                DeviceMap dm = SwitchLogic.ActiveScene.GetVirtualDevice(param.Value);
                if (dm == null)
                    break;
                SwitchLogic.CurrentCamera.ActiveCameraId = param.Value;
                // A map without a physical device has no hardware id to send.
                if (dm.PhysDevice != null)
                    SetActiveDevice(dm.PhysDevice.Id);
                return;
            }
        }

        //Summary:
        //  Смена  camera switcher`а производится при командах доступа из CCM консоли
        private void ChangeCCMMode(SimpleTitrationAction simpleAction)
        {
            if (SwitchLogic == null)
                return;
            foreach (KeyValuePair<string, string> param in simpleAction.Params)
            {
                if (param.Key != "Mode")
                    continue;
                bool newMode = false;
                // Any value other than "auto", in any case, sets manual mode. The monitor follows
                // later, through CheckSwitchMonitorState in ExecuteTitrationCmd.
                if (param.Value.ToLower() == "auto")
                    newMode = true;
                else if (param.Value.ToLower() == "manual")
                    newMode = false;
                SwitchLogic.CurrentCamera.AutomaticMode = newMode;
                if (OnModeChanged == null)
                    return;
                OnModeChanged(newMode ? ModeType.Auto : ModeType.Manual);
                return;
            }
        }

        //Summary:
        //  Получает адрес модуля для отправки события
        //Parameters:
        //  moduleName - Имя модуля
        private String GetModuleAddress(String moduleName)
        {
            // An unknown module or an empty address is logged and returns an empty string. Callers
            // treat an empty string as "do not send".
            IModuleAddress moduleAddress = Settings.ModuleAddressManager.GetModuleByName(moduleName);
            if (moduleAddress == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("Can`t find Address for module {0}", moduleName), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                return String.Empty;
            }
            if (String.IsNullOrEmpty(moduleAddress.Address))
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName, String.Format("Module Address is NULL for module {0}", moduleName), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                return String.Empty;
            }
            return moduleAddress.Address;
        }

        //Обработчик события переключения видов
        //Parameters:
        //  oldActiveDevice - Старая активная камера
        //  freshDevice - Новая активная камера
        private void OnSwitchView(DeviceMap oldActiveDevice, DeviceMap freshActivedevice)
        {
            // A virtual device with no physical camera cannot be switched to, so the switch is
            // dropped after logging. The log line reads VirtualDevice.Name, so VirtualDevice must
            // not be null here.
            if (freshActivedevice.PhysDevice == null)
            {
                DebugLog.DoDbgLog("ManCamSystem", EventEndPointName,
                    String.Format("Physical device is NULL for virtual device {0}", freshActivedevice.VirtualDevice.Name), EVT_LOG_TYPE.EVT_PROTOCOL_ERROR);
                return;
            }
            SetActiveDevice(freshActivedevice.PhysDevice.Id);
            UpdateActiveDeviceOnRemoteControl();
            // Only switches made while AutoCameraCtrl is set are forwarded to OnSwitchCamera; the
            // hardware switch and the remote panel update above always happen.
            if (OnSwitchCamera != null && SwitchLogic != null && SwitchLogic.CurrentCamera.AutoCameraCtrl)
            {
                // OnSwitchCamera is throttled: it fires only when more than VaddioSwitchDelay
                // seconds have passed since the last time it fired. With the default of 10, a
                // switch 4 seconds after the previous one still sets the active device and updates
                // the remote panel, but is not passed on.
                if ((DateTime.Now - LastVaddioCameraSwitch).TotalSeconds > VaddioSwitchDelay)
                {
                    OnSwitchCamera(oldActiveDevice, freshActivedevice);
                    // The timestamp moves only when OnSwitchCamera actually fires, so suppressed
                    // switches do not extend the waiting period.
                    LastVaddioCameraSwitch = DateTime.Now;
                }
            }
        }

        //Обработчик события титра на основе действия
        //Parameters:
        //  actionName - Имя действия
        private void OnEnterTitration(String actionName, String actionText)
        {
            // An empty caption text is never sent.
            if (String.IsNullOrEmpty(actionText))
                return;
            String captionManagerAddress = GetModuleAddress("CaptionManagerPlugin");
            // The same caption goes to the caption manager and the vMix driver manager, whichever
            // of them is configured.
            if (!String.IsNullOrEmpty(captionManagerAddress))
                SendTitrationEvent(captionManagerAddress, actionName, actionText);
            String vMixCasparAddress = GetModuleAddress("VMixDriverManagerPlugin"); //manager module
            if (!String.IsNullOrEmpty(vMixCasparAddress))
                SendTitrationEvent(vMixCasparAddress, actionName, actionText);
        }

        //Summary:
        //  Отправляет событие TitrationPlay для проигрывания титра
        //Parameters:
        //  moduleAddr - Адрес модуля полчателя события
        //  actionName - Имя действия
        private void SendTitrationEvent(String moduleAddr, String actionName, String actionText)
        {
            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = PlayTitrationEventName;
            evt.Receiver = moduleAddr;
            evt.SetValue("cmd", "UpdateTitrationText");
            evt.SetValue("action_name", actionName);
            evt.SetValue("text", actionText);
            EventManager.FireEvent(evt);
        }

        // Sends a message to get ready to play XPlayer movie clip
        // actionName - UID of a movie clip
        private void PlayMovieClip(String actionName)
        {
            // Clip playback commands are sent to the caption manager module's address.
            string xPlayerAddress = GetModuleAddress("CaptionManagerPlugin");
            if (String.IsNullOrEmpty(xPlayerAddress))
                return;

            IEvent evt = EventManager.CreateDigiEvent();
            evt.Sender = EventEndPointName;
            evt.Type = PlayMovieClipEventName;
            evt.Receiver = xPlayerAddress;
            evt.SetValue("cmd", "PlayMovieClip");
            evt.SetValue("action_name", actionName);
            EventManager.FireEvent(evt);
        }
    }
}
