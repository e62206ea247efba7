using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A device preset fired by a scene source: with the source or after it.
    /// </summary>
    public class DevicePreset : BaseModel
    {
        [JsonProperty]
        public int PresetId { get; set; }

        [JsonProperty]
        public DevicePresetActivateLogicType ActivateLogicType { get; set; }

        [JsonIgnore]
        public DevicePresetConfig PresetIdModel { get; set; }
    }
}
