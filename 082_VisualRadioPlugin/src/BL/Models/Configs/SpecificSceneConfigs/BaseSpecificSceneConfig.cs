namespace VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs
{
    /// <summary>
    /// The part of a scene's config that only one kind of mixer reads.
    /// </summary>
    public abstract class BaseSpecificSceneConfig
    {
    }
}
