namespace VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions
{
    /// <summary>
    /// A vMix API query as the user writes it (e.g. "?Function=Fade&amp;Input=2").
    /// </summary>
    public class SendCustomVmixCommandSimpleActionParams : BaseSimpleActionParams, IMixerBaseAction
    {
        public int MixerId { get; set; }

        public string CommandUri { get; set; }
    }
}
