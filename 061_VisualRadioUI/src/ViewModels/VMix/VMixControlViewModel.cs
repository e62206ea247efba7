/*
 * Backs the control panel: it builds ten ButtonViewModel entries keyed by ButtonNames and sends
 * clicks, from the screen or from the TR7-LINK remote through VMixRemoteController, to a
 * VMixRemoteControlManager. The manager's events are reflected back into button states and the
 * remote's key colors. Every event handler that touches Buttons queues that work on the dispatcher
 * captured in the constructor. Most toggle buttons request the negation of their current State and
 * wait for the manager's driver state event to update them. Dispose deactivates the manager and
 * then disposes the remote controller.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using Solrovan;
using Solrovan.Plugins;
using Solrovan.ManCamSystem.Objects;
using Solrovan.ManCamSystem.RemoteControl;
using Solrovan.ManCamSystem.RemoteControl.Managers;
using VisualRadio.UI.BL;
using CommonUtils.Dynamic;
using VisualRadio.UI.Properties;
using VisualRadio.UI.ViewModels.VMix.Support;
using WpfUtils.Notifiers;
using WpfUtils.Windows.BaseViewModels;

namespace VisualRadio.UI.ViewModels.VMix
{
    /// <summary>VMixControlViewModel class.</summary>
    public class VMixControlViewModel : BaseViewModel, IRemoteControl
    {
        /// <summary>DEVICE_CDU_NAME property.</summary>
        private const string DEVICE_CDU_NAME = "TR7-LINK";

        /// <summary>Buttons property.</summary>
        public GenericBindableDynamicDictionary<ButtonViewModel> Buttons { get; set; }


        /// <summary>_dispatcher field.</summary>
        private readonly Dispatcher _dispatcher;

        /// <summary>_remoteDevice field.</summary>
        private readonly VMixRemoteController _remoteDevice;

        /// <summary>_controlManager field.</summary>
        private readonly VMixRemoteControlManager _controlManager;


        /// <summary>AutomaticMode property.</summary>
        public bool AutomaticMode => _controlManager?.UsingCamera?.AutomaticMode ?? false;


        /// <summary>Initializes a new instance of the VMixControlViewModel class.</summary>
        /// <param name="environment">The environment.</param>
        public VMixControlViewModel(IPluginSite environment)
	    {
            // Buttons must exist before anything below runs, since every handler and
            // InitializeState index into it by ButtonNames key.
            InitializeButtons();

            // Captured on the constructing thread; later BeginInvoke calls run their work there,
            // whichever thread raised the event.
            _dispatcher = Dispatcher.CurrentDispatcher;

            // настроить устройство ремоут-контрола для отправки комманд
            _remoteDevice = new VMixRemoteController(DEVICE_CDU_NAME);
            // Remote key presses arrive as ButtonNames strings and are routed through
            // OnRemoteActionRequest.
            _remoteDevice.RemoteActionRequest += OnRemoteActionRequest;

            // загрузить настройки из реестра и активировать трекер
            var settings = new RemoteControlManagerSettings((IPluginSitePersist)environment);
            // The cast requires the plugin site to also implement IPluginSitePersist; Load is
            // given this instance, which implements IRemoteControl.
            settings.Load(this);

            _controlManager = new VMixRemoteControlManager();
            // Settings are loaded before Activate, and the event handlers are attached only after
            // activation.
            _controlManager.Activate(settings);
            _controlManager.OnUpdateUsingCameraEventHandler += OnUpdateUsingCameraEvent;;
            _controlManager.OnUpdateSpecificDriverStateEventHandler += OnSpecificDriverStateEvent;
            // Queued at Background priority, so InitializeState runs after the constructor returns
            // and after higher-priority dispatcher work, when _controlManager is already set.
            _dispatcher.BeginInvoke(new Action(InitializeState), DispatcherPriority.Background);
        }

        /// <summary>InitializeButtons method.</summary>
        private void InitializeButtons()
        {
            Buttons = new GenericBindableDynamicDictionary<ButtonViewModel>(null);

            // Each key is the same ButtonNames constant the lambda passes, so a camera button
            // sends its own name as the camera id.
            Buttons.AddPair(ButtonNames.Guest1Camera, new ButtonViewModel(
                new RelayCommand(o => OnChangeCameraClick(ButtonNames.Guest1Camera.ToString())), Brushes.LawnGreen));
            Buttons.AddPair(ButtonNames.Guest2Camera, new ButtonViewModel(
                new RelayCommand(o => OnChangeCameraClick(ButtonNames.Guest2Camera.ToString())), Brushes.LawnGreen));

            Buttons.AddPair(ButtonNames.HostCamera, new ButtonViewModel(
                new RelayCommand(o => OnChangeCameraClick(ButtonNames.HostCamera.ToString())), Brushes.LawnGreen));

            Buttons.AddPair(ButtonNames.WideshotCamera, new ButtonViewModel(
                new RelayCommand(o => OnChangeCameraClick(ButtonNames.WideshotCamera.ToString())), Brushes.LawnGreen));

            // The mode toggles take no argument; their handlers read the button's current State to
            // decide what to request.
            Buttons.AddPair(ButtonNames.AutoLowerMode, new ButtonViewModel(
                new RelayCommand(o => OnAutoLowerClick()), Brushes.LawnGreen));

            Buttons.AddPair(ButtonNames.CGMode, new ButtonViewModel(
                new RelayCommand(o => OnCgClick()), Brushes.LawnGreen));

            Buttons.AddPair(ButtonNames.StreamMode, new ButtonViewModel(
                new RelayCommand(o => OnStreamClick()), Brushes.LawnGreen));

            Buttons.AddPair(ButtonNames.RecMode, new ButtonViewModel(
                new RelayCommand(o => OnRecClick()), Brushes.LawnGreen));

            // Auto mode toggles from AutomaticMode, the manager's current UsingCamera value,
            // rather than from the button's State.
            Buttons.AddPair(ButtonNames.AutoMode, new ButtonViewModel(
                new RelayCommand(o => OnAutoModeClick(!AutomaticMode)), Brushes.Khaki));

            Buttons.AddPair(ButtonNames.EmergencyMode, new ButtonViewModel(
                new RelayCommand(o => OnEmergencyClick()), Brushes.OrangeRed));
        }

        /// <summary>InitializeState method.</summary>
        private void InitializeState()
        {
            // State is forced false so the click handler requests true: auto lower and CG mode are
            // both requested on at startup, and their buttons change only when
            // OnSpecificDriverStateEvent reports the new states.
            Buttons[ButtonNames.AutoLowerMode].State = false;
            OnAutoLowerClick();

            Buttons[ButtonNames.CGMode].State = false;
            OnCgClick();
        }

        /// <summary>OnRemoteActionRequest method.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="button_id">The button_id.</param>
        private void OnRemoteActionRequest(object sender, string button_id)
        {
            // Only the six values the remote controller raises are handled; any other string is
            // ignored.
            switch (button_id)
            {
                case ButtonNames.Guest1Camera:
                case ButtonNames.Guest2Camera:
                case ButtonNames.HostCamera:
                case ButtonNames.WideshotCamera:
                    // The change runs on the dispatcher just like a screen click, so the
                    // automatic-mode check in OnChangeCameraClick applies to remote presses too.
                    _dispatcher.BeginInvoke((Action)(() => OnChangeCameraClick(button_id)));
                    break;

                case ButtonNames.AutoMode:
                    // AutomaticMode is read when the queued action runs, not when the key was
                    // pressed.
                    _dispatcher.BeginInvoke((Action)(() => OnAutoModeClick(!AutomaticMode)));
                    break;

                case ButtonNames.EmergencyMode:
                    _dispatcher.BeginInvoke((Action)OnEmergencyClick);
                    break;
            }
        }

        /// <summary>Triggered when OnUpdateUsingCameraEvent.</summary>
        /// <param name="using_camera">The using_camera.</param>
        /// <param name="preset_changed">The preset_changed.</param>
        private void OnUpdateUsingCameraEvent(UsingCamera using_camera, bool preset_changed)
        {
            _dispatcher.BeginInvoke(new Action(() =>
            {
                // The auto mode button follows the manager even when the active camera id is not a
                // button key.
                Buttons[ButtonNames.AutoMode].State = using_camera.AutomaticMode;

                // An ActiveCameraId that is not a button key leaves the camera buttons as they
                // were instead of clearing them.
                if (!Buttons.ContainsKey(using_camera.ActiveCameraId))
                    return;

                // Clearing all four first leaves exactly one camera button on after this update.
                ResetCamerasState();
                Buttons[using_camera.ActiveCameraId].State = true;
            }));

            // This runs before the queued update above, so the remote is sent the auto mode state
            // from using_camera.AutomaticMode directly.
            _remoteDevice.SetAutoMode(using_camera.AutomaticMode);
        }

        /// <summary>OnSpecificDriverStateEvent method.</summary>
        /// <param name="command_name">The command_name.</param>
        /// <param name="state">The state.</param>
        private void OnSpecificDriverStateEvent(string command_name, bool state)
        {
            string button;

            // Unlisted command names return before anything is queued, so they never touch
            // Buttons.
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
                    // The remote's F2 key color is updated at once on the calling thread, ahead of
                    // the queued button update below.
                    _remoteDevice.SetEmergencyMode(state);
                    break;

                default:
                    return;
            }

            // Every case that reaches here has assigned button, and the lambda captures it
            // together with state.
            _dispatcher.BeginInvoke(new Action(() =>
            {
                Buttons[button].State = state;
            }));
        }

        /// <summary>ResetCamerasState method.</summary>
        private void ResetCamerasState()
        {
            // Only called from the dispatcher-queued update in OnUpdateUsingCameraEvent, so these
            // writes run on the dispatcher thread.
            Buttons[ButtonNames.Guest1Camera].State = false;
            Buttons[ButtonNames.Guest2Camera].State = false;
            Buttons[ButtonNames.HostCamera].State = false;
            Buttons[ButtonNames.WideshotCamera].State = false;
        }

        /// <summary>OnChangeCameraClick method.</summary>
        /// <param name="camera_id">The camera_id.</param>
        private void OnChangeCameraClick(string camera_id)
        {
            if (string.IsNullOrEmpty(camera_id))
                return;

            // Manual camera choice is ignored while the manager is in automatic mode.
            if (AutomaticMode)
                return;

            var using_camera = _controlManager.UsingCamera;

            // With no UsingCamera yet there is nothing to base the new selection on, so the click
            // is dropped.
            if (using_camera == null)
                return;

            // A new UsingCamera is built from the current one with only ActiveCameraId replaced;
            // the buttons are not touched here and change only through OnUpdateUsingCameraEvent.
            using_camera = new UsingCamera(using_camera) {ActiveCameraId = camera_id};
            _controlManager.UsingCamera = using_camera;
        }

        /// <summary>OnAutoLowerClick method.</summary>
        private void OnAutoLowerClick()
        {
            var button = Buttons[ButtonNames.AutoLowerMode];
            // Requests the opposite of the displayed state, so State false sends true; State
            // itself changes only when set_auto_lower_mode is reported.
            _controlManager.SetAutoLowerMode(!button.State);
        }

        /// <summary>OnCgClick method.</summary>
        private void OnCgClick()
        {
            var button = Buttons[ButtonNames.CGMode];
            // Same toggle pattern, confirmed through set_cg_mode.
            _controlManager.SetCgMode(!button.State);
        }

        /// <summary>OnStreamClick method.</summary>
        private void OnStreamClick()
        {
            var button = Buttons[ButtonNames.StreamMode];
            // Same toggle pattern, confirmed through set_stream_mode.
            _controlManager.SetStreamMode(!button.State);
        }

        /// <summary>OnRecClick method.</summary>
        private void OnRecClick()
        {
            var button = Buttons[ButtonNames.RecMode];
            // Same toggle pattern, confirmed through set_rec_mode.
            _controlManager.SetRecMode(!button.State);
        }

        /// <summary>OnAutoModeClick method.</summary>
        /// <param name="automatic_mode">The automatic_mode.</param>
        private void OnAutoModeClick(bool automatic_mode)
        {
            var using_camera = _controlManager.UsingCamera;

            if (using_camera == null)
                return;

            // Same rebuild as a camera change, but with AutomaticMode replaced instead.
            using_camera = new UsingCamera(using_camera) { AutomaticMode = automatic_mode };
            _controlManager.UsingCamera = using_camera;

            // Unlike the other toggles, the button is set at once instead of waiting for
            // OnUpdateUsingCameraEvent, which later writes using_camera.AutomaticMode to it.
            Buttons[ButtonNames.AutoMode].State = automatic_mode;
        }

        /// <summary>OnEmergencyClick method.</summary>
        private void OnEmergencyClick()
        {
            var button = Buttons[ButtonNames.EmergencyMode];
            // The confirmed state arrives via set_emergency_mode, which also recolors the remote's
            // F2 key.
            _controlManager.SetEmergencyMode(!button.State);
        }


        #region Implementation of IRemoteControl

        /// <summary>ChangeMode method.</summary>
        /// <param name="automatic_mode">The automatic_mode.</param>
        public void ChangeMode(bool automatic_mode)
        {
        }

        /// <summary>ChangeRemoteMode method.</summary>
        /// <param name="remote_mode">The remote_mode.</param>
        public void ChangeRemoteMode(bool remote_mode)
        {
        }

        /// <summary>TitrateCurrentCamera method.</summary>
        public void TitrateCurrentCamera()
        {
        }

        /// <summary>SetActiveDevice method.</summary>
        /// <param name="device_name">The device_name.</param>
        public void SetActiveDevice(string device_name)
        {
        }

        /// <summary>CallShortcutEvent method.</summary>
        /// <param name="shortcut">The shortcut.</param>
        public void CallShortcutEvent(MCSShortcut shortcut)
        {
        }

        #endregion


        #region Overrides of ModelViewBase

        /// <summary>Dispose method.</summary>
        public override void Dispose()
        {
            // The manager is deactivated first; disposing the remote controller then detaches its
            // device handler and disposes the device.
            _controlManager.Deactivate();
            _remoteDevice.Dispose();
        }

        #endregion
    }
}
