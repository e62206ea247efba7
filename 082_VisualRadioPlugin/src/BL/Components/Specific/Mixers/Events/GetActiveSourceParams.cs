using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Asks which input is on air; Result is its VideoSourceConfig id.
    /// </summary>
    public class GetActiveSourceParams : BaseMixerEventParams
    {
        public int Result { get; set; }

        public GetActiveSourceParams(MixerConfig mixer_config) : base(mixer_config)
        {
        }
    }
}
