/*
 * Hosts a grid of camera scenes inside a plugin window and connects it to a CameraManager and a
 * device-driver proxy. SetSite loads the persisted settings and fills the grid; ProcessConfig
 * reads the mode and switch delay; ConfigFinished then activates the manager and opens the driver
 * proxy, so configuration must finish before switching starts. Menu and toolbar handlers edit
 * scenes, detectors, devices, hosts and presets through dialogs and write the results back into
 * the shared Settings. CameraManager callbacks are queued and applied to the controls on the form
 * timer, while preset selection and driver refreshes run on background tasks. Shutdown saves the
 * settings and releases the manager and the proxy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Solrovan.Helpers;
using Solrovan.AirSchedule;
using Solrovan.ManCamSystem.CmnForms;
using Solrovan.ManCamSystem.Driver;
using Solrovan.ManCamSystem.Objects;
using NetHelpers.Localized;
using Solrovan.Plugins;
using System.Drawing;
using D3API.Common;
using Solrovan.Unisex;
using Solrovan.Sys;
using Solrovan.ManCamSystem.Objects.Driver;
using System.Linq;
using System.Threading.Tasks;
using Solrovan.ManCamSystem.Properties;
using Solrovan.ManCamSystem.CameraControl.Presets;

namespace Solrovan.ManCamSystem.CameraManager
{
    [LocalizedDisplayName("Str_SceneManagerPlugin", typeof(Properties.Resources))]
    [LocalizedDescription("Str_SceneManagerPluginDescription", typeof(Properties.Resources))]
    [LocalizedHelpURI("Str_SceneManagerPluginUrlHelp", typeof(Properties.Resources))]
    [LocalizedCategory("txt_Cameras_Management_System", typeof(D3API.Common.Properties.Resources))]
    public partial class SceneManagerPlugin : UserControl, IBasePlugin, IWindowPlugin, IConfigMember, IConfigPart, IPresetsRefresh
    {
        /// <summary>
        /// Kinds of deferred UI work that CameraManager callbacks queue and OnTimerTick carries
        /// out.
        /// </summary>
        private enum UpdateEvent
        {
            None,
            ChangeMode,
            InvalidateGrid
        }

        private IPluginSite PluginSite;
        /// <summary>
        /// Subscribed to in the constructor, then activated in ConfigFinished and again after a
        /// scene edit or activation toggle.
        /// </summary>
        private CameraManager CamManager = new CameraManager();
        /// <summary>
        /// Shared state for every handler: scenes, detectors, physical devices, module addresses
        /// and device presets. Loaded in SetSite and saved after dialogs and in Shutdown.
        /// </summary>
        private SceneManagerSettings Settings = new SceneManagerSettings();
        /// <summary>
        /// Defaults to automatic. It is overwritten by the "automaticmode" config line and by
        /// OnModeChanged, and is passed to each CamManager.Activate call.
        /// </summary>
        private bool AutomaticMode = true;
        /// <summary>
        /// Holds pending UpdateEvent values from callbacks until the timer pops them. None is the
        /// value it is constructed with.
        /// </summary>
        private UIEventManager<UpdateEvent> EventManager = new UIEventManager<UpdateEvent>(UpdateEvent.None);
        
        /// <summary>
        /// Null until RestartDeviceDriverProxy finds a configured host, and replaced on each
        /// restart. Background tasks copy or recheck it before use.
        /// </summary>
        private DeviceDriverProxy cameraDriverProxy;

        /// <summary>
        /// What the open preset editor shows, refilled when the presets are read again.
        /// </summary>
        private DeviceValues presetEditorValues;

        /// <summary>
        /// Raised on the UI thread through BeginInvoke after presets are re-read while the preset
        /// editor is open. It is cleared when the editor closes.
        /// </summary>
        public event Action OnPresetsRefresh;

        public SceneManagerPlugin()
        {
            InitializeComponent();

            CamManager.OnActivePresetChanged += OnActivePresetChanged;
            CamManager.OnModeChanged += OnModeChanged;
            CamManager.OnSwitchCamera += OnSwitchCamera;
            // SwitchCameraPreset is reached both directly from the manager and through
            // OnSwitchCamera's rotation.
            CamManager.OnSwitchCameraPreset += SwitchCameraPreset;
        }

        #region IBasePlugin Members

        /// <summary>
        /// Returns false, after logging, only if attaching to the parent window throws. The
        /// connection string, user and culture arguments are not used here.
        /// </summary>
        public bool Initialize(object parentWnd, string dbConnectionString, int userId, int culture)
        {
            try
            {
                WindowRelator.SetParent(this, parentWnd);
            }
            catch (Exception exception)
            {
                SendException("Component initialization error", exception);
                return false;
            }
            return true;
        }

        public void SetSize(int width, int height)
        {
            Size = new System.Drawing.Size(width, height);
        }

        public string GetVersion()
        {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        #endregion //IBasePlugin Members


        private void SendException(string message, Exception exception)
        {
            // Logs under the "CameraManagerPlugin" source as an error, with the exception message
            // and stack trace appended.
            DebugLog.DoDbgLog("CameraManagerPlugin", "MSG", string.Format(message + ": {0}\n{1}", exception.Message, exception.StackTrace), EVT_LOG_TYPE.EVT_LOG_ERROR);
        }


        #region IPluginEntry Members

        /// <summary>
        /// Steps run in this order: store the site, register the log, hook shutdown, load settings,
        /// apply the Synergy adjustments, then fill the grid. The Synergy defaults depend on the
        /// loaded scene count.
        /// </summary>
        public void SetSite(IPluginSite environment)
        {
            PluginSite = environment;

            DebugLog.Register("ManCamSystem", Properties.Resources.Str_DebugLogUserName, true);

            if (AppLifeTimeEvents != null)
            {
                AppLifeTimeEvents.ApplicationShutdownBegins += ApplicationShutdownBegins;
            }
            else
            {
                DigiException.AssertAndLog("SolrovanEnvironment.PluginManagerImpl can not implement interface IApplicationLifetimeEvents");
            }

            //load settings
            Settings.SetSitePersist((IPluginSitePersist)environment);
            Settings.Load();

            // In Synergy mode, adding and deleting scenes and the extra settings menu stay
            // disabled. UpdateSelection does not re-enable delete in this mode.
            if (CheckVersion.IsSynergy())
            {
                AddPresetToolStripMenuItem.Enabled =
                AddPresetButton.Enabled = false;

                DeletePresetToolStripMenuItem.Enabled =
                DeletePresetButton.Enabled = false;

                AdditionSettingsDropDownButton.Enabled = false;

                // Builds defaults only when the loaded settings contain no scenes.
                InitSynergyDefaultSettings();
            }


            // Runs after any Synergy defaults, so a freshly created default scene appears in the
            // grid.
            UpdatePresetsList(Settings.SceneManager.SceneItems);
        }

        /// <summary>
        /// Only detaches itself from the lifetime events.
        /// </summary>
        private void ApplicationShutdownBegins()
        {
            if (AppLifeTimeEvents != null)
            {
                AppLifeTimeEvents.ApplicationShutdownBegins -= ApplicationShutdownBegins;
            }
        }

        /// <summary>
        /// Settings are saved before the manager is deactivated. The proxy handlers are removed
        /// before Close so that no driver callback touches Settings while or after the proxy shuts
        /// down.
        /// </summary>
        public void Shutdown()
        {
            Settings.Save();
            CamManager.Deactivate();

            if (cameraDriverProxy != null)
            {
                cameraDriverProxy.OnDeviceDriverConnected -= OnDeviceDriverConnected;
                cameraDriverProxy.OnDeviceDriverCallBackEvent -= OnCameraDriverCallBackEvent;
                
                cameraDriverProxy.Close();
            }

            PluginSite = null;
        }
        #endregion //IPluginEntry Members


        #region IWindowPlugin Members
        /// <summary>
        /// Supplies user 0 and the current culture, which Initialize ignores.
        /// </summary>
        public bool CreateChildWnd(object parent_window)
        {
            return Initialize(parent_window,
                            MdbEngine.GetDbConnectionString(DB_STR_TYPE.MEDIASERVERDB),
                            0,
                            Configuration.GetCurrentCulture());
        }


        public void SetWindowPosSize(int x, int y, int cx, int cy)
        {
            SetBounds(x, y, cx, cy);
        }

        public bool CanDestroyWindow()
        {
            return true;
        }

        /// <summary>
        /// Disposing the control also disposes its components container, which holds the timer and
        /// the context menu.
        /// </summary>
        public void DestroyWindow()
        {
            Dispose();
        }
        #endregion //IWindowPlugin Members


        #region IConfigMember Members

        /// <summary>
        /// The key in strings[0] is matched case-insensitively, and once it matches, strings[1]
        /// must exist. Unknown keys are ignored and the result is always true.
        /// </summary>
        public bool ProcessConfig(string[] strings)
        {
            switch (strings[0].ToLower())
            {
                case "automaticmode":
                    {
                        string automaic = strings[1];
                        if (string.IsNullOrEmpty(automaic))
                            break;

                        // The value is parsed as an integer and any nonzero value means automatic.
                        // For example, "0" gives false and "2" gives true; non-numeric text throws
                        // FormatException.
                        AutomaticMode = Convert.ToBoolean(Convert.ToInt32(automaic));
                    }
                    break;
                case "cameradelay":
                    {
                        string delay = strings[1];
                        if (string.IsNullOrEmpty(delay) == false)
                        {
                            // An empty value leaves the manager's current delay unchanged.
                            CamManager.CameraSwitchDelay = Convert.ToInt32(delay);
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Runs once all config lines have been read, so activation uses the configured mode and
        /// delay before the driver connection is made.
        /// </summary>
        public void ConfigFinished()
        {
            CamManager.Activate(Settings, AutomaticMode);
            RestartDeviceDriverProxy();
        }

        #endregion //IConfigMember Members
        

        private IApplicationLifetimeEvents AppLifeTimeEvents
        {
            get
            {
                return SolrovanEnvironment.PluginManagerImpl as IApplicationLifetimeEvents;
            }
        }

        /// <summary>
        /// The old proxy is unsubscribed, closed and nulled before the new address is read. A
        /// missing host therefore leaves no stale proxy behind.
        /// </summary>
        private void RestartDeviceDriverProxy()
        {
            if (cameraDriverProxy != null)
            {
                cameraDriverProxy.OnDeviceDriverCallBackEvent -= OnCameraDriverCallBackEvent;
                cameraDriverProxy.OnDeviceDriverConnected -= OnDeviceDriverConnected;
                cameraDriverProxy.Close();
                cameraDriverProxy = null;
            }

            var moduleAddr = Settings.ModuleAddressManager.GetModuleByName("PhysCameraControlPlugin");
            // An address equal to the module name means no host is configured. The proxy then
            // stays null, so preset switching does nothing and the preset editor opens without a
            // driver.
            if (moduleAddr.Address == "PhysCameraControlPlugin")
            {
                //no hosts
                return;
            }

            // Handlers are attached before Open so that events raised once opening starts reach
            // this plugin.
            cameraDriverProxy = new DeviceDriverProxy(moduleAddr.Address);
            cameraDriverProxy.OnDeviceDriverCallBackEvent += OnCameraDriverCallBackEvent;
            cameraDriverProxy.OnDeviceDriverConnected += OnDeviceDriverConnected;
            cameraDriverProxy.Open();
        }

        #region Button Events

        /// <summary>
        /// Any result other than Cancel syncs the scenes with the detector list and saves the
        /// settings.
        /// </summary>
        private void DetectorsMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new DetectorsDlg( Settings.DetectorManager );
            if (DialogResult.Cancel == dlg.ShowDialog())
            {
                return;
            }

            Settings.SceneManager.SyncWithDeviceDetectors(Settings.DetectorManager.Detectors);
            Settings.Save();
        }

        /// <summary>
        /// On any result other than Cancel, the chosen control plugin is read back from the dialog,
        /// the scenes are synced with the device list and the settings are saved.
        /// </summary>
        private void PhysDevicesMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new DriverDevicesDlg(CamManager, Settings.PhysDeviceManager, Settings.CameraControlPlugin);
            if (DialogResult.Cancel == dlg.ShowDialog())
            {
                return;
            }

            Settings.CameraControlPlugin = dlg.ControlPlugin;
            Settings.SceneManager.SyncWithPhysDevices(Settings.PhysDeviceManager.PhysDevices);
            Settings.Save();
        }

        /// <summary>
        /// Unlike the other dialogs, only OK continues. The manager resubscribes and the proxy
        /// restarts, possibly against a new host address.
        /// </summary>
        private void ModuleAddressMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = new HostsSettingsForm(Settings.ModuleAddressManager);
            if (DialogResult.OK != dlg.ShowDialog())
            {
                return;
            }

            CamManager.ReSubscribeEvents();
            RestartDeviceDriverProxy();
        }

        /// <summary>
        /// The camera presets of the camera-control module, with its cameras, in the preset
        /// editor; without a connection the editor opens empty and says so on each command.
        /// </summary>
        private void CameraPresetsMenuItem_Click(object sender, EventArgs e)
        {
            // Null both when no proxy exists and when the proxy has no connected driver.
            var driver = cameraDriverProxy == null ? null : cameraDriverProxy.DeviceDriver;
            // Assigned before the dialog opens so that OnCameraDriverCallBackEvent can refill it
            // while the editor is showing.
            presetEditorValues = new DeviceValues();
            if (driver != null)
            {
                presetEditorValues.Devices.AddRange(driver.GetDevices());
                presetEditorValues.ActiveDevice = driver.GetActiveCamera();
                presetEditorValues.MaxPresetsCount = driver.GetMaxAvailablePresets();
            }
            // The stored presets are added even without a driver, so the editor still lists what
            // was last read.
            presetEditorValues.Presets.AddRange(Settings.DevicePresets);

            using (var editor = new PresetsEditor(driver, this, presetEditorValues))
            {
                editor.ShowDialog();
            }
            // Both are cleared once the modal editor closes, so later driver callbacks update only
            // Settings and reach no handler left over from the dialog.
            OnPresetsRefresh = null;
            presetEditorValues = null;
        }

        #endregion //Button Events

        #region Scene Events

        /// <summary>
        /// Rebinds to a new list on each call so that added and deleted scenes appear. Entries that
        /// are not SceneItem become null rows. A plain List raises no change events, which is why
        /// in-place edits elsewhere call Invalidate.
        /// </summary>
        private void UpdatePresetsList(List<ISceneItem> sceneItems)
        {
            var list = new List<SceneItem>();
            foreach (var item in sceneItems)
            {
                list.Add(item as SceneItem);
            }

            ScenesDataGridView.DataSource = list;
            ScenesDataGridView.Invalidate();
            // Refreshes the enabled state of the buttons, because rebinding can change or clear
            // the selection.
            UpdateSelection();
        }

        private void AddPresetButton_Click(object sender, EventArgs e)
        {
            ISceneItem sceneItem = new SceneItem();
            // The new scene gets its own id before the dialog opens, so OnSceneNameExists can tell
            // it apart from existing scenes.
            sceneItem.Id = Guid.NewGuid().ToString();

            var sceneDlg = new SceneSettings(Settings, sceneItem);
            sceneDlg.OnSceneNameExists += OnSceneNameExists;

            try
            {
                if (DialogResult.Cancel == sceneDlg.ShowDialog())
                {
                    return;
                }
                // The scene joins the settings only after a non-Cancel result.
                Settings.SceneManager.AddScene(sceneItem);

                UpdatePresetsList(Settings.SceneManager.SceneItems);
            }
            finally
            {
                // Detached in finally, so the handler is removed after a cancel, after a save, or
                // when an exception escapes.
                sceneDlg.OnSceneNameExists -= OnSceneNameExists;
            }
        }

        /// <summary>
        /// Returns true only when a different scene (a different Id) already has this name.
        /// Renaming scene X to its own name finds X itself and returns false.
        /// </summary>
        private bool OnSceneNameExists(ISceneItem sceneItem)
        {
            ISceneItem existing = Settings.SceneManager.FindSceneByName(sceneItem.Name);
            if (existing == null)
                return false;

            return existing.Id != sceneItem.Id && existing.Name == sceneItem.Name;
        }

        /// <summary>
        /// The dialog edits the bound item in place, and its result is not checked.
        /// </summary>
        private void EditPresetButton_Click(object sender, EventArgs e)
        {
            if (ScenesDataGridView.SelectedRows.Count == 0)
            {
                return;
            }

            var sceneItem = ScenesDataGridView.SelectedRows[0].DataBoundItem as SceneItem;
            if (sceneItem == null)
            {
                return;
            }

            var sceneDlg = new SceneSettings(Settings, sceneItem);
            sceneDlg.ShowDialog();

            // An active scene is re-activated so the manager picks up the edited settings.
            if (sceneItem.Active)
            {
                CamManager.Deactivate();
                ScenesDataGridView.Invalidate();
                CamManager.Activate(Settings, AutomaticMode);
            }

            ScenesDataGridView.Invalidate();
        }


        private void DeletePresetButton_Click(object sender, EventArgs e)
        {
            if (ScenesDataGridView.SelectedRows.Count == 0)
            {
                return;
            }

            var sceneItem = ScenesDataGridView.SelectedRows[0].DataBoundItem as SceneItem;
            if (sceneItem == null)
            {
                return;
            }

            if (DialogResult.Cancel == MessageBox.Show(Properties.Resources.Str_RemovePresetConfirm,
                            Properties.Resources.Str_Warning,
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question))
            {
                return;
            }

            // Deleting the active scene leaves the manager deactivated, and nothing here activates
            // it again.
            if (sceneItem.Active)
            {
                CamManager.Deactivate();
            }                

            Settings.SceneManager.DeleteScene(sceneItem);

            UpdatePresetsList(Settings.SceneManager.SceneItems);
        }

        /// <summary>
        /// Toggles the selected scene while keeping at most one scene active. prevState is read
        /// before ResetAllActiveState clears it: an active scene ends with none active, and an
        /// inactive one becomes the only active scene.
        /// </summary>
        private void ActivateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ScenesDataGridView.SelectedRows.Count == 0)
            {
                return;
            }

            var sceneItem = ScenesDataGridView.SelectedRows[0].DataBoundItem as SceneItem;
            if (sceneItem == null)
            {
                return;
            }

            CamManager.Deactivate();

            var prevState = sceneItem.Active;
            Settings.SceneManager.ResetAllActiveState();
            sceneItem.Active = !prevState;
            ScenesDataGridView.Invalidate();

            CamManager.Activate(Settings, AutomaticMode);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelection();
        }

        /// <summary>
        /// The edit, activate and delete commands are enabled only with a selected row. The
        /// activate item's text follows the selected scene's state.
        /// </summary>
        private void UpdateSelection()
        {
            bool enableSelect = ScenesDataGridView.SelectedRows.Count != 0;
            EditPresetButton.Enabled = enableSelect;
            EditPresetToolStripMenuItem.Enabled = enableSelect;
            ActivateToolStripMenuItem.Enabled = enableSelect;
            if (CheckVersion.IsSynergy() == false)
            {
                DeletePresetButton.Enabled = enableSelect;
                DeletePresetToolStripMenuItem.Enabled = enableSelect;
            }

            if (enableSelect == false)
                return;

            var sceneItem = ScenesDataGridView.SelectedRows[0].DataBoundItem as SceneItem;
            if (sceneItem == null)
                return;

            ActivateToolStripMenuItem.Text = !sceneItem.Active ? Properties.Resources.Str_Activate : Properties.Resources.Str_Deactivate;
        }

        /// <summary>
        /// A right click on a data row selects that row before the context menu acts. A hit on a
        /// header or empty area (RowIndex -1) leaves the selection unchanged.
        /// </summary>
        private void OnGridMouseDown(object sender, MouseEventArgs e)
        {
            UpdateSelection();

            if (e.Button == MouseButtons.Right)
            {
                var hitTest = ScenesDataGridView.HitTest(e.X, e.Y);
                if (hitTest.RowIndex < 0 || ScenesDataGridView.Rows.Count <= hitTest.RowIndex)
                    return;

                DataGridViewHelper.SelectRow(ScenesDataGridView, hitTest.RowIndex, true);
            }
        }
        #endregion // Scene Events
        
        #region CamManager Events

        private void OnActivePresetChanged(ISceneItem item)
        {
            // The grid is only marked here and redrawn on the next timer tick.
            EventManager.PushEvent(UpdateEvent.InvalidateGrid);
        }

        private void OnModeChanged(ModeType mode)
        {
            // The flag changes at once, but the label only updates on the next timer tick.
            AutomaticMode = (mode == ModeType.Automatic);
            EventManager.PushEvent(UpdateEvent.ChangeMode);
        }

        /// <summary>
        /// Picks the old device's least-switched preset, with ties going to the earliest
        /// LastExecuteTime, then bumps its count and selects it. With counts 2, 0, 0 the earlier of
        /// the two zero-count presets wins and its count becomes 1, so repeated switches rotate
        /// through the presets. Every entry must be a DevicePresetProxyDynamic.
        /// </summary>
        private void OnSwitchCamera(DeviceMap oldActiveDevice, DeviceMap freshActivedevice)
        {
            if (oldActiveDevice == null)
                return;

            if (oldActiveDevice.CameraPresets.Count == 0)
            {
                return;
            }

            //sort preset List by switch and time
            oldActiveDevice.CameraPresets.Sort((item1, item2) =>
            {
                var pr1 = item1 as DevicePresetProxyDynamic;
                var pr2 = item2 as DevicePresetProxyDynamic;
                
                int switchOrder = pr1.SwitchCount.CompareTo(pr2.SwitchCount);
                if (switchOrder == 0)
                    return pr1.LastExecuteTime.CompareTo(pr2.LastExecuteTime);

                return switchOrder;
            });

            
            var dynPr = oldActiveDevice.CameraPresets[0] as DevicePresetProxyDynamic;
            dynPr.SwitchCount++;

            var presetId = oldActiveDevice.CameraPresets[0].Id;

            SwitchCameraPreset(presetId);
        }

        /// <summary>
        /// Runs on the thread pool so the caller does not wait on the driver. The proxy is copied
        /// to a local first, so a concurrent restart nulling the field cannot break the checks.
        /// Driver errors are swallowed and not reported.
        /// </summary>
        private void SwitchCameraPreset(string presetId)
        {
            Task.Run(() =>
            {
                var driverProxy = cameraDriverProxy;
                if (driverProxy == null)
                    return;

                var device = driverProxy.DeviceDriver;
                if (device == null)
                    return;

                try
                {
                    device.SelectPresetById(presetId);
                }
                catch { }
            });
        }
        #endregion //CamManager Events

        #region EventManager Events

        /// <summary>
        /// Handles one queued event per tick on the UI thread. None and any other value do nothing.
        /// </summary>
        private void OnTimerTick(object sender, EventArgs e)
        {
            UpdateEvent evt = EventManager.PopEvent();
            switch (evt)
            {
                case UpdateEvent.ChangeMode:
                    ModeTypeLabel.Text = AutomaticMode ? Properties.Resources.Str_AutomaticMode : Properties.Resources.Str_ManualMode;
                    break;
                case UpdateEvent.InvalidateGrid:
                    ScenesDataGridView.Invalidate();
                    break;
            }
        }

        #endregion //EventManager Events


        /// <summary>
        /// Reacts only to completed StorePreset or RefreshPresetsList commands. It reloads every
        /// preset from the driver into Settings and, while the editor is open, into its values. Any
        /// exception is swallowed.
        /// </summary>
        private void OnCameraDriverCallBackEvent(DeviceCommand devCmd, DeviceCommandResult cmdResult)
        {
            try
            {
                if (cmdResult != DeviceCommandResult.CommandComplete)
                    return;

                if (cameraDriverProxy.DeviceDriver == null)
                    return;

                //update detected presets 
                if (devCmd == DeviceCommand.StorePreset           ||
                    devCmd == DeviceCommand.RefreshPresetsList)
                {
                    // Takes one snapshot so that Settings and the editor get the same preset list.
                    var presets = new List<IDevicePreset>(cameraDriverProxy.DeviceDriver.GetAllDevicePresets());
                    Settings.DevicePresets.Clear();
                    Settings.DevicePresets.AddRange(presets);

                    // A local copy, because the field is nulled when the editor closes.
                    var editorValues = presetEditorValues;
                    if (editorValues != null)
                    {
                        editorValues.Presets.Clear();
                        editorValues.Presets.AddRange(presets);
                        // BeginInvoke moves the notification onto the UI thread. If it throws, the
                        // surrounding catch absorbs it.
                        BeginInvoke((Action)(() => OnPresetsRefresh?.Invoke()));
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// OnDeviceDriverConnected
        /// </summary>
        private void OnDeviceDriverConnected()
        {
            // Requests a preset refresh off the calling thread. If the driver reports it as a
            // completed RefreshPresetsList command, OnCameraDriverCallBackEvent refills the preset
            // lists.
            Task.Factory.StartNew(() =>
            {
                if (cameraDriverProxy == null)
                    return;

                if (cameraDriverProxy.DeviceDriver == null)
                    return;

                cameraDriverProxy.DeviceDriver.RefreshPresetList();
            });
        }

        /// <summary>
        /// Builds one scene with three microphone detectors and the vMix devices. Each schedule
        /// video device is mapped to the vMix device at the same index: the wide-shot camera gets
        /// CommonView and no detector, and the others get LargeView with the detector at that same
        /// index. Because detectors[i] follows the device position, only positions 0 to 2 may hold
        /// a non-wide-shot device.
        /// </summary>
        private void InitSynergyDefaultSettings()
        {
            if (Settings.SceneManager.SceneItems.Count > 0)
                return;

            Settings.CameraControlPlugin = "VMixDriverManagerPlugin";

            //create scene
            var scene = new SceneItem();
            scene.Id = Guid.NewGuid().ToString();
            scene.Name = "Default Synergy Scene";
            scene.Description = "Default Synergy Scene with 4 cameras";
            scene.ScheduleId = 0;

            Settings.SceneManager.AddScene(scene);

            //create detectors
            var detectors = new DeviceDetector[]
            {
                new DeviceDetector("Host Mic","host_mic", "", DetectorType.Microphone),
                new DeviceDetector("Guest 1 Mic", "guest_mic1", "", DetectorType.Microphone),
                new DeviceDetector("Guest 2 Mic", "guest_mic2", "", DetectorType.Microphone)
            };
            Settings.DetectorManager.Detectors.AddRange(detectors);

            //sync scene with device detectors
            Settings.SceneManager.SyncWithDeviceDetectors(Settings.DetectorManager.Detectors);

            //add phys devices (vMix Driver)
            var vmixDriverManager = new VMixDriverManager();
            Settings.PhysDeviceManager.PhysDevices.AddRange(vmixDriverManager.Devices.Select(x => x as ICustomItem));

            //sync scene with phys devices
            Settings.SceneManager.SyncWithPhysDevices(Settings.PhysDeviceManager.PhysDevices);


            //get camera  scheduele
            var currSchedule = new SynergySchedule(ScheduleManager.GetScheduleFolders(true).FirstOrDefault());

            //link device map with scene
            for (int i = 0; i < currSchedule.VideoDevices.Count; i++)
            {
                var videoDevice = currSchedule.VideoDevices[i];

                var devMap = new DeviceMap();
                devMap.VirtualDevice = videoDevice;
                devMap.PhysDevice  = vmixDriverManager.Devices[i];

                //wide shot camera
                if (videoDevice.Id == SynergySchedule.WideshortCameraId)
                {
                    devMap.SourceType = VideoSourceType.CommonView;
                }
                else
                {
                    devMap.DeviceDetectors.Add(detectors[i]);
                    devMap.SourceType = VideoSourceType.LargeView;
                }

                scene.DeviceMapItems.Add(devMap);

            }

            //add titration actions
            foreach (var devMap in scene.DeviceMapItems.Where(x=>x.SourceType == VideoSourceType.LargeView))
            {
                var titrationItem = new TitrationItem();
                titrationItem.DeviceId = devMap.VirtualDevice.Id;
                titrationItem.CaptionItems.Add(string.Format("{0} title", devMap.PhysDevice.Name));
                titrationItem.CaptionItems.Add(string.Format("{0} description ", devMap.PhysDevice.Name));
                scene.TitrationItems.Add(titrationItem);
            }

            scene.ViewLogicParam.TitrationAction = "Popup1";
        }
    }
}
