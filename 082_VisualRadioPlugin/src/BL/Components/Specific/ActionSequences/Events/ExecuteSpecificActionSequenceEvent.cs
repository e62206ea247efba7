/*
 * Request event carrying a full ActionSequenceConfig to run directly, without the lookup by id in
 * the cached configuration, plus optional ActionParams; when these are null, the player's current
 * and next elements are used.
 */
using System;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events
{
    public class ExecuteSpecificActionSequenceEvent : BaseLocalEvent
    {
        public ActionSequenceConfig Config { get; set; }

        public ActionStateParams ActionParams { get; set; }

        public ExecuteSpecificActionSequenceEvent(object sender, LocalEventType type, ActionSequenceConfig config, ActionStateParams action_params, Guid? guid = null) : base(sender, type, guid)
        {
            Config = config;
            ActionParams = action_params;
        }
    }
}
