using System;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// Asks a mixer for its state (Request); the answer (Done, same Guid) carries Result.
    /// </summary>
    public class GetMixerStateEvent : BaseLocalEvent
    {
        public MixerConfig MixerConfig { get; }

        public MixerState Result { get; }

        public GetMixerStateEvent(object sender, LocalEventType type, Guid guid, MixerConfig mixer_config, MixerState result = null)
            : base(sender, type, guid)
        {
            MixerConfig = mixer_config;
            Result = result;
        }
    }
}
