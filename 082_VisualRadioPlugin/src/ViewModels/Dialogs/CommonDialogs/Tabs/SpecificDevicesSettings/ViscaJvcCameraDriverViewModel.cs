/*
 * Uses the base PTZ camera settings behaviour unchanged for the ViscaJvc protocol and passes every
 * constructor argument straight to the base class.
 */
using System;
using System.Windows;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
    public class ViscaJvcCameraDriverViewModel : BasePtzCameraDriverViewModel
    {       
        public ViscaJvcCameraDriverViewModel(PluginConfig plugin_config, DeviceConfig device_config,
            ModelIdProvider id_provider, Func<Window> get_current_window_func) : base(plugin_config, device_config, id_provider, get_current_window_func)
        {
        }
    }
}
