namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// Puts a mixer input (by name) on air, or on an overlay channel where Overlay is set.
    /// </summary>
    public class PlayMixerSourceSimpleActionParams : BaseSimpleActionParams, IMixerBaseAction
    {
        public int MixerId { get; set; }

        public string MixerSourceName { get; set; }

        public int? Overlay { get; set; }

        public SourceTransition Transition { get; set; }

        public int TransitionDuration { get; set; }
    }
}
