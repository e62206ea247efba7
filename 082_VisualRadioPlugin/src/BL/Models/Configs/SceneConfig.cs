using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonUtils.ModelProviders;
using Newtonsoft.Json;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A scene: its mixer, its sources and the rules of the automatic source choice (times in
    /// milliseconds), the transitions, and the mixer-specific part as JSON
    /// (SpecificSceneConfigBuilder reads it for the mixer's type).
    /// </summary>
    public class SceneConfig : BaseNamedModel
    {
        [JsonProperty]
        public int MixerId { get; set; }

        [JsonProperty]
        public ObservableCollection<SceneSourceConfig> Sources { get; set; } = new ObservableCollection<SceneSourceConfig>();

        [JsonProperty]
        public SceneTransitionConfig TransitionConfig { get; set; } = new SceneTransitionConfig();

        [JsonProperty]
        public int MinSwitchViewTime { get; set; }

        [JsonProperty]
        public bool IsCloseViewRetentionMode { get; set; }

        [JsonProperty]
        public List<int> CloseViewRetentionTimes { get; set; } = new List<int>();

        [JsonProperty]
        public bool IsWideshotViewRetentionMode { get; set; }

        [JsonProperty]
        public List<int> WideshotViewRetentionTimes { get; set; } = new List<int>();

        [JsonProperty]
        public bool SwitchThroughWideshotViewMode { get; set; }

        [JsonProperty]
        public bool SwitchToWideshotIfOneMode { get; set; }

        [JsonProperty]
        public int SwitchToWideshotIfOneModeTime { get; set; }

        [JsonProperty]
        public bool SwitchToWideshotIfManyMode { get; set; }

        [JsonProperty]
        public int SwitchToWideshotIfManyModeTime { get; set; }

        [JsonProperty]
        public int PlayLowerThirdShowCount { get; set; }

        [JsonProperty]
        public string SpecificConfig { get; set; }
    }
}
