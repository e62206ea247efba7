using System;
using System.Collections.Generic;
using Solrovan;
using MediaType = VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions.MediaType;
using VisualRadioPlugin.BL.Models.Configs.ExternalCommands.Conditions;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models
{
    /// <summary>
    /// An element of the player's PROGRESS notice (node ELEM_i: ID, BLOCK_ID, BLK_FILE_NAME,
    /// ELEM_TYPE, NAME, ARTIST, POS_S10 and SIZE_S10 in tenths of a second), with what the
    /// schedule tells of it.
    /// </summary>
    public class PlayerElem
    {
        public long ElemId { get; set; }
        public long BlkId { get; set; }
        public string BlkFileName { get; set; }
        public MediaType ElemType { get; set; }
        public string Name { get; set; }
        public string Artist { get; set; }
        public int PosS10 { get; set; }
        public int SizeS10 { get; set; }

        /// <summary>
        /// The block's type and the user attributes of block and element, where the schedule had
        /// them (UpdateStateFromSchedule).
        /// </summary>
        public ScheduleElemInfo ScheduleElemInfo { get; set; }

        public BlockInfo BlockInfo => new BlockInfo(BlkId, BlkFileName);

        /// <summary>
        /// The same element of the same block: equal ids, block and names, whatever the position.
        /// </summary>
        public static IEqualityComparer<PlayerElem> Comparer { get; } = new ElemEqualityComparer();

        /// <summary>
        /// An element has started when its position is past 0.
        /// </summary>
        public bool IsPlaying()
        {
            return PosS10 > 0;
        }

        public bool ContainsBlockAttribute(string key, string value)
        {
            return Contains(ScheduleElemInfo?.BlockUserAttribs, key, value);
        }

        public bool ContainsElemAttribute(string key, string value)
        {
            return Contains(ScheduleElemInfo?.ElemUserAttribs, key, value);
        }

        private static bool Contains(Dictionary<string, string> attribs, string key, string value)
        {
            return attribs != null && attribs.TryGetValue(key, out var found) && (found ?? "") == value;
        }

        public static bool TryBuild(IValueContainer node, out PlayerElem elem)
        {
            try
            {
                elem = new PlayerElem
                {
                    ElemId = Convert.ToInt64(node.GetValue("ID")),
                    BlkId = Convert.ToInt64(node.GetValue("BLOCK_ID")),
                    BlkFileName = Convert.ToString(node.GetValue("BLK_FILE_NAME")),
                    ElemType = (MediaType)Convert.ToInt32(node.GetValue("ELEM_TYPE")),
                    Name = Convert.ToString(node.GetValue("NAME")),
                    Artist = Convert.ToString(node.GetValue("ARTIST")),
                    PosS10 = Convert.ToInt32(node.GetValue("POS_S10")),
                    SizeS10 = Convert.ToInt32(node.GetValue("SIZE_S10"))
                };
                return true;
            }
            catch (Exception)
            {
                elem = null;
                return false;
            }
        }

        private sealed class ElemEqualityComparer : IEqualityComparer<PlayerElem>
        {
            public bool Equals(PlayerElem x, PlayerElem y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (x is null || y is null) return false;
                return x.ElemId == y.ElemId && x.BlkId == y.BlkId && x.BlkFileName == y.BlkFileName &&
                       x.ElemType == y.ElemType && x.Name == y.Name && x.Artist == y.Artist;
            }

            public int GetHashCode(PlayerElem obj)
            {
                unchecked
                {
                    return (obj.ElemId.GetHashCode() * 397) ^ obj.BlkId.GetHashCode() ^ (obj.Name?.GetHashCode() ?? 0);
                }
            }
        }
    }
}
