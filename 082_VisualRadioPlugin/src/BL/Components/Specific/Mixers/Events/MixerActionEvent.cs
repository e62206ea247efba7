using System;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Mixers.Events
{
    /// <summary>
    /// A request to a mixer (Request) and the mixer brain's answer (Done/Failed, same Guid),
    /// with the action's parameters.
    /// </summary>
    public class MixerActionEvent : BaseLocalEvent
    {
        public MixerActionType Action { get; }

        public BaseMixerEventParams EventParams { get; }

        public MixerActionEvent(object sender, LocalEventType type, Guid guid, MixerActionType action, BaseMixerEventParams event_params)
            : base(sender, type, guid)
        {
            Action = action;
            EventParams = event_params;
        }

        public override string GetDescription()
        {
            return $"{nameof(MixerActionEvent)} - {Action} {Type}";
        }
    }
}
