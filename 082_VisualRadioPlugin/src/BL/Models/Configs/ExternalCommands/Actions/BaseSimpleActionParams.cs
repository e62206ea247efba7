namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// Parameters of a simple action.
    /// </summary>
    public abstract class BaseSimpleActionParams
    {
    }
}
