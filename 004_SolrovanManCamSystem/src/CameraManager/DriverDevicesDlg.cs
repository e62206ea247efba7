using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Solrovan.ManCamSystem.Objects;

namespace Solrovan.ManCamSystem.CameraManager
{
    /// <summary>
    /// Picks the module that switches the cameras and asks it for its devices (get_device_list);
    /// on OK the devices it listed are the physical devices the scenes map.
    /// </summary>
    public class DriverDevicesDlg : Form
    {
        private static readonly string[] DriverModules =
        {
            StaticModuleName.VMixDriverManagerControl,
            StaticModuleName.BMDriverManagerControl,
            StaticModuleName.OradDriverManagerControl,
            StaticModuleName.SkylarkDriverManagerControl,
            StaticModuleName.DeviceEmulatorControl,
        };

        private readonly CameraManager cameraManager;
        private readonly PhysDeviceManager physDeviceManager;
        private readonly ComboBox pluginBox = new ComboBox { Dock = DockStyle.Fill };
        private readonly ListBox devicesList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
        private List<ICustomItem> devices;

        public DriverDevicesDlg(CameraManager cameraManager, PhysDeviceManager physDeviceManager, string controlPlugin)
        {
            this.cameraManager = cameraManager;
            this.physDeviceManager = physDeviceManager;
            devices = new List<ICustomItem>(physDeviceManager.PhysDevices);

            Text = "Physical devices";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(400, 300);

            var receiveButton = new Button { Text = "Receive", Dock = DockStyle.Right };
            receiveButton.Click += (s, e) => cameraManager.ReceiveDevices(ControlPlugin);
            var top = new Panel { Dock = DockStyle.Top, Height = 26 };
            top.Controls.Add(pluginBox);
            top.Controls.Add(receiveButton);

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            okButton.Click += (s, e) => physDeviceManager.PhysDevices = devices;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.Add(devicesList);
            Controls.Add(top);
            Controls.Add(buttons);
            CancelButton = cancelButton;

            pluginBox.Items.AddRange(DriverModules);
            pluginBox.Text = controlPlugin;
            ShowDevices();

            cameraManager.OnReceiveDevicesList += OnReceiveDevicesList;
            FormClosed += (s, e) => cameraManager.OnReceiveDevicesList -= OnReceiveDevicesList;
        }

        /// <summary>
        /// Module name of the camera switcher driver.
        /// </summary>
        public string ControlPlugin
        {
            get { return pluginBox.Text.Trim(); }
        }

        private void OnReceiveDevicesList(List<ICustomItem> listDevices)
        {
            if (IsDisposed)
                return;
            BeginInvoke((Action)(() =>
            {
                devices = listDevices;
                ShowDevices();
            }));
        }

        private void ShowDevices()
        {
            devicesList.Items.Clear();
            devicesList.Items.AddRange(devices.Cast<object>().ToArray());
        }
    }
}
