/*
 * Carries a map from detector plugin id to active state, raised as an already-done local event
 * with no guid.
 */
using System.Collections.Generic;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Detectors.Events
{
    public class ExternalDetectorsStateChangedEvent : BaseLocalEvent
    {
        /// <summary>
        /// Keyed by SignalDetectorPluginId; a true value marks that detector active.
        /// </summary>
        public IReadOnlyDictionary<string, bool> DetectorStates { get; }

        public ExternalDetectorsStateChangedEvent(object sender, IReadOnlyDictionary<string, bool> detector_states)
                                                                                    : base(sender, LocalEventType.Done, null)
        {
            DetectorStates = detector_states;
        }
    }
}
