namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// A mode switched on or off.
    /// </summary>
    public abstract class SetModeSimpleActionParams : BaseSimpleActionParams
    {
        public ModeAction Mode { get; set; }
    }
}
