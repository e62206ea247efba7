using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Models.States.DetectorStates
{
    /// <summary>
    /// Whether a detector of the scene hears a signal now.
    /// </summary>
    public class DetectorState
    {
        public DetectorConfig Config { get; }

        public volatile bool IsActive;

        public DetectorState(DetectorConfig config)
        {
            Config = config;
        }
    }
}
