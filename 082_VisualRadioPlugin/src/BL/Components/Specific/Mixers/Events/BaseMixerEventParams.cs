using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Parameters of a mixer action: the mixer it goes to.
    /// </summary>
    public abstract class BaseMixerEventParams
    {
        public MixerConfig MixerConfig { get; }

        protected BaseMixerEventParams(MixerConfig mixer_config)
        {
            MixerConfig = mixer_config;
        }
    }
}
