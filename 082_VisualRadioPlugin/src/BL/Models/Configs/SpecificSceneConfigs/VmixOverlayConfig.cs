namespace VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs
{
    /// <summary>
    /// A mixer input (VideoSourceConfig id) and the vMix overlay channel (1-4) it is shown on.
    /// </summary>
    public class VmixOverlayConfig
    {
        public int? VideoSourceId { get; set; }

        public int? Overlay { get; set; }
    }
}
