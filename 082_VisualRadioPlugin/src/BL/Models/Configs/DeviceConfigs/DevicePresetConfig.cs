using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.Drivers;

namespace VisualRadioPlugin.BL.Models.Configs.DeviceConfigs
{
    /// <summary>
    /// A named preset of a device; Preset is the driver's preset, kept in the file as PresetJson.
    /// </summary>
    public class DevicePresetConfig : BaseNamedModel
    {
        [JsonProperty]
        public string PresetJson { get; set; }

        public BaseDevicePreset Preset { get; set; }

        /// <summary>
        /// The name lists show: the driver preset's, else the config's.
        /// </summary>
        public string NameView => Preset?.Name ?? Name;

        public void ManualFirePropertyChanged(string property_name)
        {
            OnPropertyChanged(property_name);
        }
    }
}
