/*
 * Holds two small value types for player notifications. BlockInfo identifies a block by id and
 * file name and is compared by value through a static comparer. ScheduleFileInfo is built from a
 * block file name: TryBuild hands the parsing to ScheduleHelper and returns null when parsing
 * fails, so callers must check for null.
 */
using System;
using System.Collections.Generic;
using DJinUtils.D3API;

namespace VisualRadioPlugin.BL.Components.Specific.ExternalListeners.DjinSubscribers.NotifyPlayer.Models {
    public class BlockInfo {
        public long BlkId { get; }
        public string BlkFileName { get; }

        /// <summary>
        /// A value comparer for sets and dictionaries: two blocks match only when BlkId and the
        /// case-sensitive ordinal BlkFileName are both equal.
        /// </summary>
        public static IEqualityComparer<BlockInfo> Comparer { get; } =
            new BlkIdBlkFileNameEqualityComparer();

        public BlockInfo(long blk_id, string blk_file_name) {
            BlkId = blk_id;
            BlkFileName = blk_file_name;
        }

        private sealed class BlkIdBlkFileNameEqualityComparer : IEqualityComparer<BlockInfo> {
            public bool Equals(BlockInfo x, BlockInfo y) {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                // An instance of a derived type never equals a plain BlockInfo, even with the same
                // id and file name.
                if (x.GetType() != y.GetType()) return false;

                return x.BlkId == y.BlkId && x.BlkFileName == y.BlkFileName;
            }

            public int GetHashCode(BlockInfo obj) {
                unchecked {
                    // A null file name adds 0 to the hash, and unchecked lets the multiplication
                    // by 397 wrap instead of throwing in a checked build.
                    return (obj.BlkId.GetHashCode() * 397) ^ (obj.BlkFileName != null ? obj.BlkFileName.GetHashCode() : 0);
                }
            }
        }

    }



    public class ScheduleFileInfo {
        public string ScheduleFolderPath { get; set; }
        public DateTime ScheduleDate { get; set; }

        public ScheduleFileInfo(string schedule_folder_path, DateTime schedule_date) {
            ScheduleFolderPath = schedule_folder_path;
            ScheduleDate = schedule_date;
        }

        public static ScheduleFileInfo TryBuild(string blk_file_name) {
            if (!ScheduleHelper.TryParseBlockFileName(blk_file_name, out var parts, out var date)) return null;

            return new ScheduleFileInfo(parts, date);
        }
    }
}
