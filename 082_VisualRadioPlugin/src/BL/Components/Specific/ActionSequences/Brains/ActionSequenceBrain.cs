/*
 * Runs configured action sequences in response to local request events when the action-manager
 * license is present. A request by config id, by a supplied config, or by a hotkey fast-action
 * index is resolved to an ActionSequenceConfig and posted to a dataflow ActionBlock. Each queued
 * item is expanded into local events built from its simple actions, with player queue state filled
 * in when no parameters were given. Those events are handed to a LocalEventSequenceExecutor.
 * Executors stay in a locked list until their status reaches an end state, then they are
 * unsubscribed and disposed, and disposing the brain does the same for any still tracked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.ActionSequences.Events;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerTrackers;
using VisualRadioPlugin.BL.Components.Specific.HotKeyActions.Events;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Actions;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.EventManagers.Events;
using VisualRadioPlugin.Utils.EventManagers.Sequences;

namespace VisualRadioPlugin.BL.Components.Specific.ActionSequences.Brains
{
    public class ActionSequenceBrain : BaseEventSubscriber
    {
        private readonly ExternalListenerComponent _externalListenerComponent;

        /// <summary>
        /// With default options the ActionBlock handles one item at a time in posting order, so
        /// sequences are built and started one after another.
        /// </summary>
        private readonly ActionBlock<IncomeQueueItem> _executeEventQueue;
        private readonly ConfigRepository _configRepository;
        /// <summary>
        /// Holds the started executors that have not yet finished; the lock below guards it because
        /// the queue worker adds to it while status callbacks and Dispose remove from it.
        /// </summary>
        private readonly List<LocalEventSequenceExecutor> _eventExecutors = new List<LocalEventSequenceExecutor>();
        private readonly object _eventExecutorsLock = new object();

        public ActionSequenceBrain(ILocalEventManager event_manager, ConfigRepository config_repository, ExternalListenerComponent external_listener_component) : base(event_manager)
        {
            _externalListenerComponent = external_listener_component;
            _configRepository = config_repository;
            _executeEventQueue = new ActionBlock<IncomeQueueItem>(ExecuteActionSequence);
        }

        public override string LocalSubscriberName => nameof(ActionSequenceBrain);

        public override void OnLocalEvent(ILocalEvent incoming)
        {
            // Without the action-manager license, events of all types are ignored.
            if (!VisualRadioPluginLicenseChecker.HasActionManagerLicense)
                return;

            if (incoming is ExecuteActionSequenceEvent evt)
            {
                ProcessExecuteActionSequence(incoming, evt);
                return;
            }

            if (incoming is ExecuteSpecificActionSequenceEvent specific_sequence_event)
            {
                ProcessExecuteSpecificActionSequence(incoming, specific_sequence_event);
                return;
            }

            if (incoming is HotKeyFastActionEvent fast_action_event)
            {
                ProcessFastActionEvent(incoming, fast_action_event);
            }
        }

        private void ProcessFastActionEvent(ILocalEvent incoming, HotKeyFastActionEvent fast_action_event)
        {
            // Only Request events start a sequence; other types of the same event class are
            // ignored.
            if (incoming.Type != LocalEventType.Request)
                return;

            // FastActionIndex is 1-based and counts only sequences shown on the main screen, so
            // index 3 skips two of them and takes the third; index 0 gives Skip(-1), which skips
            // nothing.
            var hotkey_key_action_id = fast_action_event.FastActionIndex - 1;
            // With no cached config, or fewer shown sequences than the index, the result is null
            // and the hotkey does nothing.
            var config = _configRepository.CachedConfig?.ActionSequences.Where(x => x.ShowOnMainScreen).Skip(hotkey_key_action_id).FirstOrDefault();
            if (config is null)
                return;
            // Null parameters make the queue worker capture the current player state.
            _executeEventQueue.Post(new IncomeQueueItem(config, null));
        }

        private void ProcessExecuteSpecificActionSequence(ILocalEvent incoming, ExecuteSpecificActionSequenceEvent specific_sequence_event)
        {
            if (incoming.Type != LocalEventType.Request)
                return;

            // The supplied config is used as given, without a lookup in the cached configuration.
            var config = specific_sequence_event.Config;
            var action_params = specific_sequence_event.ActionParams;
            _executeEventQueue.Post(new IncomeQueueItem(config, action_params));
        }

        private void ProcessExecuteActionSequence(ILocalEvent incoming, ExecuteActionSequenceEvent evt)
        {
            if (incoming.Type != LocalEventType.Request)
            {
                return;
            }
            var id = evt.ActionConfigId;
            // An id missing from the cached config, or no cached config at all, is logged as a
            // warning and dropped.
            var config = _configRepository.CachedConfig?.ActionSequences.FirstOrDefault(x => x.Id == id);
            if (config is null)
            {
                PluginLog.LogWarning($"Failed to execute ActionSequence: config not found. Id={id}");
                return;
            }
            var action_params = evt.ActionParams;
            _executeEventQueue.Post(new IncomeQueueItem(config, action_params));
        }

        /// <summary>
        /// Exceptions are caught and logged so that one failing item does not fault the ActionBlock
        /// and stop later items.
        /// </summary>
        private void ExecuteActionSequence(IncomeQueueItem queue_item)
        {
            try
            {
                // Player state is read when the item is processed, not when it was posted.
                if (queue_item.ActionParams is null)
                {
                    queue_item.ActionParams = TryGetPlayerCurrentStateParams();
                }

                // Each simple action can expand to zero or more events; if no config is cached,
                // the resulting exception is logged by the catch below.
                var events = queue_item.Config.SimpleActions.SelectMany(x => SimpleActionEventFactory.BuildSimpleAction(x, queue_item.ActionParams, _configRepository.CachedConfig.Mixers))
                                       .ToList();
                // A sequence that yields no events gets no executor and no log entry.
                if (!events.Any())
                {
                    return;
                }

                // Param carries the config so the status handler can log the sequence's name and
                // id when it ends.
                var executor = new LocalEventSequenceExecutor(events, EventManager) { Param = queue_item.Config };
                PluginLog.LogDebug($"ActionSequence '{queue_item.Config.Name}' (id {queue_item.Config.Id}) started");
                executor.Start();
                executor.PropertyChanged += SequenceExecutorOnStatusChanges;

                // Tracking the executor lets Dispose stop it later.
                lock (_eventExecutorsLock)
                {
                    _eventExecutors.Add(executor);
                }
            }
            catch (Exception ex)
            {
                PluginLog.LogException(ex);
            }
        }

        /// <summary>
        /// Returns empty parameters when no player queue tracker is reachable; NextElem is looked
        /// up only when an element is playing.
        /// </summary>
        private ActionStateParams TryGetPlayerCurrentStateParams()
        {
            var ret = new ActionStateParams();
            var queue = _externalListenerComponent?.PlayerActionExecutor?.PlayerQueueTracker;
            if (queue is null)
                return ret;

            ret.CurrentElem = queue.GetFirstPlayingElem(); 
            if(ret.CurrentElem != null)
                ret.NextElem = queue.FindNextElem(ret.CurrentElem);

            return ret;
        }

        private void SequenceExecutorOnStatusChanges(object sender, PropertyChangedEventArgs args)
        {
            if (args.PropertyName != nameof(LocalEventSequenceExecutor.Status))
                return;

            if (!(sender is LocalEventSequenceExecutor sequence))
                return;

            // Any status other than Created, Executing or Disposed counts as the end of the
            // sequence.
            switch (sequence.Status)
            {
                case EventSequenceStatus.Created:
                case EventSequenceStatus.Executing:
                case EventSequenceStatus.Disposed:
                    return;
            }

            lock (_eventExecutorsLock)
            {
                _eventExecutors.Remove(sequence);
            }

            if(sequence.Param is ActionSequenceConfig config)
                PluginLog.LogDebug($"ActionSequence '{config.Name}' (id {config.Id}) ended with status '{sequence.Status}'");

            // Unsubscribing before Dispose stops this handler from running again for the same
            // executor.
            sequence.PropertyChanged -= SequenceExecutorOnStatusChanges;
            sequence.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Executor cleanup runs only for an explicit Dispose, not from a finalizer.
            if (!disposing)
            {
                return;
            }

            lock (_eventExecutorsLock)
            {
                // Iterating over a copy lets the tracked list be changed inside the loop.
                foreach (var event_executor in _eventExecutors.ToList())
                {
                    _eventExecutors.Remove(event_executor);
                    event_executor.PropertyChanged -= SequenceExecutorOnStatusChanges;
                    event_executor.Dispose();
                }
            }
        }

        /// <summary>
        /// Work item for the ActionBlock; ActionParams is settable so the worker can fill it in
        /// when the request carried none.
        /// </summary>
        private class IncomeQueueItem
        {
            public ActionSequenceConfig Config { get; set; }

            public ActionStateParams ActionParams { get; set; }

            public IncomeQueueItem(ActionSequenceConfig config, ActionStateParams action_params)
            {
                Config = config;
                ActionParams = action_params;
            }
        }
    }
}
