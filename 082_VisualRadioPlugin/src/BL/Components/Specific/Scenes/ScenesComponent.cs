using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Brains;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Brains.Builders;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes
{
    /// <summary>
    /// Keeps the brain of the active scene: on each scene change the old brain hands its
    /// transient state (modes, source, transition) to the brain built for the new scene, and is
    /// disposed.
    /// </summary>
    public class ScenesComponent : BaseEventSubscriber
    {
        public ScenesComponent(ILocalEventManager event_manager) : base(event_manager)
        {
        }

        public override string LocalSubscriberName => nameof(ScenesComponent);

        public BaseSceneBrain Brain { get; private set; }

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            if (!(incoming is SceneChangedCommonEvent evt) || evt.Type != LocalEventType.Done)
                return;

            var old_brain = Brain;
            var transient_state = old_brain?.GetTransientSceneState();
            old_brain?.Dispose();

            Brain = SceneBrainBuilder.Build(EventManager, evt.SceneFullConfig, evt.SceneState);
            Brain?.SetTransientSceneState(transient_state);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                Brain?.Dispose();
        }
    }
}
