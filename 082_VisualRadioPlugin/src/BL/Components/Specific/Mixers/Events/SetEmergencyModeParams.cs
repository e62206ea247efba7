using VisualRadioPlugin.BL.Models.Configs;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Emergency mode: the splash screen input goes on air.
    /// </summary>
    public class SetEmergencyModeParams : BaseMixerEventParams
    {
        public SplashScreenConfig SplashScreenConfig { get; }

        public SetEmergencyModeParams(MixerConfig mixer_config, SplashScreenConfig splash_screen_config) : base(mixer_config)
        {
            SplashScreenConfig = splash_screen_config;
        }
    }
}
