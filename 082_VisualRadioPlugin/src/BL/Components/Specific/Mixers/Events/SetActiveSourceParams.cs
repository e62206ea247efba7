using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Puts a mixer input (VideoSourceConfig id) on air with a transition, or on an overlay
    /// channel where Overlay is set.
    /// </summary>
    public class SetActiveSourceParams : BaseMixerEventParams
    {
        public int MixerSourceId { get; }

        public int? Overlay { get; }

        public SourceTransition Transition { get; set; }

        public int TransitionDuration { get; set; }

        public SetActiveSourceParams(MixerConfig mixer_config, int mixer_source_id, int? overlay, SourceTransition transition, int transition_duration)
            : base(mixer_config)
        {
            MixerSourceId = mixer_source_id;
            Overlay = overlay;
            Transition = transition;
            TransitionDuration = transition_duration;
        }
    }
}
