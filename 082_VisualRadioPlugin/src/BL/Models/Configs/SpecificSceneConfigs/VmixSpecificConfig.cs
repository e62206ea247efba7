using System.Collections.Generic;

namespace VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs
{
    /// <summary>
    /// vMix graphics of a scene (inputs shown on overlays in graphics mode) and where its lower
    /// third plays.
    /// </summary>
    public class VmixSpecificConfig
    {
        public List<VmixOverlayConfig> GraphicConfigs { get; set; } = new List<VmixOverlayConfig>();

        public VmixOverlayConfig LowerThirdConfig { get; set; } = new VmixOverlayConfig();
    }
}
