using System.Collections.Generic;
using System.Linq;

namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A scene with the mixer and the detectors its sources use.
    /// </summary>
    public class SceneFullConfig : SceneConfig
    {
        public MixerConfig MixerConfig { get; }

        public IReadOnlyList<DetectorConfig> DetectorConfigs { get; }

        public SceneFullConfig(SceneConfig scene_config, MixerConfig mixer_config, List<DetectorConfig> detector_configs)
        {
            // The scene's own values are copied over, sharing its sources.
            foreach (var property in typeof(SceneConfig).GetProperties().Where(p => p.CanRead && p.CanWrite))
                property.SetValue(this, property.GetValue(scene_config));

            MixerConfig = mixer_config;
            DetectorConfigs = detector_configs;
        }
    }
}
