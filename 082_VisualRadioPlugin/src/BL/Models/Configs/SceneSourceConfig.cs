using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonUtils.Collections;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A source of a scene: the mixer input it shows, the detectors that make it active, its
    /// camera device with the default preset and the presets fired on switches, and its
    /// lower-third texts.
    /// </summary>
    public class SceneSourceConfig : BaseNamedModel
    {
        [JsonProperty]
        public SceneSourceType Type { get; set; }

        [JsonProperty]
        public SceneSourcePriority Priority { get; set; }

        [JsonProperty]
        public int VideoSourceId { get; set; }

        [JsonProperty]
        public List<int> DetectorIds { get; set; } = new List<int>();

        [JsonProperty]
        public int? DeviceId { get; set; }

        [JsonProperty]
        public int? DeviceDefaultPresetId { get; set; }

        [JsonProperty]
        public TrulyObservableCollection<DevicePreset> DevicePresets { get; set; } = new TrulyObservableCollection<DevicePreset>();

        [JsonProperty]
        public ObservableCollection<string> LowerThirdTexts { get; set; } = new ObservableCollection<string>();

        public DeviceConfig DeviceIdModel { get; set; }

        public DevicePresetConfig DeviceDefaultPresetIdModel { get; set; }
    }
}
