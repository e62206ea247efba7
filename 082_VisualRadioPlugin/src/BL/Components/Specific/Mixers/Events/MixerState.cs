namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// What a mixer reported: the input on air (by name) and, where it told, whether it records
    /// and streams.
    /// </summary>
    public class MixerState
    {
        public string ActiveInputName { get; set; }

        public bool? IsRecording { get; set; }

        public bool? IsStreaming { get; set; }
    }
}
