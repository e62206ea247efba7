using System;

namespace D3API.Tunable
{
    /// <summary>
    /// Names the settings container type of a tunable class, e.g.
    /// [TuneSettings(typeof(IndicatorSettings))] on the meter control that IndicatorSettings tunes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class TuneSettingsAttribute : Attribute
    {
        public TuneSettingsAttribute(Type tune_settings_type)
        {
            TuneSettingsType = tune_settings_type;
        }

        public Type TuneSettingsType { get; private set; }
    }
}
