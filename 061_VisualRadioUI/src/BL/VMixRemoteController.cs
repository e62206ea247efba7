/*
 * Bridges a remote control device, looked up by name through
 * SolrovanEnvironment.RemoteDeviceManager, and the UI. Outgoing calls set the background color and
 * label of the F1 and F2 keys. Incoming parameter changes whose value is "on" are translated into
 * ButtonNames strings and raised through RemoteActionRequest. The constructor subscribes to device
 * changes first and then resets both keys to the off color. Colors are sent to the device as
 * decimal strings of a packed RGB integer.
 */
using System;
using System.Collections.Generic;
using VisualRadio.UI.Properties;
using VisualRadio.UI.ViewModels.VMix.Support;
using System.Windows.Media;
using Solrovan;
using D3API;

namespace VisualRadio.UI.BL
{
    /// <summary>VMixRemoteController class.</summary>
    public class VMixRemoteController : IDisposable
    {
        /// <summary>DEV_UID_CAMERA1 property.</summary>
        private const string DEV_UID_CAMERA1 = "RMT1.State";

        /// <summary>DEV_UID_CAMERA2 property.</summary>
        private const string DEV_UID_CAMERA2 = "RMT2.State";

        /// <summary>DEV_UID_CAMERA3 property.</summary>
        private const string DEV_UID_CAMERA3 = "RMT3.State";

        /// <summary>DEV_UID_CAMERA4 property.</summary>
        private const string DEV_UID_CAMERA4 = "RMT4.State";

        /// <summary>DEV_UID_MODE_STATE property.</summary>
        private const string DEV_UID_MODE_STATE = "F1.State";

        /// <summary>DEV_UID_EMG_STATE property.</summary>
        private const string DEV_UID_EMG_STATE = "F2.State";

        /// <summary>DEV_UID_MODE_COLOR property.</summary>
        private const string DEV_UID_MODE_COLOR = "F1.Color";

        /// <summary>DEV_UID_MODE_TEXT property.</summary>
        private const string DEV_UID_MODE_TEXT = "F1.Text";

        /// <summary>DEV_UID_EMG_COLOR property.</summary>
        private const string DEV_UID_EMG_COLOR = "F2.Color";

        /// <summary>DEV_UID_EMG_TEXT property.</summary>
        private const string DEV_UID_EMG_TEXT = "F2.Text";


        /// <summary>_remoteDevice field.</summary>
        private readonly IRemoteDevice _remoteDevice;

        /// <summary>RemoteActionRequest event.</summary>
        public event EventHandler<string> RemoteActionRequest;

        /// <summary>_backgroundOffColor field.</summary>
        private readonly string _backgroundOffColor = ColorToString(Colors.Gray);

        /// <summary>_backgroundOnColor field.</summary>
        private readonly string _backgroundOnColor = ColorToString(Colors.Orange);

        /// <summary>_backgroundEmgColor field.</summary>
        private readonly string _backgroundEmgColor = ColorToString(Colors.Red);


        /// <summary>Initializes a new instance of the VMixRemoteController class.</summary>
        /// <param name="device_cdu_name">The device_cdu_name.</param>
        public VMixRemoteController(string device_cdu_name)
        {
            // Every later call goes through this one device instance, including the cast and
            // disposal in Dispose.
            _remoteDevice = SolrovanEnvironment.RemoteDeviceManager.GetDevice(device_cdu_name);
            // The handler is attached before InitializeRemoteDevice runs, but RemoteActionRequest
            // has no subscribers until the constructor returns, so any press reported during
            // construction is dropped by the null-conditional invoke.
            _remoteDevice.DeviceParamsChanged += OnDeviceParamsChanged;

            InitializeRemoteDevice();
        }

        /// <summary>InitializeRemoteDevice method.</summary>
        private void InitializeRemoteDevice()
        {
            // Both keys start gray regardless of the real modes; VMixControlViewModel later pushes
            // actual states through SetAutoMode and SetEmergencyMode.
            SetAutoMode(false);
            SetEmergencyMode(false);
        }

