using System.Collections.Generic;
using System.Linq;
using VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.PlayerTrackers
{
    /// <summary>
    /// Follows the player's queue (the playing elements, then the next one) from state to state
    /// and tells which elements started: all of them, those that begin their block and those that
    /// end it; and elements already playing that only became the last of their block (overdue).
    /// </summary>
    public class PlayerQueueTracker
    {
        public class StateChanges
        {
            public IReadOnlyCollection<PlayerElem> StartedAllElems { get; set; } = new List<PlayerElem>();
            public IReadOnlyCollection<PlayerElem> StartedFirstInBlockElems { get; set; } = new List<PlayerElem>();
            public IReadOnlyCollection<PlayerElem> StartedLastInBlockElems { get; set; } = new List<PlayerElem>();
            public IReadOnlyCollection<PlayerElem> OverdueStartedLastInBlockElems { get; set; } = new List<PlayerElem>();
        }

        private readonly object _lock = new object();
        private List<PlayerElem> _queue = new List<PlayerElem>();
        private List<PlayerElem> _playing = new List<PlayerElem>();
        private List<PlayerElem> _lastInBlock = new List<PlayerElem>();

        public StateChanges UpdateStateWith(PlayerState state)
        {
            lock (_lock)
            {
                var playing = state.PlayingElems?.ToList() ?? new List<PlayerElem>();
                var queue = playing.Concat(new[] { state.NextElem }).Where(x => x != null).ToList();

                var started = playing.Where(x => !_playing.Contains(x, PlayerElem.Comparer)).ToList();
                var first_in_block = started.Where(x =>
                {
                    var before = Previous(queue, x) ?? _playing.LastOrDefault(p => !PlayerElem.Comparer.Equals(p, x));
                    return before == null || !BlockInfo.Comparer.Equals(before.BlockInfo, x.BlockInfo);
                }).ToList();
                var last_in_block = playing.Where(x =>
                {
                    var after = Next(queue, x);
                    return after == null || !BlockInfo.Comparer.Equals(after.BlockInfo, x.BlockInfo);
                }).ToList();

                var changes = new StateChanges
                {
                    StartedAllElems = started,
                    StartedFirstInBlockElems = first_in_block,
                    StartedLastInBlockElems = last_in_block.Where(x => started.Contains(x)).ToList(),
                    OverdueStartedLastInBlockElems = last_in_block
                        .Where(x => !started.Contains(x) && !_lastInBlock.Contains(x, PlayerElem.Comparer)).ToList()
                };

                _queue = queue;
                _playing = playing;
                _lastInBlock = last_in_block;
                return changes;
            }
        }

        /// <summary>
        /// The element after elem in the queue, or null.
        /// </summary>
        public PlayerElem FindNextElem(PlayerElem elem)
        {
            lock (_lock)
                return Next(_queue, elem);
        }

        public PlayerElem GetFirstPlayingElem()
        {
            lock (_lock)
                return _playing.FirstOrDefault();
        }

        private static PlayerElem Next(List<PlayerElem> queue, PlayerElem elem)
        {
            var index = queue.FindIndex(x => PlayerElem.Comparer.Equals(x, elem));
            return index < 0 || index + 1 >= queue.Count ? null : queue[index + 1];
        }

        private static PlayerElem Previous(List<PlayerElem> queue, PlayerElem elem)
        {
            var index = queue.FindIndex(x => PlayerElem.Comparer.Equals(x, elem));
            return index <= 0 ? null : queue[index - 1];
        }
    }
}
