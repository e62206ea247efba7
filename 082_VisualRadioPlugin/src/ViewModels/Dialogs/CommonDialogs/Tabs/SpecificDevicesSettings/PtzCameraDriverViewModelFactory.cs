/*
 * Picks the camera settings view model that matches a device's protocol type. Visca and TeleView
 * share the Visca view model. A null device config, or a protocol with no case, returns null, so
 * callers must handle a null result.
 */
using System;
using System.Windows;
using VisualRadioPlugin.BL.Models;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.ViewModels.Dialogs.CommonDialogs.Tabs.SpecificDevicesSettings
{
    public static class PtzCameraDriverViewModelFactory
    {
        public static BasePtzCameraDriverViewModel Build(PluginConfig plugin_config, DeviceConfig device_config, 
            ModelIdProvider id_provider, Func<Window> get_current_window_func)
        {
            // Returning before the switch means ProtocolType is never read from a missing config.
            if (device_config == null)
                return null;

            switch (device_config.ProtocolType)
            {
                case CameraProtocolType.Visca:
                case CameraProtocolType.TeleView:
                    return new ViscaCameraDriverViewModel(plugin_config, device_config, id_provider, get_current_window_func);

                case CameraProtocolType.Panasonic:
                    return new PanasonicCameraDriverViewModel(plugin_config, device_config, id_provider, get_current_window_func);

                case CameraProtocolType.ViscaJvc:
                    return new ViscaJvcCameraDriverViewModel(plugin_config, device_config, id_provider, get_current_window_func);

                case CameraProtocolType.Emulation:
                    return new EmulationCameraDriverViewModel(plugin_config, device_config, id_provider, get_current_window_func);
            }

            return null;
        }
    }
}
