using System.Collections.Generic;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Shows (Mode true) or hides the scene's graphics inputs on their overlay channels.
    /// </summary>
    public class SetSceneGraphicsParams : BaseMixerEventParams
    {
        public IReadOnlyList<VmixOverlayConfig> GraphicConfigs { get; }

        public bool Mode { get; }

        public SetSceneGraphicsParams(MixerConfig mixer_config, IReadOnlyList<VmixOverlayConfig> graphic_configs, bool mode)
            : base(mixer_config)
        {
            GraphicConfigs = graphic_configs;
            Mode = mode;
        }
    }
}
