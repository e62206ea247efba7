/*
 * Holds a device's config, its driver and its callback receiver; after construction only the
 * config's preset list can change.
 */
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.Drivers;

namespace VisualRadioPlugin.BL.Components.Specific.Devices.Brains
{
    public class Device
    {
        public DeviceConfig Config { get; }

        public IDeviceDriver Driver { get; }

        public LocalCallBackReceiver CallbackReceiver { get; }

        public Device(DeviceConfig config, IDeviceDriver driver, LocalCallBackReceiver callback_receiver)
        {
            Config = config;
            Driver = driver;
            CallbackReceiver = callback_receiver;
        }

        public void UpdatePresets(DeviceConfig device_config)
        {
            // Only Presets is taken from the incoming config; every other field of the held config
            // stays as it was.
            Config.Presets = device_config.Presets;
        }
    }
}
