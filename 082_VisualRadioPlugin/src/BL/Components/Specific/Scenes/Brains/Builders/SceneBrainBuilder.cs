/*
 * Chooses the scene brain implementation from the mixer type in the scene's full config and hands
 * it the event manager, config and state.
 */
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains.Builders
{
    public static class SceneBrainBuilder
    {
        public static BaseSceneBrain Build(ILocalEventManager event_manager, SceneFullConfig config, SceneState state)
        {
            switch (config.MixerConfig.MixerType)
            {
                case Models.Types.MixerType.Vmix:
                    return new VmixSceneBrain(event_manager, config, state);
                // Any mixer type other than Vmix gives null, so callers must check the result.
                default:
                    return null;
            }
        }
    }
}
