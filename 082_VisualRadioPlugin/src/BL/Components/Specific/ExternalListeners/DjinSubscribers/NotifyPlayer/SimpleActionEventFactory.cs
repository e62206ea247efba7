/*
 * Turns one configured simple action into a list of local request events for the plugin.
 * BuildSimpleAction deserializes the action parameters when they are missing, then switches on the
 * action type. It casts the parameters to the type that action expects and passes them to a
 * private builder. Actions that target a mixer first look up its MixerConfig by id in the supplied
 * collection. Any exception is logged and leaves the list empty instead of propagating, whether
 * from an unknown type, a failed cast or a missing mixer source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using VisualRadioPlugin.BL.Components.Common.Events;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Events;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Events;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.Utils.EventManagers.Events;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer {
    public static class SimpleActionEventFactory {
        /// <summary>
        /// формирует локальное(внутри плагина) событие
        /// </summary>
        public static List<ILocalEvent> BuildSimpleAction(SimpleActionConfig config, ActionStateParams state_params, 
            ICollection<MixerConfig> mixer_configs) {
            var result=new List<ILocalEvent>();

            try {
                // Parameters are deserialized once and stored on the config, so later calls reuse
                // them; ActionParams that is already set is never read again.
                if (config.ActionParams == null) config.DeserializeActionParams();

                // Every case adds exactly one event, so a successful call returns a list with one
                // element.
                switch (config.Type) {
                    case SimpleActionType.SetScene:
                        result.Add(BuildSetSceneEvent((ActivateSceneSimpleActionParams) config.ActionParams));
                        break;
                    case SimpleActionType.SetAutoMode:
                        result.Add(BuildSetAutoModeEvent((SetSceneModeSimpleActionParams) config.ActionParams));
                        break;
                    case SimpleActionType.SetGraphicsMode:
                        result.Add(BuildSetGraphicsModeEvent((SetSceneModeSimpleActionParams) config.ActionParams));
                        break;
                    case SimpleActionType.SetLowerThirdMode:
                        result.Add(BuildSetLowerThirdModeEvent((SetSceneModeSimpleActionParams) config.ActionParams));
                        break;
                    case SimpleActionType.SetStreamMode:
                        var set_stream_action_params = (SetMixerModeSimpleActionParams) config.ActionParams;
                        // FirstOrDefault gives null when no mixer has this id; the builder then
                        // passes that null MixerConfig into SetModeParams.
                        var stream_config = mixer_configs.FirstOrDefault(x => x.Id == set_stream_action_params.MixerId);
                        result.Add(BuildSetStreamModeEvent(stream_config, set_stream_action_params));
                        break;
                    case SimpleActionType.SetRecordMode:
                        var set_record_action_params = (SetMixerModeSimpleActionParams) config.ActionParams;
                        var record_config = mixer_configs.FirstOrDefault(x => x.Id == set_record_action_params.MixerId);
                        
                        result.Add(BuildSetRecordModeEvent(record_config, set_record_action_params));
                        break;
                    case SimpleActionType.PlayMixerSource:
                        var play_source_action_params = (PlayMixerSourceSimpleActionParams)config.ActionParams;
                        // The mixer must exist. With no match, the builder's Sources lookup
                        // throws, and the catch below logs the error and returns an empty list.
                        var mixer_config = mixer_configs.FirstOrDefault(x => x.Id == play_source_action_params.MixerId);

                        result.Add(BuildPlayMixerSourceEvent(mixer_config, play_source_action_params));
                        break;
                    case SimpleActionType.PlayMixerSourceWithTexts:
                        var play_source_with_texts_action_params = (PlayMixerSourceWithTextsSimpleActionParams)config.ActionParams;
                        var texts_mixer_config = mixer_configs.FirstOrDefault(x => x.Id == play_source_with_texts_action_params.MixerId);

                        // Only this action receives state_params, because its texts are filled in
                        // from the current and next elements.
                        result.Add(BuildPlayMixerSourceWithTextsEvent(texts_mixer_config, play_source_with_texts_action_params, 
                            state_params));
                        break;
                    case SimpleActionType.ActivateDevicePreset:
                        result.Add(BuildActivateDevicePresetEvent((ActivateDevicePresetSimpleActionParams) config.ActionParams));
                        break;
                    case SimpleActionType.SendCustomVmixCommand:
                        var send_vmix_cmd_action_parms = (SendCustomVmixCommandSimpleActionParams)config.ActionParams;
                        var command_mixer_config = mixer_configs.FirstOrDefault(x => x.Id == send_vmix_cmd_action_parms.MixerId);

                        result.Add(BuildSendCustomVmixCommandEvent(command_mixer_config, send_vmix_cmd_action_parms));
                        break;
                    default:
                        // Unknown action types throw here and end in the catch below, so the
                        // caller gets an empty list.
                        throw new ArgumentOutOfRangeException();
                }
            } catch (Exception ex) {
                PluginLog.LogException(ex);
            }

            return result;
        }

        private static ILocalEvent BuildSetSceneEvent(ActivateSceneSimpleActionParams action_params) {
            // A scene change request that carries only the target SceneId; unlike the mode
            // builders, it passes no LocalEventType.
            return new ChangeSceneRequestCommonEvent(null, Guid.NewGuid(), action_params.SceneId);
        }

        private static ILocalEvent BuildSetAutoModeEvent(SetModeSimpleActionParams action_params) {
            // The event name chooses which scene mode flag the request targets; the three scene
            // mode builders differ only in this string.
            var event_name = "AutoMode";
            // Any Mode other than ModeAction.On asks for the mode to be turned off.
            var state = action_params.Mode == ModeAction.On;
            return new SceneStateChangeEvent(null, LocalEventType.Request, Guid.NewGuid(), event_name, state);
        }

        private static ILocalEvent BuildSetGraphicsModeEvent(SetModeSimpleActionParams action_params) {
            var event_name = "ShowGraphicsMode";
            var state = action_params.Mode == ModeAction.On;
            return new SceneStateChangeEvent(null, LocalEventType.Request, Guid.NewGuid(), event_name, state);
        }

        private static ILocalEvent BuildSetLowerThirdModeEvent(SetModeSimpleActionParams action_params) {
            var event_name = "ShowLowerThirdMode";
            var state = action_params.Mode == ModeAction.On;
            return new SceneStateChangeEvent(null, LocalEventType.Request, Guid.NewGuid(), event_name, state);
        }

        private static ILocalEvent BuildSetStreamModeEvent(MixerConfig mixer_config, SetModeSimpleActionParams action_params) {
            var state = action_params.Mode == ModeAction.On;
            // The stream and record builders share SetModeParams and differ only in their
            // MixerActionType.
            var set_params = new SetModeParams(mixer_config, state);
            return new MixerActionEvent(null, LocalEventType.Request, Guid.NewGuid(), 
                MixerActionType.SetStreamMode, set_params);
        }

        private static ILocalEvent BuildSetRecordModeEvent(MixerConfig mixer_config, SetModeSimpleActionParams action_params) {
            var state = action_params.Mode == ModeAction.On;
            var set_params = new SetModeParams(mixer_config, state);
            return new MixerActionEvent(null, LocalEventType.Request, Guid.NewGuid(), 
                MixerActionType.SetRecMode, set_params);
        }

        private static ILocalEvent BuildSendCustomVmixCommandEvent(MixerConfig mixer_config, SendCustomVmixCommandSimpleActionParams action_params) {
            // The configured command URI is sent unchanged as a custom command to the chosen
            // mixer.
            var command_params = new SendCustomVmixCommandParams(mixer_config, action_params.CommandUri);
            return new MixerActionEvent(null, LocalEventType.Request, Guid.NewGuid(), 
                MixerActionType.CustomCommand, command_params);
        }

        private static ILocalEvent BuildPlayMixerSourceEvent(MixerConfig mixer_config, PlayMixerSourceSimpleActionParams action_params) {
            // Sources are matched by exact, case-sensitive name; when names repeat, the first
            // match wins.
            var mixer_source_conf = mixer_config.Sources.FirstOrDefault(x => x.Name == action_params.MixerSourceName);

            if (mixer_source_conf == null) {
                // This reaches the catch in BuildSimpleAction, so a misnamed source gives a log
                // entry and an empty result rather than an event.
                throw new Exception($"Mixer Source with name '{action_params.MixerSourceName}' not found");
            }

            // The event targets the source by its Id rather than its name, together with the
            // configured overlay, transition and transition duration.
            var set_active_source_params = new SetActiveSourceParams(mixer_config, mixer_source_conf.Id, 
                action_params.Overlay, action_params.Transition, action_params.TransitionDuration);
            return new MixerActionEvent(null, LocalEventType.Request, Guid.NewGuid(), 
                MixerActionType.SetActiveSource, set_active_source_params);
        }

        private static ILocalEvent BuildActivateDevicePresetEvent(ActivateDevicePresetSimpleActionParams action_params) {
            // The device and preset ids are passed through exactly as configured.
            return new DeviceSetPresetEvent(null, LocalEventType.Request, Guid.NewGuid(), action_params.DeviceId, 
                action_params.PresetId);
        }

        private static ILocalEvent BuildPlayMixerSourceWithTextsEvent(MixerConfig mixer_config,
            PlayMixerSourceWithTextsSimpleActionParams action_params, ActionStateParams state_params) {
            var mixer_source_conf = mixer_config.Sources.FirstOrDefault(x => x.Name == action_params.MixerSourceName);

            if (mixer_source_conf == null) {
                throw new Exception($"Mixer Source with name '{action_params.MixerSourceName}' not found");
            }

            // Each configured text goes through LowerThirdTextProcessor with the current and next
            // elements. The output list keeps the order of Texts and lines up with it one to one.
            var processed_texts = action_params.Texts.Select(x => 
                LowerThirdTextProcessor.ProcessText(x, state_params.CurrentElem, state_params.NextElem)
                ).ToList();

            var play_lower_thirds_params = new PlayLowerThirdParams(mixer_config, mixer_source_conf.Id, action_params.Overlay, 
                processed_texts, true);
            return new MixerActionEvent(null, LocalEventType.Request, Guid.NewGuid(),
                MixerActionType.PlayLowerThird, play_lower_thirds_params);
        }
    }
}
