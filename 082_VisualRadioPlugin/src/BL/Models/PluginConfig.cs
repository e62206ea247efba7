using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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
    /// the player whose notices drive the external actions; the settings dialog's id storage and
    /// last tab.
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

        public ModelIdStorage IdStorage { get; set; }

        public int LastSettingsTabIndex { get; set; }

        /// <summary>
        /// Names of the scenes whose sources use the device.
        /// </summary>
        public List<string> GetRelationScenes(DeviceConfig device)
        {
            return Scenes.Where(x => x.Sources.Any(s => s.DeviceId == device.Id)).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// Names of the scenes whose sources use the detector.
        /// </summary>
        public List<string> GetRelationScenes(DetectorConfig detector)
        {
            return Scenes.Where(x => x.Sources.Any(s => s.DetectorIds.Contains(detector.Id))).Select(x => x.Name).ToList();
        }

        /// <summary>
        /// Names of the scenes whose sources use the preset, as default or fired preset.
        /// </summary>
        public List<string> GetRelationScenes(DevicePresetConfig preset)
        {
            return Scenes.Where(x => x.Sources.Any(s => s.DeviceDefaultPresetId == preset.Id || s.DevicePresets.Any(p => p.PresetId == preset.Id)))
                .Select(x => x.Name).ToList();
        }

        /// <summary>
        /// Names of the action sequences (the plug-in's and the conditions') that activate a preset
        /// of the device.
        /// </summary>
        public List<string> GetRelationExternalActions(DeviceConfig device)
        {
            return GetRelationExternalActions(x => x.DeviceId == device.Id);
        }

        /// <summary>
        /// Names of the action sequences that activate the preset.
        /// </summary>
        public List<string> GetRelationExternalActions(DevicePresetConfig preset)
        {
            return GetRelationExternalActions(x => x.PresetId == preset.Id);
        }

        private List<string> GetRelationExternalActions(System.Func<ActivateDevicePresetSimpleActionParams, bool> uses)
        {
            return ActionSequences.Concat(ExternalConditions.SelectMany(x => x.SequenceConfigs))
                .Where(x => x.SimpleActions.Any(a =>
                {
                    if (a.Type != SimpleActionType.ActivateDevicePreset)
                        return false;
                    if (a.ActionParams == null)
                        a.DeserializeActionParams();
                    return uses((ActivateDevicePresetSimpleActionParams)a.ActionParams);
                }))
                .Select(x => x.Name).ToList();
        }
    }
}
