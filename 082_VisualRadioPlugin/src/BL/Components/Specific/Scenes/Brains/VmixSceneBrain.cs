/*
 * Turns the Vmix scene's modes, graphics, lower thirds and emergency mode into mixer parameter
 * objects for the base brain. The builder methods return null when the input or config lacks what
 * the event needs. GetTransientSceneState and SetTransientSceneState save and apply a snapshot of
 * the scene state. A snapshot can come from another scene, and then auto mode is forced on and the
 * active source is left alone.
 */
using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Events;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.SpecificSceneConfigs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils.EventManagers;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains
{
    public class VmixSceneBrain : BaseSceneBrain
    {
        public VmixSceneConfig SpecificConfig { get; }

        public VmixSceneBrain(ILocalEventManager event_manager, SceneFullConfig full_config, SceneState state) : base(event_manager, full_config, state)
        {
            LocalSubscriberName = "VmixSceneBrain";
            // The cast assumes the builder returns a VmixSceneConfig for this mixer config, and it
            // throws at construction if it doesn't.
            SpecificConfig = (VmixSceneConfig) SpecificSceneConfigBuilder.BuildConfig(full_config, full_config.MixerConfig);
        }

        protected override SetModeParams TryBuildSetModeParams(bool mode)
        {
            return new SetModeParams(Config.MixerConfig, mode);
        }

        protected override SetSceneGraphicsParams TryBuildSceneGraphicsEventParams(bool mode)
        {
            // With no graphics configured there is nothing to show, so no parameters are built.
            if (!SpecificConfig.SpecificConfig.GraphicConfigs.Any())
            {
                return null;
            }

            return new SetSceneGraphicsParams(Config.MixerConfig, SpecificConfig.SpecificConfig.GraphicConfigs, mode);
        }

        protected override PlayLowerThirdParams TryBuildLowerThirdEventParams(IReadOnlyList<string> lower_third_texts)
        {
            // An empty text list gives null rather than a lower third with no text.
            if (!lower_third_texts.Any())
            {
                return null;
            }

            var config = SpecificConfig.SpecificConfig;

            // A lower third needs both an overlay and a video source, and a missing one gives
            // null.
            if (!config.LowerThirdConfig.Overlay.HasValue || !config.LowerThirdConfig.VideoSourceId.HasValue)
            {
                return null;
            }

            return new PlayLowerThirdParams(Config.MixerConfig, config.LowerThirdConfig.VideoSourceId.Value, config.LowerThirdConfig.Overlay, lower_third_texts, true);
        }

        protected override SetEmergencyModeParams TryBuildEmergencyModeEventParams()
        {
            return new SetEmergencyModeParams(Config.MixerConfig, Config.MixerConfig.SplashScreenConfig);
        }

        public override object GetTransientSceneState()
        {
            return new VmixBrainTransientSceneState
                   {
                       SceneId = Config.Id,
                       ActiveSourceId = State.ActiveSourceId,
                       ShowGraphicsMode = State.ShowGraphicsMode,
                       ShowLowerThirdMode = State.ShowLowerThirdMode,
                       EmergencyMode = State.EmergencyMode,
                       PodCastMode = State.PodCastEnabled,
                       AutoMode = State.AutoMode,
                       DefaultSourceTransition = State.DefaultSourceTransition
                   };
        }

        public override bool SetTransientSceneState(object state)
        {
            var transient = state as VmixBrainTransientSceneState;
            // A null or non-Vmix snapshot turns auto, graphics and lower-third modes on and
            // returns false. Emergency and podcast modes are left as they are.
            if (transient == null)
            {
                SetAutoMode(true);
                SetShowGraphicsMode(true);
                SetShowLowerThirdMode(true);
                return false;
            }

            // A snapshot from this same scene keeps its auto mode. A snapshot from another scene
            // forces auto mode on.
            var need_to_restore_active_mode   = (transient.SceneId == Config.Id);
            var need_to_reset_auto_mode = need_to_restore_active_mode ? transient.AutoMode : true;

            SetEmergencyMode(transient.EmergencyMode);
            SetShowGraphicsMode(transient.ShowGraphicsMode);
            SetShowLowerThirdMode(transient.ShowLowerThirdMode);
            SetPodCastMode(transient.PodCastMode);
            SetAutoMode(need_to_reset_auto_mode);

            // Transitions are restored for the same scene, or when the scene's load action is None
            // and so the earlier transitions carry over.
            var need_permanent_source_transitions = (Config.TransitionConfig.SceneLoadAction == SceneSourceTransitionAction.None);
            if (need_to_restore_active_mode || need_permanent_source_transitions)
            {
                ChangeDefaultSourceTransitions(transient.DefaultSourceTransition);
            }

            // Only a same-scene snapshot with auto mode off gets its active source set by hand
            // here.
            if (!need_to_reset_auto_mode)
            {
                // The snapshot's source comes first, then the first WideshotPlan source, then the
                // first source. For example, with no saved source and sources 3 (other) and 5
                // (WideshotPlan), source 5 is chosen. With no sources nothing changes.
                var source_id = transient.ActiveSourceId ?? Config.Sources.FirstOrDefault(x => x.Type == SceneSourceType.WideshotPlan)?.Id ??
                                Config.Sources.FirstOrDefault()?.Id;
                if (source_id.HasValue)
                {
                    ChangeActiveSource(source_id.Value);
                }
            }

            return true;
        }
    }
}
