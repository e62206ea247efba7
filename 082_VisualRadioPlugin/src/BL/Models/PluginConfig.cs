using System.Collections.ObjectModel;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.DeviceConfigs;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;

namespace VisualRadioPlugin.BL.Models
{
    /// <summary>
    /// The plug-in's whole config as ConfigRepository keeps it in PluginConfig.json: scenes, video
    /// mixers, audio detectors, camera devices, external conditions and action sequences, and
    /// the player whose notices drive the external actions.
    /// </summary>
    public class PluginConfig
    {
        public string ConfigVersion { get; set; }

        public string PlayerId { get; set; }

        public ObservableCollection<SceneConfig> Scenes { get; set; } = new ObservableCollection<SceneConfig>();

        public ObservableCollection<MixerConfig> Mixers { get; set; } = new ObservableCollection<MixerConfig>();

        public ObservableCollection<DetectorConfig> Detectors { get; set; } = new ObservableCollection<DetectorConfig>();

        public ObservableCollection<DeviceConfig> Devices { get; set; } = new ObservableCollection<DeviceConfig>();

        public ObservableCollection<ExternalConditionConfig> ExternalConditions { get; set; } = new ObservableCollection<ExternalConditionConfig>();

        public ObservableCollection<ActionSequenceConfig> ActionSequences { get; set; } = new ObservableCollection<ActionSequenceConfig>();
    }
}
