/*
 * Owns an ActionSequenceBrain built from the given event manager, config repository and external
 * listener component. It exposes nothing else, and disposing the component disposes the brain
 * along with its tracked sequence executors.
 */
using System;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences.Brains;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.ActionSequences
{
    public class ActionSequenceComponent : IDisposable
    {
        private readonly ActionSequenceBrain _brain;

        public ActionSequenceComponent(ILocalEventManager event_manager, ConfigRepository config_repository, ExternalListenerComponent external_listener_component)
        {
            _brain = new ActionSequenceBrain(event_manager, config_repository, external_listener_component);
        }

        public void Dispose()
        {
            _brain.Dispose();
        }
    }
}
