/*
 * Listens for player playback status notifications and raises PlayerDataChanged only when the
 * player's state has changed. OnEvent drops events from any other sender and posts the rest, each
 * with a started stopwatch, to an ActionBlock. The ActionBlock parses them off the caller's
 * thread, one at a time and in arrival order. AnalyzePlayerData builds a PlayerState, compares it
 * with the cached one and swaps it in under a lock. It then fills the new state from the schedule
 * and passes it, with the stopwatch, to the handlers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks.Dataflow;
using CommonUtils.Collections;
using Solrovan;
using Solrovan.Events;
using VisualRadioPlugin.BL.Components.Common;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.ModelExtensions;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;
using VisualRadioPlugin.Utils;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer {
    public class PlayerDataChangedArgs {
        public Stopwatch DelaySw { get; }
        public PlayerState PlayerState { get; }

        public PlayerDataChangedArgs(Stopwatch delay_sw, PlayerState player_state) {
            DelaySw = delay_sw;
            PlayerState = player_state;
        }
    }

    public class NotifyPlayerDjinSubscriber : IDjinSubscriber, IDisposable {
        private readonly ConfigRepository _configRepository;

        private readonly object _playerStateCompareLock = new object();
        private volatile PlayerState _playerState;

        public event EventHandler<PlayerDataChangedArgs> PlayerDataChanged;

        private readonly ActionBlock<(IEvent evt, Stopwatch sw)> _incomeEventActionBlock;

        public NotifyPlayerDjinSubscriber(ConfigRepository config_repository) {
            _configRepository = config_repository;
            _incomeEventActionBlock = new ActionBlock<(IEvent evt, Stopwatch sw)>(AnalyzePlayerData);
        }

        /// <summary>
        /// This is null when no config is cached; OnEvent then passes only events whose Sender is
        /// also null.
        /// </summary>
        public string Sender => _configRepository.CachedConfig?.PlayerId;

        public void Subscribe(IEventServerConnection connection) {
            connection.Subscribe("PLAYER_PLAYBACK_STATUS", "NOTIFY", "");
        }

        public void OnEvent(IEvent evt) {
            if (evt.Sender != Sender) return;

            _incomeEventActionBlock.Post((evt, Stopwatch.StartNew()));
        }

        private void AnalyzePlayerData((IEvent evt, Stopwatch sw) args) {
            try {
                var progress_node = args.evt.FindNode("PROGRESS");
                if (progress_node == null) return;

                // ELEMS gives the number of ELEM_i child nodes. A missing node, or one that
                // PlayerElem.TryBuild rejects, is skipped, so the list can be shorter than this
                // count.
                var elem_arrays_size = Convert.ToInt32(progress_node.GetValue("ELEMS"));
                var player_elems = new List<PlayerElem>();
                for (var i = 0; i < elem_arrays_size; i++) {
                    var elem_node = progress_node.FindNode($"ELEM_{i}");
                    if (elem_node != null && PlayerElem.TryBuild(elem_node, out var player_elem)) {
                        player_elems.Add(player_elem);
                    }
                }

                var playing_elems = player_elems.Where(x => x.IsPlaying()).ToList();
                // Only the first non-playing element, in event order, becomes the next element; it
                // is null when every element is playing.
                var next_elems = player_elems.FirstOrDefault(x => !x.IsPlaying());
                var player_state = new PlayerState(playing_elems, next_elems);

                lock (_playerStateCompareLock) {
                    // A repeated snapshot stops processing here, so nothing is raised for it. The
                    // first snapshot always counts as a change, because the comparer treats the
                    // initial null as different.
                    var are_equals = PlayerState.Comparer.Equals(_playerState, player_state);
                    if (are_equals) return;

                    _playerState = player_state;
                }

                player_state.UpdateStateFromSchedule();

                PlayerDataChanged?.Invoke(this, new PlayerDataChangedArgs(args.sw, player_state));
            } catch (Exception ex) {
                // Parse and handler exceptions are logged and swallowed, so the ActionBlock keeps
                // processing later events instead of faulting.
                PluginLog.LogException(ex);
            }
        }

        public void Dispose() {
        }
    }
}
