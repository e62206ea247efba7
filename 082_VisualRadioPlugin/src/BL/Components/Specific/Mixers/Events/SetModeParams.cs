using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// A mixer mode (streaming, recording) on or off.
    /// </summary>
    public class SetModeParams : BaseMixerEventParams
    {
        public bool Mode { get; }

        public SetModeParams(MixerConfig mixer_config, bool mode) : base(mixer_config)
        {
            Mode = mode;
        }
    }
}
