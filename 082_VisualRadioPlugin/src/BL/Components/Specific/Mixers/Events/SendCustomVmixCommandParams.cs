using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// A vMix API query sent as it is written.
    /// </summary>
    public class SendCustomVmixCommandParams : BaseMixerEventParams
    {
        public string CommandUri { get; }

        public SendCustomVmixCommandParams(MixerConfig mixer_config, string command_uri) : base(mixer_config)
        {
            CommandUri = command_uri;
        }
    }
}
