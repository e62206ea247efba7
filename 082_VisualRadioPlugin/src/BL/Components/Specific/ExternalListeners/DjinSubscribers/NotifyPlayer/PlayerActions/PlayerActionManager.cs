/*
 * Receives player state snapshots and handles them one at a time on a Dataflow ActionBlock, so
 * posting returns at once and snapshots never run concurrently. Each snapshot updates the
 * PlayerQueueTracker to find what changed, and the factory finds the triggered actions. Each
 * action is initialised with the element that follows it in the queue and the delay stopwatch, and
 * the batch goes to the executor with the currently playing elements.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerTrackers;
using VisualRadioPlugin.Utils;
using VisualRadioPlugin.Utils.EventManagers;
using VisualRadioPlugin.Utils.Helpers;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerActions
{
    public class PlayerActionManager : IDisposable
    {
        private readonly ConfigRepository _configRepository;
        private readonly PlayerActionExecutor _actionExecutor;
        private readonly ActionBlock<Tuple<PlayerState, Stopwatch>> _playerDataChangedQueue;
        private bool _disposed = false;

        public PlayerQueueTracker PlayerQueueTracker { get; } = new PlayerQueueTracker();

        public PlayerActionManager(ILocalEventManager event_manager, ConfigRepository config_repository)
        {
            _configRepository = config_repository;
            _actionExecutor = new PlayerActionExecutor(event_manager);
            // Exceptions are caught inside the block because an unhandled one would fault the
            // ActionBlock and stop it processing later snapshots.
            _playerDataChangedQueue = new ActionBlock<Tuple<PlayerState, Stopwatch>>(tuple =>
            {
                try
                {
                    ProcessPlayerDataChanges(tuple.Item1, tuple.Item2);
                }
                catch (Exception ex)
                {
                    PluginLog.LogException(ex);
                }
            });
        }

        public void OnPlayerDataChanged(PlayerState player_state, Stopwatch delay_sw)
        {
            // Queues the snapshot; the stopwatch travels with it unchanged and reaches each
            // action's Init.
            _playerDataChangedQueue.Post(new Tuple<PlayerState, Stopwatch>(player_state, delay_sw));
        }

        private void ProcessPlayerDataChanges(PlayerState player_state, Stopwatch delay_sw)
        {
            // Without the licence the tracker is not updated either, so queue changes seen during
            // that time are never compared.
            if (!VisualRadioPluginLicenseChecker.HasActionManagerLicense)
                return;

            var action_configs = _configRepository.CachedConfig.ExternalConditions;
            // A missing condition list also leaves the tracker untouched for this snapshot.
            if (action_configs == null)
                return;

            var player_changes = PlayerQueueTracker.UpdateStateWith(player_state);
            // ToList enumerates the lazy factory once, so Init and the executor work on the same
            // action objects.
            var action_configs_list = PlayerActionConfigFactory.FindAndBuildTriggeredActions(player_changes, action_configs).ToList();

            foreach (var action_config in action_configs_list)
            {
                // The lookup runs after UpdateStateWith, so the next element comes from the
                // updated queue.
                var next_elem = PlayerQueueTracker.FindNextElem(action_config.CurrentElem);
                action_config.Init(next_elem, delay_sw);
            }

            if (action_configs_list.Any())
                _actionExecutor.AddActions(action_configs_list, player_state.PlayingElems);
        }

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing; the executor is disposed only when
            // called through the public Dispose.
            if (_disposed)
                return;

            if (disposing)
                _actionExecutor?.Dispose();

            _disposed = true;
        }

        #endregion
    }
}
