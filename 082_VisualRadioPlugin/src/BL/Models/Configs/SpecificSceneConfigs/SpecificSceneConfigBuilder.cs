using Newtonsoft.Json;
using VisualRadioPlugin.BL.Models.Types;

namespace VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs
{
    /// <summary>
    /// Reads a scene's mixer-specific JSON for its mixer's type.
    /// </summary>
    public static class SpecificSceneConfigBuilder
    {
        public static BaseSpecificSceneConfig BuildConfig(SceneConfig scene_config, MixerConfig mixer_config)
        {
            switch (mixer_config.MixerType)
            {
                case MixerType.Vmix:
                    return new VmixSceneConfig
                    {
                        SpecificConfig = string.IsNullOrEmpty(scene_config.SpecificConfig)
                            ? new VmixSpecificConfig()
                            : JsonConvert.DeserializeObject<VmixSpecificConfig>(scene_config.SpecificConfig)
                    };
                default:
                    return null;
            }
        }
    }
}
