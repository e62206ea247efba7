/*
 * Handles scene change requests from the local event bus once the scene-manager license is
 * present. It loads the full configuration for the requested scene and rejects vMix mixers when
 * the vMix driver license is missing. Otherwise it publishes the config and a fresh SceneState
 * through the shared config and state components and records the scene as active in the
 * repository. It then fires a SceneChangedCommonEvent that carries the request's Guid, so the
 * requester can match the reply.
 */
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Common
{
    public class SceneSwitcherComponent : BaseEventSubscriber
    {
        public override string LocalSubscriberName { get; } = nameof(SceneSwitcherComponent);

        private readonly ConfigRepository _configRepository;
        private readonly ConfigComponent _configComponent;
        private readonly StateComponent _stateComponent;

        public SceneSwitcherComponent(ILocalEventManager event_manager, 
                                      ConfigRepository config_repository,
                                      ConfigComponent config_component,
                                      StateComponent state_component) : base(event_manager)
        {
            _configRepository = config_repository;
            _configComponent = config_component;
            _stateComponent = state_component;
        }

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            // Without the scene-manager license, events of all types are ignored.
            if (!VisualRadioPluginLicenseChecker.HasSceneManagerLicense)
                return;

            if (incoming is ChangeSceneRequestCommonEvent request)
            {
                OnChangeSceneRequestCommonEvent(request);
                return;
            }

        }

        private void OnChangeSceneRequestCommonEvent(ChangeSceneRequestCommonEvent evt)
        {
            var config = _configRepository.GetSceneFullConfig(evt.SceneID);
            // An unknown scene ID ends quietly, with no reply event and no log entry.
            if (config is null)
                return;
            if(config.MixerConfig.MixerType==Models.Types.MixerType.Vmix&&!VisualRadioPluginLicenseChecker.HasVmixDriverLicense)
            {
                PluginLog.LogError("Vmix Driver: no license found");
                return;
            }

            var new_state = new SceneState(config);
            // The config and state components are updated before the done event fires, so handlers
            // of that event already see the new scene.
            _configComponent.SceneConfig = config;
            _stateComponent.SceneState = new_state;
            _configRepository.SetActiveSceneId(config.Id);

            var evt_done = new SceneChangedCommonEvent(this, evt.Guid, config, new_state);
            EventManager.FireEvent(evt_done);
        }
    }
}