        /// <summary>SetAutoMode method.</summary>
        /// <param name="state">The state.</param>
        public void SetAutoMode(bool state)
        {
            // On maps to orange and off to gray, which ColorToString turns into "42495" or
            // "8421504".
            var color = state ? _backgroundOnColor : _backgroundOffColor;
            _remoteDevice.SetDeviceParameter(DEV_UID_MODE_COLOR, color);
            // Both labels are resent after every color change, even when only one key's color
            // changed.
            SetButtonNames();
        }
            
        /// <summary>SetEmergencyMode method.</summary>
        /// <param name="state">The state.</param>
        public void SetEmergencyMode(bool state)
        {
            // Emergency uses red ("255" after packing) instead of orange; off shares the gray used
            // by the F1 key.
            var color = state ? _backgroundEmgColor : _backgroundOffColor;
            _remoteDevice.SetDeviceParameter(DEV_UID_EMG_COLOR, color);
            SetButtonNames();
        }

        /// <summary>SetButtonNames method.</summary>
        private void SetButtonNames()
        {
            _remoteDevice.SetDeviceParameter(DEV_UID_MODE_TEXT, Resources.TR7_F1_Text);
            _remoteDevice.SetDeviceParameter(DEV_UID_EMG_TEXT, Resources.TR7_F2_Text);
        }

        /// <summary>Triggered when OnDeviceParamsChanged.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="parameters">The parameters.</param>
        private void OnDeviceParamsChanged(object sender, IEnumerable<ParamChangeNotify> parameters)
        {
            // One notification can carry several parameters, and each is checked on its own, so
            // two presses in one batch raise two requests in order.
            foreach (var param in parameters)
            {
                // Any value other than "on" is skipped and causes no request.
                if (!param.Value.Equals("on"))
                    continue;

                // Names other than the six State constants fall through the switch without effect,
                // including names such as F1.Color and F1.Text.
                switch (param.Name)
                {
                    // The four camera keys pass the ButtonNames values "Host", "Guest1", "Guest2"
                    // and "Wideshot", which VMixControlViewModel.OnRemoteActionRequest matches in
                    // its switch.
                    case DEV_UID_CAMERA1:
                        RemoteActionRequest?.Invoke(this, ButtonNames.HostCamera);
                        break;

                    case DEV_UID_CAMERA2:
                        RemoteActionRequest?.Invoke(this, ButtonNames.Guest1Camera);
                        break;

                    case DEV_UID_CAMERA3:
                        RemoteActionRequest?.Invoke(this, ButtonNames.Guest2Camera);
                        break;

                    case DEV_UID_CAMERA4:
                        RemoteActionRequest?.Invoke(this, ButtonNames.WideshotCamera);
                        break;

                    case DEV_UID_MODE_STATE:
                        // nameof(ButtonNames.AutoMode) yields "AutoMode", the same text as that
                        // constant's value, so the receiver's case label matches it.
                        RemoteActionRequest?.Invoke(this, nameof(ButtonNames.AutoMode));
                        break;

                    case DEV_UID_EMG_STATE:
                        RemoteActionRequest?.Invoke(this, nameof(ButtonNames.EmergencyMode));
                        break;
                }
            }
        }

        /// <summary>ColorToString method.</summary>
        /// <param name="color">The color.</param>
        private static string ColorToString(Color color)
        {
            // Red goes into the low byte, green into the next and blue into the third, and alpha
            // is ignored; Orange (255, 165, 0) gives 255 + 165 × 256 = 42495.
            var int_color = color.R + (color.G << 8) + (color.B << 16);
            return int_color.ToString();
        }

        /// <summary>Dispose method.</summary>
        public void Dispose()
        {
            // The handler is detached before disposal; the cast requires the device object to
            // implement IDisposable, otherwise it throws InvalidCastException.
            _remoteDevice.DeviceParamsChanged -= OnDeviceParamsChanged;
            ((IDisposable)_remoteDevice).Dispose();
        }
    }
}
