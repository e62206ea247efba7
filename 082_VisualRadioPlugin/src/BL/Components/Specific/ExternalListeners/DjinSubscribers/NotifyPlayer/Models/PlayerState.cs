/*
 * Describes one snapshot of the player: the elements now playing and the next element. Its
 * comparer lets the subscriber tell whether a new snapshot differs from the last one.
 * ScheduleElemInfo carries a block media type and two string attribute maps, one for the block and
 * one for the element.
 */
using System;
using System.Collections.Generic;
using CommonUtils.Collections;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models {
    public class PlayerState {
        public IReadOnlyList<PlayerElem> PlayingElems { get; }

        public PlayerElem NextElem { get; set; }

        public static IEqualityComparer<PlayerState> Comparer { get; } =
            new PlayingElemsNextElemEqualityComparer();

        public PlayerState(IReadOnlyList<PlayerElem> playing_elems, PlayerElem next_elem) {
            PlayingElems = playing_elems;
            NextElem = next_elem;
        }

        private sealed class PlayingElemsNextElemEqualityComparer : IEqualityComparer<PlayerState> {
            public bool Equals(PlayerState x, PlayerState y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;

                // Compares the playing lists element by element, and then the next elements, both
                // with PlayerElem.Comparer. Two snapshots parsed from separate events can
                // therefore match even though they share no instances.
                return x.PlayingElems.SafeSequenceEqual(y.PlayingElems, PlayerElem.Comparer) &&
                       PlayerElem.Comparer.Equals(x.NextElem, y.NextElem);
            }

            public int GetHashCode(PlayerState obj) {
                unchecked {
                    // A null list or a null next element adds 0 to the hash.
                    return ((obj.PlayingElems != null ? obj.PlayingElems.GetHashCode() : 0) * 397) ^
                           (obj.NextElem != null ? obj.NextElem.GetHashCode() : 0);
                }
            }
        }

    }

    public class ScheduleElemInfo {
        public VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions.BlockMediaType BlockType { get; set; }
        public Dictionary<string, string> BlockUserAttribs { get; set; }
        public Dictionary<string, string> ElemUserAttribs { get; set; }
    }
}
