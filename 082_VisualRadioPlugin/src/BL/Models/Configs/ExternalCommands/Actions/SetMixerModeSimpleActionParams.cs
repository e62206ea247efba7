namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// A mode of a mixer (streaming, recording).
    /// </summary>
    public class SetMixerModeSimpleActionParams : SetModeSimpleActionParams, IMixerBaseAction
    {
        public int MixerId { get; set; }
    }
}
