namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// A mode of the active scene (auto, graphics, lower third).
    /// </summary>
    public class SetSceneModeSimpleActionParams : SetModeSimpleActionParams
    {
    }
}
