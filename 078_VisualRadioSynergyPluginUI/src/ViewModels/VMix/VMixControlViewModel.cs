/*
 * Drives the camera-switching panel using ten ButtonViewModel entries keyed by name, a
 * VMixRemoteController for the hardware keys, and a VMixRemoteControlManager that holds the active
 * camera and driver modes. Screen clicks and hardware key presses end in the same handlers. Toggle
 * handlers send the negated current state to the manager and leave the button as it is. The
 * manager's UsingCamera and driver-state events then set button states. Every Buttons change
 * coming from device or manager events is queued on the dispatcher captured in the constructor,
 * while hardware key colours are pushed directly on the raising thread.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CommonUtils.Dynamic;
using Solrovan.ManCamSystem;
using Solrovan.Plugins;
using D3API;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.RemoteControl;
using Solrovan.ManCamSystem.RemoteControl.Managers;
using VisualRadioSynergyPlugin.UI.BL;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;

using VisualRadioSynergyPlugin.UI.ViewModels.VMix.Support;

namespace VisualRadioSynergyPlugin.UI.ViewModels.VMix
{
    public class VMixControlViewModel : BaseViewModel, IRemoteControl
    {
        private const string DEVICE_CDU_NAME = "TR7-LINK";

        private readonly VMixRemoteController _remoteDevice;
        private readonly VMixRemoteControlManager _controlManager;
        private readonly Dispatcher _dispatcher;

        /// <summary>
        /// Keyed by the ButtonNames strings and filled in InitializeButtons.
        /// </summary>
        public GenericBindableDynamicDictionary<ButtonViewModel> Buttons { get; set; }

        /// <summary>
        /// Value getter for automatic mode status that is stored in UsingCamera object of control manager
        /// </summary>
        public bool AutomaticMode => _controlManager?.UsingCamera?.AutomaticMode ?? false;

        public VMixControlViewModel(IPluginSite environment)
        {
            // Built first so the dictionary exists before any handler subscribed below can index
            // it.
            InitializeButtons();

            // Captured on the constructing thread; later Buttons updates from device and manager
            // events are marshalled to it.
            _dispatcher = Dispatcher.CurrentDispatcher;
            _remoteDevice = new VMixRemoteController(DEVICE_CDU_NAME);
            _remoteDevice.RemoteActionRequest += OnRemoteActionRequest;

            RemoteControlManagerSettings settings = new RemoteControlManagerSettings((IPluginSitePersist)environment);
            settings.Load(this);
            _controlManager = new VMixRemoteControlManager();
            _controlManager.Activate(settings);
            _controlManager.OnUpdateUsingCameraEventHandler += OnUpdateUsingCameraEvent;
            _controlManager.OnUpdateSpecificDriverStateEventHandler += OnSpecificDriverStateEvent;

            // Queued at Background priority, so it runs after the constructor returns and after
            // pending higher-priority dispatcher work.
            _dispatcher.BeginInvoke(InitializeState, DispatcherPriority.Background);
        }

        private void InitializeButtons()
        {
            Buttons = new GenericBindableDynamicDictionary<ButtonViewModel>();
            Buttons.AddPair("Guest1", new ButtonViewModel(new RelayCommand(o => OnChangeCameraClick("Guest1")), Brushes.LawnGreen));
            Buttons.AddPair("Guest2", new ButtonViewModel(new RelayCommand(o => OnChangeCameraClick("Guest2")), Brushes.LawnGreen));
            Buttons.AddPair("Host", new ButtonViewModel(new RelayCommand(o => OnChangeCameraClick("Host")), Brushes.LawnGreen));
            Buttons.AddPair("Wideshot", new ButtonViewModel(new RelayCommand(o => OnChangeCameraClick("Wideshot")), Brushes.LawnGreen));
            Buttons.AddPair("AutoLowerMode", new ButtonViewModel(new RelayCommand(o => OnAutoLowerClick()), Brushes.LawnGreen));
            Buttons.AddPair("CGMode", new ButtonViewModel(new RelayCommand(o => OnCgClick()), Brushes.LawnGreen));
            Buttons.AddPair("StreamMode", new ButtonViewModel(new RelayCommand(o => OnStreamClick()), Brushes.LawnGreen));
            Buttons.AddPair("RecMode", new ButtonViewModel(new RelayCommand(o => OnRecClick()), Brushes.LawnGreen));
            Buttons.AddPair("AutoMode", new ButtonViewModel(new RelayCommand(o => OnAutoModeClick(!AutomaticMode)), Brushes.Khaki));
            Buttons.AddPair("EmergencyMode", new ButtonViewModel(new RelayCommand(o => OnEmergencyClick()), Brushes.OrangeRed));
        }

        private void InitializeState()
        {
            // Forcing State to false first makes the following click request true:
            // OnAutoLowerClick sends SetAutoLowerMode(!false), and the same happens for SetCgMode.
            Buttons["AutoLowerMode"].State = false;
            OnAutoLowerClick();
            Buttons["CGMode"].State = false;
            OnCgClick();
        }

        private void OnRemoteActionRequest(object sender, string button_id)
        {
            // Unknown ids fall through with no effect. In the AutoMode case, AutomaticMode is read
            // when the queued action runs, not when the key was pressed.
            switch (button_id)
            {
                case ButtonNames.Guest1Camera:
                case ButtonNames.Guest2Camera:
                case ButtonNames.HostCamera:
                case ButtonNames.WideshotCamera:
                    _dispatcher.BeginInvoke((Action)(() => OnChangeCameraClick(button_id)));
                    return;
                case ButtonNames.AutoMode:
                    _dispatcher.BeginInvoke((Action)(() => OnAutoModeClick(!AutomaticMode)));
                    return;
                case ButtonNames.EmergencyMode:
                    _dispatcher.BeginInvoke((Action)OnEmergencyClick);
                    return;
            }
        }

        /// <summary>
        /// Callback for control managers event about changing of using camera
        /// </summary>
        /// <param name="using_camera">Current using camera object</param>
        /// <param name="preset_changed">Specify whether PresetID is changed (or only one or both values of automatic mode and camera id changed)</param>
        private void OnUpdateUsingCameraEvent(UsingCamera using_camera, bool preset_changed)
        {
            _dispatcher.BeginInvoke((Action)(() =>
            {
                // Auto-mode state is applied even when ActiveCameraId matches no button; in that
                // case the camera highlights stay as they were.
                Buttons[ButtonNames.AutoMode].State = using_camera.AutomaticMode;
                if (!Buttons.ContainsKey(using_camera.ActiveCameraId))
                    return;
                // Clears all four camera buttons so that exactly one is lit after the next line.
                ResetCamerasState();
                Buttons[using_camera.ActiveCameraId].State = true;
            }));
            // Runs on the raising thread, outside the dispatcher queue; a null camera paints the
            // key as off.
            _remoteDevice.SetAutoMode(using_camera?.AutomaticMode ?? false);
        }

        private void OnSpecificDriverStateEvent(string command_name, bool state)
        {
            string button;
            // Maps manager command names to buttons; any other command returns without touching
            // the UI or the device.
            switch (command_name)
            {
                case "set_auto_lower_mode":
                    button = ButtonNames.AutoLowerMode;
                    break;
                case "set_cg_mode":
                    button = ButtonNames.CGMode;
                    break;
                case "set_stream_mode":
                    button = ButtonNames.StreamMode;
                    break;
                case "set_rec_mode":
                    button = ButtonNames.RecMode;
                    break;
                case "set_emergency_mode":
                    button = ButtonNames.EmergencyMode;
                    // Emergency mode is the only state mirrored to a hardware key colour here, and
                    // it is set synchronously before the UI update is queued.
                    _remoteDevice.SetEmergencyMode(state);
                    break;
                default:
                    return;
            }
            _dispatcher.BeginInvoke((Action)(() =>
            {
                Buttons[button].State = state;
            }));
        }
        private void ResetCamerasState()
        {
            Buttons[ButtonNames.Guest1Camera].State = false;
            Buttons[ButtonNames.Guest2Camera].State = false;
            Buttons[ButtonNames.HostCamera].State = false;
            Buttons[ButtonNames.WideshotCamera].State = false;
        }

        private void OnChangeCameraClick(string camera_id)
        {
            // Manual selection is ignored while automatic mode is on, for an empty id, or when the
            // manager has no current UsingCamera.
            if (string.IsNullOrEmpty(camera_id) || AutomaticMode)
            {
                return;
            }

            UsingCamera using_camera = _controlManager.UsingCamera;
            if (using_camera == null)
            {
                return;
            }
            // A new UsingCamera built from the current one, with only ActiveCameraId replaced, is
            // assigned back. This method sets no button state; highlighting happens in
            // OnUpdateUsingCameraEvent.
            using_camera = new UsingCamera(using_camera) { ActiveCameraId = camera_id };
            _controlManager.UsingCamera = using_camera;
        }

        private void OnAutoLowerClick()
        {
            // Sends the opposite of the button's State and leaves State itself to
            // OnSpecificDriverStateEvent when set_auto_lower_mode is reported. The CG, stream,
            // record and emergency handlers below work the same way.
            ButtonViewModel button = Buttons[ButtonNames.AutoLowerMode];
            _controlManager.SetAutoLowerMode(!button.State);
        }

        private void OnCgClick()
        {
            ButtonViewModel button = Buttons[ButtonNames.CGMode];
            _controlManager.SetCgMode(!button.State);
        }

        private void OnStreamClick()
        {
            ButtonViewModel button = Buttons[ButtonNames.StreamMode];
            _controlManager.SetStreamMode(!button.State);
        }

        private void OnRecClick()
        {
            ButtonViewModel button = Buttons[ButtonNames.RecMode];
            _controlManager.SetRecMode(!button.State);
        }

        private void OnAutoModeClick(bool automatic_mode)
        {
            UsingCamera using_camera = _controlManager.UsingCamera;
            if (using_camera == null)
            {
                return;
            }

            using_camera = new UsingCamera(using_camera) { AutomaticMode = automatic_mode };
            _controlManager.UsingCamera = using_camera;

            // Unlike the toggles, this sets the AutoMode button immediately instead of waiting for
            // OnUpdateUsingCameraEvent.
            Buttons[ButtonNames.AutoMode].State = automatic_mode;
        }

        private void OnEmergencyClick()
        {
            ButtonViewModel button = Buttons[ButtonNames.EmergencyMode];
            _controlManager.SetEmergencyMode(!button.State);
        }

        public void ChangeMode(bool automatic_mode)
        {
            
        }

        public void ChangeRemoteMode(bool remote_mode)
        {
            
        }

        public void TitrateCurrentCamera()
        {
            
        }

        public void SetActiveDevice(string device_name)
        {
            
        }

        public void CallShortcutEvent(MCSShortcut shortcut)
        {
            
        }

        protected override void Dispose(bool disposing)
        {
            if (!disposing)
                return;

            // Deactivates the manager before disposing the remote controller, which in turn
            // detaches from and disposes the hardware device.
            _controlManager.Deactivate();
            _remoteDevice.Dispose();
        }
    }
}
