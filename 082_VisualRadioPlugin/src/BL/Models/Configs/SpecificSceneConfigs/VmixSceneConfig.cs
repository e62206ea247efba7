namespace VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs
{
    /// <summary>
    /// A scene's vMix part.
    /// </summary>
    public class VmixSceneConfig : BaseSpecificSceneConfig
    {
        public VmixSpecificConfig SpecificConfig { get; set; } = new VmixSpecificConfig();
    }
}
