/*
 * Drives one scene by turning scene-level requests into mixer and device requests over the local
 * event manager, and by folding the mixer's replies back into the shared SceneState. Incoming
 * events reach OnLocalEvent and are routed by type. Scene action and state-change requests go out
 * as mixer requests, and Done mixer replies update State and are re-announced as scene events. A
 * 1.5 s timer polls the mixer state, and a 2 s one-shot timer briefly stops those polls from
 * overwriting an active source the brain has just set itself. Derived brains supply the
 * mixer-specific parameter objects through the abstract TryBuild methods, where null means the
 * request cannot be built.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using VisualRadioPlugin.BL.Components.Specific.Devices.Events;
using VisualRadioPlugin.BL.Components.Specific.HotKeyActions.Events;
using VisualRadioPlugin.BL.Components.Specific.Mixers.Events;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Brains.SwitchLogic;
using VisualRadioPlugin.BL.Components.Specific.Scenes.Events;
using VisualRadioPlugin.BL.Models.Configs;
using VisualRadioPlugin.BL.Models.States.SceneStates;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using VisualRadioPlugin.Utils.Helpers;
using SceneRequestActionType = VisualRadioPlugin.BL.Components.Specific.Scenes.Events.SceneRequestActionType;

namespace VisualRadioPlugin.BL.Components.Specific.Scenes.Brains
{
    /// <summary>
    /// Abstract base; a subclass must implement the TryBuild methods and the transient-state pair,
    /// and should call Dispose so the event subscription and timers are released.
    /// </summary>
    public abstract class BaseSceneBrain : ILocalEventSubscriber, IDisposable
    {
        public string LocalSubscriberName { get; protected set; } = "BaseSceneBrain";


        /// <summary>
        /// Repeating 1500 ms timer that fires a GetMixerStateEvent request on each tick.
        /// </summary>
        private System.Timers.Timer _updateStateTimer;
        /// <summary>
        /// One-shot 2000 ms timer that clears _ignoreActiveSourceIdUpdate when it elapses;
        /// ForceSetStateActiveSourceId restarts it.
        /// </summary>
        private System.Timers.Timer _endIgnoreUpdateStateTimer;
        /// <summary>
        /// Volatile because it is written on timer threads and on the event thread, and read when
        /// mixer-state replies arrive.
        /// </summary>
        private volatile bool _ignoreActiveSourceIdUpdate = false;

        protected readonly ILocalEventManager EventManager;
        protected readonly AutoModeSourceSwitchManager AutoModeManager;

        protected readonly SceneFullConfig Config;
        public readonly SceneState State;


        /// <summary>
        /// Last preset id fired per key; UpdateDevicePresetIfNeeded keys it by the scene source's
        /// Id, so the same preset is not picked twice in a row for that source.
        /// </summary>
        private readonly ConcurrentDictionary<int, int> _deviceLastPreset = new ConcurrentDictionary<int, int>();
        /// <summary>
        /// Seeded from the current second, so two brains built within the same second draw the same
        /// preset sequence.
        /// </summary>
        private readonly Random _random = new Random(DateTime.Now.Second);
        
        
        /// <summary>
        /// Wires the auto-mode manager to the scene's detector states before subscribing, then runs
        /// InitSceneState, which starts the polling timer and fires the initial device preset
        /// requests.
        /// </summary>
        protected BaseSceneBrain(ILocalEventManager event_manager, SceneFullConfig full_config, SceneState state)
        {
            EventManager = event_manager;
            Config = full_config;
            State = state;

            // The manager gets the same Config and State instances, so AutoMode changes made here
            // through SetAutoMode are kept in step with it.
            AutoModeManager = new AutoModeSourceSwitchManager(Config, State, State.DetectorStates.Values.ToList());
            AutoModeManager.SetAutoModeState(State.AutoMode);
            AutoModeManager.SourceChanged += AutoModeManagerOnSourceChanged;
            AutoModeManager.PlayLowerThird += AutoModeManagerOnPlayLowerThird;


            // Subscription comes before InitSceneState, so the brain is registered by the time the
            // first preset requests and timer ticks go out.
            EventManager.Subscribe(this);
            InitSceneState();
        }


        /// <summary>
        /// Turns an auto-mode source pick into a ChangeActiveSource request rather than switching
        /// directly, so it follows the same request path as manual switches.
        /// </summary>
        private void AutoModeManagerOnSourceChanged(object sender, int scene_source_id)
        {
            if (State.ActiveSourceId == scene_source_id) return;

            // The sender is the AutoModeManager itself; OnSceneActionEvent accepts
            // ChangeActiveSource while AutoMode is on only from that sender type.
            EventManager.FireEvent(new SceneActionEvent(
                AutoModeManager,
                LocalEventType.Request,
                Guid.NewGuid(),
                SceneRequestActionType.ChangeActiveSource,
                scene_source_id));
        }

        private void AutoModeManagerOnPlayLowerThird(object sender, int scene_source_id)
        {
            // Lower thirds are dropped while the lower-third mode is off or emergency mode is
            // active.
            if (!State.ShowLowerThirdMode || State.EmergencyMode) return;

            var scene_source = Config.Sources.FirstOrDefault(x => x.Id == scene_source_id);
            if (scene_source is null)
            {
                PluginLog.LogWarning($"SceneSourceConfig with ID {scene_source_id} is not found");
                return;
            }

            // A source with no texts fires nothing; the subclass decides how the list becomes
            // parameters, and a null result also fires nothing.
            if (scene_source.LowerThirdTexts.Count == 0) return;

            var event_params = TryBuildLowerThirdEventParams(scene_source.LowerThirdTexts.ToList());

            if (event_params != null)
                EventManager.FireEvent(new MixerActionEvent(
                    this,
                    LocalEventType.Request,
                    Guid.NewGuid(),
                    MixerActionType.PlayLowerThird,
                    event_params));
        }

        
        #region Init State

        /// <summary>
        /// Starts the state-polling timers, sends each device its default preset, and picks the
        /// initial default transition from the scene-load action.
        /// </summary>
        private void InitSceneState()
        {
            #region State Update Timer

            _updateStateTimer = new System.Timers.Timer(1500) { AutoReset = true };
            _updateStateTimer.Elapsed += OnUpdateStateTimedEvent;
            _updateStateTimer.Start();

            // AutoReset false makes this a single delay that ends the ignore window, not a
            // repeating tick.
            _endIgnoreUpdateStateTimer = new System.Timers.Timer(2000) { AutoReset = false };
            _endIgnoreUpdateStateTimer.Elapsed += (object sender, ElapsedEventArgs args) => _ignoreActiveSourceIdUpdate = false;

            #endregion
            #region Update Devices Default Preset Codes

            // Sources with no DeviceId fall into a null-key group and are skipped, so each device
            // gets at most one default preset request.
            var sources_by_device = Config.Sources.GroupBy(x => x.DeviceId);
            foreach (var source_for_device in sources_by_device)
            {
                if (source_for_device.Key is null) continue;

                // A WideshotPlan source's default preset wins over a Camera source's; for example,
                // on a device with a camera preset 3 and a wideshot preset 5, preset 5 is sent.
                var default_preset_id = source_for_device.FirstOrDefault(x => x.Type == SceneSourceType.WideshotPlan && x.DeviceDefaultPresetId.HasValue)
                                            ?.DeviceDefaultPresetId
                                        ?? source_for_device.FirstOrDefault(x => x.Type == SceneSourceType.Camera && x.DeviceDefaultPresetId.HasValue)?.DeviceDefaultPresetId;
                
                if (default_preset_id.HasValue)
                    EventManager.FireEvent(new DeviceSetPresetEvent(this, LocalEventType.Request, Guid.NewGuid(), source_for_device.Key.Value, default_preset_id.Value));
            }

            #endregion

            // The enum is offset by one from the config fields: SetTransitions2 selects
            // Transition1, 3 selects Transition2, 4 selects Transition3, and any other value falls
            // back to a plain Cut.
            switch (Config.TransitionConfig.SceneLoadAction)
            {
                case SceneSourceTransitionAction.SetTransitions2:
                    State.DefaultSourceTransition = Config.TransitionConfig.Transition1;
                    break;
                case SceneSourceTransitionAction.SetTransitions3:
                    State.DefaultSourceTransition = Config.TransitionConfig.Transition2;
                    break;
                case SceneSourceTransitionAction.SetTransitions4:
                    State.DefaultSourceTransition = Config.TransitionConfig.Transition3;
                    break;
                default:
                    State.DefaultSourceTransition = new SourceTransitionConfig { Type = SourceTransition.Cut };
                    break;
            }
        }

        /// <summary>
        /// Skips the poll when no mixer is configured; the reply is handled in OnGetMixerStateEvent
        /// when it comes back as Done.
        /// </summary>
        private void OnUpdateStateTimedEvent(object sender, ElapsedEventArgs e)
        {
            var mixer_config = Config.MixerConfig;
            if (mixer_config is null) return;

            var evt = new GetMixerStateEvent(this, LocalEventType.Request, Guid.NewGuid(), mixer_config);
            EventManager.FireEvent(evt);
        }

        /// <summary>
        /// Sets the active source and opens a 2 s window in which polled mixer replies may not
        /// overwrite it. For example, a switch at t=0 means a poll answered at t=1.5 s is ignored,
        /// and the poll at t=3 s is applied.
        /// </summary>
        private void ForceSetStateActiveSourceId(int? active_source_id)
        {
            _ignoreActiveSourceIdUpdate = true;
            _endIgnoreUpdateStateTimer.Stop();
            _endIgnoreUpdateStateTimer.Start(); //Restart, so the elapsed time is reset at any call
            State.ActiveSourceId = active_source_id;
        }

        #endregion


        /// <summary>
        /// Every event is dropped unless the scene-manager license flag is set; otherwise the event
        /// is routed by its runtime type.
        /// </summary>
        public void OnLocalEvent(ILocalEvent incoming)
        {
            if (!VisualRadioPluginLicenseChecker.HasSceneManagerLicense)
                return;

            switch (incoming)
            {
                case SceneActionEvent evt:
                    OnSceneActionEvent(evt);
                    break;

                case SceneStateChangeEvent evt:
                    OnSceneStateChangeEvent(evt);
                    break;

                case MixerActionEvent evt:
                    OnMixerActionEvent(evt);
                    break;

                case GetMixerStateEvent evt:
                    OnGetMixerStateEvent(evt);
                    break;
                
                // Hotkey source indexes are 1-based: index 3 selects the third source in the
                // scene's list. An index past the end yields null and nothing is fired.
                case HotKeySourceEvent evt:
                {
                    if (incoming.Type != LocalEventType.Request) break;

                    var source_index = evt.SourceIndex - 1;
                    var source = State?.SceneConfig?.Sources?.Skip(source_index).FirstOrDefault();
                    if (source is null) break;

                    var id = source.Id;
                    // The original sender, type and Guid are kept, so the rewritten request is
                    // treated exactly like one from that sender, including the AutoMode sender
                    // check.
                    var internal_event = new SceneActionEvent(
                        evt.Sender,
                        evt.Type,
                        evt.Guid,
                        SceneRequestActionType.ChangeActiveSource,
                        id);
                    EventManager.FireEvent(internal_event);
                    break;
                }
            }
        }


        /// <summary>
        /// Only requests are handled; the replies this method fires carry other types, so they are
        /// not processed again here.
        /// </summary>
        private void OnSceneActionEvent(SceneActionEvent evt)
        {
            if (evt.Type != LocalEventType.Request)
                return;

            switch (evt.Action)
            {
                case SceneRequestActionType.ChangeActiveSource:
                {
                    var fail = false;
                    // While AutoMode is on, only the AutoModeManager may switch sources; any other
                    // sender, or a non-int param, leaves the flag false without calling
                    // ChangeActiveSource.
                    if (evt.Param is int scene_source_id
                        && (!State.AutoMode || evt.Sender is AutoModeSourceSwitchManager))
                        fail = ChangeActiveSource(scene_source_id, evt.Guid);

                    // A reply is always fired with the request's Guid, carrying the bool from
                    // ChangeActiveSource converted by ToEventType, so the requester can match it.
                    EventManager.FireEvent(new SceneActionEvent(
                        this,
                        fail.ToEventType(),
                        evt.Guid,
                        evt.Action,
                        evt.Param));
                    break;
                }

                // Any param that is not a SourceTransitionConfig gives a Failed reply; a valid one
                // replaces the default transition used by later switches.
                case SceneRequestActionType.ChangeDefaultSourceTransitions:
                {
                    var result = LocalEventType.Failed;
                    if (evt.Param is SourceTransitionConfig transition_config)
                    {
                        ChangeDefaultSourceTransitions(transition_config);
                        result = LocalEventType.Done;
                    }

                    EventManager.FireEvent(new SceneActionEvent(
                        this,
                        result,
                        evt.Guid,
                        evt.Action,
                        evt.Param));
                    break;
                }
            }
        }


        /// <summary>
        /// Returns false only when the parameters cannot be built. Otherwise it records the new
        /// active source, and outside emergency mode it also sends the mixer switch and updates
        /// device presets.
        /// </summary>
        protected bool ChangeActiveSource(int scene_source_id, Guid? event_guid = null)
        {
            var event_params = TryBuildActiveSourceParams(scene_source_id);
            if (event_params is null) return false;

            // State is updated before the mixer confirms, and the ignore window keeps the next
            // poll from reverting it.
            ForceSetStateActiveSourceId(scene_source_id);

            // In emergency mode only the state changes; SetEmergencyMode replays this source to
            // the mixer when emergency mode ends.
            if (State.EmergencyMode) return true;

            // Overrides the Cut/0 placeholder from TryBuildActiveSourceParams with the scene's
            // current default transition and duration.
            var transition_config = State.DefaultSourceTransition;
            if (transition_config != null)
            {
                event_params.Transition = transition_config.Type;
                event_params.TransitionDuration = transition_config.Duration;
            }

            EventManager.FireEvent(new MixerActionEvent(this, LocalEventType.Request, event_guid ?? Guid.NewGuid(), MixerActionType.SetActiveSource, event_params));

            // Presets are updated only after the mixer request is sent, and never in emergency
            // mode.
            UpdateDevicePresetIfNeeded(scene_source_id);
            
            return true;
        }

        /// <summary>
        /// Resolves the scene source to its mixer video source. It returns null, after a warning,
        /// when either the scene source or its video source is absent from the config.
        /// </summary>
        protected virtual SetActiveSourceParams TryBuildActiveSourceParams(int scene_source_id)
        {
            var scene_source_config = Config.Sources.FirstOrDefault(x => x.Id == scene_source_id);
            if (scene_source_config is null)
            {
                PluginLog.LogWarning($"SceneSourceConfig with ID {scene_source_id} is not found");
                return null;
            }

            if (Config.MixerConfig.Sources.All(x => x.Id != scene_source_config.VideoSourceId))
            {
                PluginLog.LogWarning($"VideoSourceConfig with ID {scene_source_config.VideoSourceId} is not found (SceneSourceConfig '{scene_source_config.Name}')");
                return null;
            }

            // Transition values here are placeholders; ChangeActiveSource replaces them, but the
            // emergency-off replay in SetEmergencyMode sends them as they are.
            return new SetActiveSourceParams(Config.MixerConfig, scene_source_config.VideoSourceId, null, SourceTransition.Cut, 0);
        }


        /// <summary>
        /// The same builder serves both record and stream requests; OnSceneStateChangeEvent picks
        /// the mixer action.
        /// </summary>
        protected abstract SetModeParams TryBuildSetModeParams(bool mode);

        protected abstract SetSceneGraphicsParams TryBuildSceneGraphicsEventParams(bool mode);
        protected abstract PlayLowerThirdParams TryBuildLowerThirdEventParams(IReadOnlyList<string> lower_third_texts);
        protected abstract SetEmergencyModeParams TryBuildEmergencyModeEventParams();

        public abstract object GetTransientSceneState();
        public abstract bool SetTransientSceneState(object state);


        protected void ChangeDefaultSourceTransitions(SourceTransitionConfig transition_config)
        {
            if (transition_config == null) return;

            State.DefaultSourceTransition = transition_config;
        }


        /// <summary>
        /// Scene source that was active before the latest switch, used to fire its after-presets
        /// when it is left.
        /// </summary>
        private SceneSourceConfig _oldActiveSceneSource;

        /// <summary>
        /// On each switch, fires the leaving source's AfterCurrentSceneSource presets and then the
        /// entering source's WithCurrentSceneSource presets.
        /// </summary>
        private void UpdateDevicePresetIfNeeded(int scene_source_id)
        {
            var active_scene_source = State.SceneConfig.Sources.FirstOrDefault(x => x.Id == scene_source_id);

            // The previous value is copied first because the finally block overwrites the field,
            // even when firing throws, so the next switch still sees the correct previous source.
            var old_active_scene_source = _oldActiveSceneSource; //assign to local value for a safety
            try
            {
                FireDevicesPresetsRequestIfNeeded(old_active_scene_source, DevicePresetActivateLogicType.AfterCurrentSceneSource);
                FireDevicesPresetsRequestIfNeeded(active_scene_source, DevicePresetActivateLogicType.WithCurrentSceneSource);
            }
            finally
            {
                _oldActiveSceneSource = active_scene_source;
            }


            // Picks one matching preset for the source's device and records it, so the next call
            // for the same source avoids repeating it.
            void FireDevicesPresetsRequestIfNeeded(SceneSourceConfig source, DevicePresetActivateLogicType logic_type)
            {
                if (source is null) return;


                // The last-preset map is keyed by the scene source Id, while the request itself
                // goes to source.DeviceId.
                var device_id = source.Id;
                var last_preset_id = _deviceLastPreset.ContainsKey(device_id) ? _deviceLastPreset[device_id] : -1;

                var source_fire_presets = source.DevicePresets.Where(x => x.ActivateLogicType == logic_type).ToList();

                // Sources without a device, or with no presets for this phase, fire nothing.
                if (!source.DeviceId.HasValue || source_fire_presets.Count == 0) return;


                if (TryFireDevicePreset(last_preset_id, source.DeviceId.Value, source_fire_presets, out var fired_preset_id))
                    _deviceLastPreset[device_id] = fired_preset_id;
            }

            // Excludes the last fired preset, then picks one at random. With presets {4, 7} and
            // last 4, preset 7 is chosen; with only {4} and last 4, nothing fires and false is
            // returned.
            bool TryFireDevicePreset(int last_preset_id, int device_id, List<DevicePreset> source_presets, out int fired_preset_id)
            {
                fired_preset_id = -1;

                var preset = source_presets
                    .Where(x => x.PresetId != last_preset_id)
                    .ToList()
                    .GetRandomOrDefault(_random);
                if (preset is null) return false;

                EventManager.FireEvent(new DeviceSetPresetEvent(this, LocalEventType.Request, Guid.NewGuid(), device_id, preset.PresetId));
                fired_preset_id = preset.PresetId;

                return true;
            }
        }

        /// <summary>
        /// Maps a property-change request onto a mode setter or a mixer request; any exception,
        /// such as a failed bool cast, is logged and answered with Failed.
        /// </summary>
        private void OnSceneStateChangeEvent(SceneStateChangeEvent evt)
        {
            if (evt.Type != LocalEventType.Request)
                return;

            try
            {
                switch (evt.PropName)
                {
                    // Record and stream modes are not written to State here; OnSetRecMode and
                    // OnSetStreamMode do that once the mixer reports Done, and they send the
                    // reply.
                    case "RecordEnabled":
                    {
                        var mode = (bool)evt.Value;
                        var event_params = TryBuildSetModeParams(mode);
                        if (event_params is null)
                        {
                            EventManager.FireEvent(new SceneStateChangeEvent(this, LocalEventType.Failed, evt.Guid, evt.PropName, evt.Value));
                            break;
                        }

                        EventManager.FireEvent(new MixerActionEvent(this, LocalEventType.Request, evt.Guid, MixerActionType.SetRecMode, event_params));
                        break;
                    }
                    case "StreamEnabled":
                    {
                        var mode = (bool)evt.Value;
                        var event_params = TryBuildSetModeParams(mode);
                        if (event_params is null)
                        {
                            EventManager.FireEvent(new SceneStateChangeEvent(this, LocalEventType.Failed, evt.Guid, evt.PropName, evt.Value));
                            break;
                        }

                        EventManager.FireEvent(new MixerActionEvent(this, LocalEventType.Request, evt.Guid, MixerActionType.SetStreamMode, event_params));
                        break;
                    }
                    // For the remaining properties the setter runs and a reply goes out at once; a
                    // non-bool value yields false and so a failed reply.
                    case "ShowGraphicsMode":
                    {
                        var result = evt.Value switch
                        {
                            bool mode => SetShowGraphicsMode(mode, evt.Guid),
                            _ => false
                        };

                        EventManager.FireEvent(new SceneStateChangeEvent(this, result.ToEventType(), evt.Guid, evt.PropName, evt.Value));
                        break;
                    }
                    case "ShowLowerThirdMode":
                    {
                        var result = evt.Value switch
                        {
                            bool mode => SetShowLowerThirdMode(mode),
                            _ => false
                        };

                        EventManager.FireEvent(new SceneStateChangeEvent(this, result.ToEventType(), evt.Guid, evt.PropName, evt.Value));
                        break;
                    }
                    case "AutoMode":
                    {
                        var result = evt.Value switch
                        {
                            bool mode => SetAutoMode(mode),
                            _ => false
                        };

                        EventManager.FireEvent(new SceneStateChangeEvent(this, result.ToEventType(), evt.Guid, evt.PropName, evt.Value));
                        break;
                    }
                    case "EmergencyMode":
                    {
                        var result = evt.Value switch
                        {
                            bool mode => SetEmergencyMode(mode),
                            _ => false
                        };

                        EventManager.FireEvent(new SceneStateChangeEvent(this, result.ToEventType(), evt.Guid, evt.PropName, evt.Value));
                        break;
                    }
                    case "PodCastEnabled":
                    {
                        var result = evt.Value switch
                        {
                            bool mode => SetPodCastMode(mode),
                            _ => false
                        };

                        EventManager.FireEvent(new SceneStateChangeEvent(this, result.ToEventType(), evt.Guid, evt.PropName, evt.Value));
                        break;
                    }

                    // Unknown property names are answered with Failed rather than ignored, so the
                    // requester always gets a reply.
                    default:
                        EventManager.FireEvent(new SceneStateChangeEvent(this, LocalEventType.Failed, evt.Guid, evt.PropName, evt.Value));
                        break;
                }
            }
            catch (Exception e)
            {
                PluginLog.LogException(e);
                EventManager.FireEvent(new SceneStateChangeEvent(this, LocalEventType.Failed, evt.Guid, evt.PropName, evt.Value));
            }
        }
        
        /// <summary>
        /// Returns false when the subclass cannot build parameters. Otherwise State takes the mode
        /// from the built params, and the mixer is told only outside emergency mode.
        /// </summary>
        protected bool SetShowGraphicsMode(bool mode, Guid? event_guid = null)
        {
            var event_params = TryBuildSceneGraphicsEventParams(mode);
            if (event_params is null) return false;

            State.ShowGraphicsMode = event_params.Mode;

            if (State.EmergencyMode) return true;

            EventManager.FireEvent(new MixerActionEvent(this, LocalEventType.Request, event_guid ?? Guid.NewGuid(), MixerActionType.SetSceneGraphics, event_params));
            return true;
        }

        /// <summary>
        /// Only updates State; AutoModeManagerOnPlayLowerThird reads this flag before playing
        /// anything.
        /// </summary>
        protected bool SetShowLowerThirdMode(bool mode)
        {
            State.ShowLowerThirdMode = mode;
            return true;
        }

        protected bool SetPodCastMode(bool mode)
        {
            State.PodCastEnabled = mode;
            return true;
        }

        /// <summary>
        /// State and the manager are changed together, so OnSceneActionEvent's AutoMode check and
        /// the manager's own behaviour stay in step.
        /// </summary>
        protected bool SetAutoMode(bool mode)
        {
            State.AutoMode = mode;
            AutoModeManager.SetAutoModeState(mode);
            return true;
        }

        /// <summary>
        /// Setting the current value again is a no-op that still reports success.
        /// </summary>
        protected bool SetEmergencyMode(bool mode, Guid? event_guid = null)
        {
            if (State.EmergencyMode == mode) return true;

            var guid = event_guid ?? Guid.NewGuid();
            State.EmergencyMode = mode;
            
            // Turning emergency mode on sends the subclass's emergency parameters to the mixer;
            // turning it off restores the active source and, if enabled, the scene graphics that
            // were held back while it was on.
            if (mode)
            {
                var event_params = TryBuildEmergencyModeEventParams();
                var event_to_fire = new MixerActionEvent(this, LocalEventType.Request, guid, MixerActionType.SetEmergencyMode, event_params);
                EventManager.FireEvent(event_to_fire);
            }
            else
            {
                // The restored source goes out with the Cut/0 parameters from
                // TryBuildActiveSourceParams, not the default transition, and does not update
                // device presets.
                if (State.ActiveSourceId != null)
                {
                    var event_params = TryBuildActiveSourceParams(State.ActiveSourceId.Value);
                    if (event_params != null)
                    {
                        var event_to_fire = new MixerActionEvent(this, LocalEventType.Request, guid, MixerActionType.SetActiveSource, event_params);
                        EventManager.FireEvent(event_to_fire);
                    }
                }

                if (State.ShowGraphicsMode)
                {
                    var event_params = TryBuildSceneGraphicsEventParams(true);
                    if (event_params != null)
                    {
                        var event_to_fire = new MixerActionEvent(this, LocalEventType.Request, guid, MixerActionType.SetSceneGraphics, event_params);
                        EventManager.FireEvent(event_to_fire);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// Only Done replies are handled: each one updates State where needed and is re-announced
        /// as a scene-level event under the same Guid.
        /// </summary>
        private void OnMixerActionEvent(MixerActionEvent action_evt)
        {
            if (action_evt.Type != LocalEventType.Done)
                return;

            switch (action_evt.Action)
            {
                case MixerActionType.SetActiveSource:
                    SetActiveSource(action_evt, (SetActiveSourceParams)action_evt.EventParams);
                    return;

                case MixerActionType.GetActiveSource:
                    OnGetActiveSource(action_evt, (GetActiveSourceParams)action_evt.EventParams);
                    return;

                case MixerActionType.SetSceneGraphics:
                    OnSetSceneGraphics(action_evt, (SetSceneGraphicsParams)action_evt.EventParams);
                    return;
                case MixerActionType.SetStreamMode:
                    OnSetStreamMode(action_evt, (SetModeParams)action_evt.EventParams);
                    return;
                case MixerActionType.SetRecMode:
                    OnSetRecMode(action_evt, (SetModeParams)action_evt.EventParams);
                    return;
                default:
                    return;
            }


            // Re-announces a completed switch as a ChangeActiveSource event carrying the mixer
            // source id from the params.
            void SetActiveSource(MixerActionEvent evt, SetActiveSourceParams evt_params)
            {
                EventManager.FireEvent(new SceneActionEvent(this, evt.Type, evt.Guid, SceneRequestActionType.ChangeActiveSource, evt_params.MixerSourceId));
            }

            // Maps the mixer's active video source back to a scene source and forces it into
            // State. This is skipped in emergency mode or when no scene source uses that video
            // source.
            void OnGetActiveSource(MixerActionEvent evt, GetActiveSourceParams evt_params)
            {
                if (evt.Type != LocalEventType.Done) return;

                if (State.EmergencyMode) return;

                var source = Config.Sources.FirstOrDefault(x => x.VideoSourceId == evt_params.Result);
                if (source is null) return;

                ForceSetStateActiveSourceId(source.Id);

                EventManager.FireEvent(new SceneActionEvent(this, LocalEventType.Done, evt.Guid, SceneRequestActionType.ChangeActiveSource, State.ActiveSourceId));
            }

            // The mode is stored only on Done, and the reply under the property name
            // "ShowGraphicsMode" uses the same string that OnSceneStateChangeEvent matches on.
            void OnSetSceneGraphics(MixerActionEvent evt, SetSceneGraphicsParams evt_params)
            {
                if (evt.Type == LocalEventType.Done)
                    State.ShowGraphicsMode = evt_params.Mode;
                
                EventManager.FireEvent(new SceneStateChangeEvent(this, evt.Type, evt.Guid, "ShowGraphicsMode", evt_params.Mode));
            }

            void OnSetStreamMode(MixerActionEvent evt, SetModeParams evt_params)
            {
                if (evt.Type == LocalEventType.Done)
                    State.StreamEnabled = evt_params.Mode;
                
                EventManager.FireEvent(new SceneStateChangeEvent(this, evt.Type, evt.Guid, "StreamEnabled", evt_params.Mode));
            }

            void OnSetRecMode(MixerActionEvent evt, SetModeParams evt_params)
            {
                if (evt.Type == LocalEventType.Done)
                    State.RecordEnabled = evt_params.Mode;
                
                EventManager.FireEvent(new SceneStateChangeEvent(this, evt.Type, evt.Guid, "RecordEnabled", evt_params.Mode));
            }
        }

        /// <summary>
        /// Applies a polled mixer state: record and stream flags when the mixer reports them, then
        /// the active source unless emergency mode is on.
        /// </summary>
        private void OnGetMixerStateEvent(GetMixerStateEvent evt)
        {
            if (evt.Type != LocalEventType.Done || evt.Result == null) return;

            if (evt.Result.IsRecording != null)
                State.RecordEnabled = evt.Result.IsRecording.Value;

            if (evt.Result.IsStreaming != null)
                State.StreamEnabled = evt.Result.IsStreaming.Value;

            if (State.EmergencyMode) return;

            // Stays -1 when the mixer's active input name matches no video source, or matches one
            // that no scene source uses.
            var active_id = -1;

            var video_source_config = Config.MixerConfig.Sources.FirstOrDefault(x => x.Name == evt.Result.ActiveInputName);
            if (video_source_config != null)
            {
                var source = Config.Sources.FirstOrDefault(x => x.VideoSourceId == video_source_config.Id);
                if (source != null)
                    active_id = source.Id;
            }

            // During the 2 s window after ForceSetStateActiveSourceId, the polled value is dropped
            // so a reply sent before the switch took effect cannot revert State.
            if (!_ignoreActiveSourceIdUpdate) State.ActiveSourceId = active_id;
        }

        
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Unsubscribes first so no new events arrive, then stops the polling timer and detaches
        /// from the auto-mode manager before disposing it.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing) return;

            EventManager.Unsubscribe(this);

            _updateStateTimer.Stop();
            _updateStateTimer.Dispose();

            AutoModeManager.SourceChanged -= AutoModeManagerOnSourceChanged;
            AutoModeManager.PlayLowerThird -= AutoModeManagerOnPlayLowerThird;
            AutoModeManager.Dispose();
        }
    }
}
