/*
 * Bridges a hardware remote control surface to the plugin. The constructor looks up the device by
 * name through SolrovanEnvironment.RemoteDeviceManager, subscribes to its parameter changes and
 * paints both function keys in their off state. Incoming parameters whose value is "on" are turned
 * into fixed action strings and raised through RemoteActionRequest. SetAutoMode and
 * SetEmergencyMode push key colours and captions back to the device. Dispose detaches the handler
 * before disposing the device.
 */
using System;
using D3API;
using Solrovan;
using VisualRadioSynergyPlugin.UI.Properties;

namespace VisualRadioSynergyPlugin.UI.BL
{
    using System.Collections.Generic;
    using System.Windows.Media;

    using EventHandler = System.EventHandler;

    public class VMixRemoteController : IDisposable
    {
        /// <summary>
        /// Parameter names the device reports for the four camera keys and two function keys,
        /// matched exactly in OnDeviceParamsChanged.
        /// </summary>
        private const string DEV_UID_CAMERA1 = "RMT1.State";
        private const string DEV_UID_CAMERA2 = "RMT2.State";
        private const string DEV_UID_CAMERA3 = "RMT3.State";
        private const string DEV_UID_CAMERA4 = "RMT4.State";
        private const string DEV_UID_MODE_STATE = "F1.State";
        private const string DEV_UID_EMG_STATE = "F2.State";

        private const string DEV_UID_MODE_COLOR = "F1.Color";
        private const string DEV_UID_MODE_TEXT = "F1.Text";
        private const string DEV_UID_EMG_COLOR = "F2.Color";
        private const string DEV_UID_EMG_TEXT = "F2.Text";

        private readonly IRemoteDevice _remoteDevice;

        /// <summary>
        /// Raised with Host, Guest1, Guest2, Wideshot, AutoMode or EmergencyMode, the same strings
        /// as the ButtonNames constants.
        /// </summary>
        public event EventHandler<string> RemoteActionRequest;

        /// <summary>
        /// Device colour strings from ColorToString: Gray gives 8421504, Orange 42495, Red 255.
        /// </summary>
        private readonly string _backgroundOffColor = ColorToString(Colors.Gray);
        private readonly string _backgroundOnColor = ColorToString(Colors.Orange);
        private readonly string _backgroundEmgColor = ColorToString(Colors.Red);

        public VMixRemoteController(string device_cdu_name)
        {
            _remoteDevice = SolrovanEnvironment.RemoteDeviceManager.GetDevice(device_cdu_name);
            _remoteDevice.DeviceParamsChanged += OnDeviceParamsChanged;
            InitializeRemoteDevice();
        }

        private void InitializeRemoteDevice()
        {
            SetAutoMode(false);
            SetEmergencyMode(false);
        }

        public void SetAutoMode(bool state)
        {
            string background = state ? _backgroundOnColor : _backgroundOffColor;
            _remoteDevice.SetDeviceParameter(DEV_UID_MODE_COLOR, background);
            // Both captions are rewritten on every colour change.
            SetButtonNames();
        }

        public void SetEmergencyMode(bool state)
        {
            string background = state ? _backgroundEmgColor : _backgroundOffColor;
            _remoteDevice.SetDeviceParameter(DEV_UID_EMG_COLOR, background);
            SetButtonNames();
        }

        private void SetButtonNames()
        {
            _remoteDevice.SetDeviceParameter(DEV_UID_MODE_TEXT, Resources.TR7_F1_Text);
            _remoteDevice.SetDeviceParameter(DEV_UID_EMG_TEXT, Resources.TR7_F2_Text);
        }

        private void OnDeviceParamsChanged(object sender, IEnumerable<ParamChangeNotify> parameters)
        {
            foreach (var paramChangeNotify in parameters)
            {
                // Only a value exactly equal to "on" (ordinal, case-sensitive) acts. Other values
                // and unknown names are ignored, and each matching entry in a batch raises its own
                // event.
                if (paramChangeNotify.Value.Equals("on"))
                {
                    switch (paramChangeNotify.Name)
                    {
                        case DEV_UID_CAMERA1:
                            RemoteActionRequest?.Invoke(this, "Host");
                            break;
                        case DEV_UID_CAMERA2:
                            RemoteActionRequest?.Invoke(this, "Guest1");
                            break;
                        case DEV_UID_CAMERA3:
                            RemoteActionRequest?.Invoke(this, "Guest2");
                            break;
                        case DEV_UID_CAMERA4:
                            RemoteActionRequest?.Invoke(this, "Wideshot");
                            break;
                        case DEV_UID_MODE_STATE:
                            RemoteActionRequest?.Invoke(this, "AutoMode");
                            break;
                        case DEV_UID_EMG_STATE:
                            RemoteActionRequest?.Invoke(this, "EmergencyMode");
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// R fills the low byte, G the next and B the third, with alpha dropped: Orange (255,165,0)
        /// gives 255 + 165*256 = 42495.
        /// </summary>
        private static string ColorToString(Color color) => (color.R + (color.G << 8) + (color.B << 16)).ToString();

        public void Dispose()
        {
            // Detaches before disposing the device, which this controller owns.
            _remoteDevice.DeviceParamsChanged -= OnDeviceParamsChanged;
            _remoteDevice.Dispose();
        }
    }
}
