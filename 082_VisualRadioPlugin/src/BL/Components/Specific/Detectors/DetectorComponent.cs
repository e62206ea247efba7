/*
 * Keeps one DetectorMicroBrain per detector of the current scene and copies external on/off states
 * into them. A scene-change event rebuilds the whole list from the scene's detector configs, full
 * config and scene state. An external-state event looks up each detector's plugin id in the
 * incoming map and sets its active flag. OnLocalEvent routes both event types.
 */
using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Components.Specific.Detectors.Events;
using VisualRadioPlugin.BL.Models.States.DetectorStates;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Detectors
{
    public class DetectorComponent : BaseEventSubscriber
    {
        public override string LocalSubscriberName { get; } = "DetectorComponent";

        /// <summary>
        /// Starts as an empty list, so a state event that arrives before any scene change updates
        /// nothing.
        /// </summary>
        private IReadOnlyList<DetectorMicroBrain> _detectors = new List<DetectorMicroBrain>();

        public DetectorComponent(ILocalEventManager event_manager) : base(event_manager)
        { }

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            switch (incoming)
            {
                // Any other event type matches no case and is ignored.
                case SceneChangedCommonEvent evt: OnSceneChangedCommonEvent(evt); break;
                case ExternalDetectorsStateChangedEvent evt: OnExternalDetectorsStateChangedEvent(evt); break;
            }
        }

        private void OnSceneChangedCommonEvent(SceneChangedCommonEvent evt)
        {
            // Replacing the list drops the previous brains, so active flags set before the scene
            // change are not carried over.
            _detectors = evt.SceneFullConfig.DetectorConfigs.Select(x => new DetectorMicroBrain(x, evt.SceneFullConfig, evt.SceneState)).ToList();
        }

        private void OnExternalDetectorsStateChangedEvent(ExternalDetectorsStateChangedEvent evt)
        {
            if (_detectors == null)
                return;

            // Detectors whose id is missing from the map keep their current flag, and map entries
            // with no matching detector are ignored.
            foreach (var detector in _detectors)
                if (evt.DetectorStates.TryGetValue(detector.Config.SignalDetectorPluginId, out bool state))
                    detector.ExternalDeviceIsActive = state;
        }
    }
}
