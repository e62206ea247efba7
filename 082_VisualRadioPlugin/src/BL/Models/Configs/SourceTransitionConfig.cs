namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// A mixer transition and its duration in milliseconds.
    /// </summary>
    public class SourceTransitionConfig
    {
        public SourceTransition Type { get; set; }

        public int Duration { get; set; }
    }
}
