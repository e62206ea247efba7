/*
 * Request event asking the action-sequence handler to run the sequence whose config has
 * ActionConfigId, with optional ActionParams; null parameters make the handler capture the
 * player's current state instead.
 */
using System;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events
{
    public class ExecuteActionSequenceEvent : BaseLocalEvent
    {
        public int ActionConfigId { get; set; }

        public ActionStateParams ActionParams { get; set; }

        public ExecuteActionSequenceEvent(object sender, LocalEventType type, int action_config_id, ActionStateParams action_params, Guid? guid = null) : base(sender, type, guid)
        {
            ActionConfigId = action_config_id;
            ActionParams = action_params;
        }
    }
}
