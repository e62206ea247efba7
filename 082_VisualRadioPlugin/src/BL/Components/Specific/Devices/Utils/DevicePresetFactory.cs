/*
 * Creates an empty preset object matching a config's protocol type, using the same grouping as the
 * driver factory, so Visca and TeleView both get ViscaPreset. Unknown protocol types are logged
 * and yield null.
 */
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;
using VisualRadioPlugin.Drivers.Emulation;
using VisualRadioPlugin.Drivers.Panasonic;
using VisualRadioPlugin.Drivers.Visca;
using VisualRadioPlugin.Drivers.ViscaJvc;
using VisualRadioPlugin.Utils;

namespace VisualRadioPlugin.BL.Components.Specific.Devices.Utils
{
    public static class DevicePresetFactory
    {
        public static BaseDevicePreset Build(DeviceConfig config)
        {
            switch (config.ProtocolType)
            {
                case CameraProtocolType.Visca:
                case CameraProtocolType.TeleView:
                    return new ViscaPreset();

                case CameraProtocolType.Panasonic:
                    return new PanasonicCameraPreset();

                case CameraProtocolType.ViscaJvc:
                    return new ViscaJvcPreset();

                case CameraProtocolType.Emulation:
                    // Emulation uses the preset type's Default member instead of constructing a
                    // new preset.
                    return EmulationCameraPreset.Default;

                default:
                    // As in the driver factory, the message shows the config's runtime type name.
                    PluginLog.LogWarning($"Unknown type '{config.GetType()}' of config.");
                    return null;
            }
        }
    }
}
