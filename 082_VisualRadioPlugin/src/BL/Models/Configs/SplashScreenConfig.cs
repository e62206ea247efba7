namespace VisualRadioPlugin.BL.Models.Configs
{
    /// <summary>
    /// The mixer input put on air in emergency mode.
    /// </summary>
    public class SplashScreenConfig
    {
        public int? VideoSourceId { get; set; }
    }
}
