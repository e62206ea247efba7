/*
 * Gives helpers around schedule blocks and media elements: a scoped edit session, a facade over
 * the schedule manager, duration and play-state checks, block identifiers built from file paths,
 * and absolute start times. BlockEditSession begins editing in its constructor and then expects
 * one EndEdit or CancelEdit; Dispose and the finalizer cancel any edit still open. ScheduleManager
 * forwards to a static implementation that must be assigned before any call.
 */
using System;
using System.Diagnostics;
using System.Linq;

namespace Solrovan.AirSchedule
{
    public static class IScheduleBlockExtension
    {
        public static BlockType TypeOfBlock(this IScheduleBlock blk)
        {
            // Casts the raw type value without a range check, so unknown values pass through as
            // unnamed BlockType values.
            return (BlockType)blk.Type;
        }
    }

    public class BlockEditSession : IDisposable
    {
        /// <summary>
        /// True only between a successful BeginEdit and the matching EndEdit or CancelEdit; every
        /// path that ends the edit clears it.
        /// </summary>
        private bool _isEditInProgress;
        public readonly IScheduleBlock Block;
        public readonly IScheduleBlockEditable Editable;

        public bool IsEditInProgress
        {
            get { return _isEditInProgress; }
        }

        /// <summary>
        /// Commits the edit; returns false and asserts when no edit is open, including when
        /// BeginEdit returned false.
        /// </summary>
        public bool EndEdit()
        {
            if (!IsEditInProgress)
            {
                Trace.Assert(false, "Edit session is not started");
                return false;
            }
            Editable.EndEdit();
            _isEditInProgress = false;
            return true;
        }

        public void CancelEdit()
        {
            if (!IsEditInProgress)
            {
                Trace.Assert(false, "Edit session is not started");
                return;
            }
            Editable.CancelEdit();
            _isEditInProgress = false;
        }

        public BlockEditSession(IScheduleBlockEditable editable, FileEditInfo ei)
        {
            Block = editable as IScheduleBlock;
            Editable = editable;
            if (Editable == null || Block == null)
            {
                Trace.Assert(false, "Block is not editable");
                return;
            }
            // BeginEdit's result decides whether the session is live; a false result leaves it
            // inert, so Dispose then does nothing.
            _isEditInProgress = Editable.BeginEdit(ei);
        }

        public BlockEditSession(IScheduleBlock blk, FileEditInfo ei)
        {
            Block = blk;
            Editable = blk as IScheduleBlockEditable;
            if (Editable == null || Block == null)
            {
                Trace.Assert(false, "Block is not editable");
                return;
            }
            _isEditInProgress = Editable.BeginEdit(ei);
        }

        /// <summary>
        /// Acts only for sessions that were neither ended nor disposed: it cancels the edit and
        /// asserts. After EndEdit or Dispose the flag is false, so it does nothing.
        /// </summary>
        ~BlockEditSession()
        {
            if (_isEditInProgress)
            {
                CancelEdit();
                Trace.Assert(false, "The edit session was not released.");
            }
        }

        /// <summary>
        /// Disposing without EndEdit discards the changes, so a using block must call EndEdit to
        /// keep them.
        /// </summary>
        public void Dispose()
        {
            if (_isEditInProgress)
                CancelEdit();
        }
    }

    public static class IScheduleBlockEditableExtension
    {
        public static BlockEditSession BeginEditSession(this IScheduleBlock blk, FileEditInfo info)
        {
            return new BlockEditSession(blk, info);
        }

        public static BlockEditSession BeginEditSession(this IScheduleBlockEditable blk, FileEditInfo info)
        {
            return new BlockEditSession(blk, info);
        }
    }

    public static class IScheduleManagerExtension
    {
        /// <summary>
        /// Matches the name exactly and case-sensitively, returning the first match or null.
        /// </summary>
        public static IScheduleFolder GetScheduleFolderByName(this IScheduleManager mngr, string name, bool user_available = false)
        {
            return mngr.GetScheduleFolders(user_available).FirstOrDefault(x => x.Name == name);
        }
    }

    public static class ScheduleManager
    {
        internal static IScheduleManager Implementation;

        public static IScheduleFolder[] GetScheduleFolders(bool only_user_available)
        {
            return Implementation.GetScheduleFolders(only_user_available);
        }

        public static IScheduleFolder GetDefaultSchedule()
        {
            return Implementation.GetDefaultSchedule();
        }

        public static IScheduleFolder GetScheduleFolder(string schedule_folder)
        {
            return Implementation.GetScheduleFolder(schedule_folder);
        }
    }

    public static class MediaItemExt
    {
        /// <summary>
        /// Without a sampling frequency PlanSize is taken as milliseconds; otherwise Playtime is
        /// divided by the frequency, so 96000 at 48000 gives 2 seconds.
        /// </summary>
        public static TimeSpan GetDuration(this IMediaElem element)
        {
            if (element.CurrentMarkup.SamplingFrequency == 0)
                return TimeSpan.FromMilliseconds(element.PlanSize);
            return TimeSpan.FromSeconds((double)element.CurrentMarkup.Playtime / element.CurrentMarkup.SamplingFrequency);
        }

        public static bool IsPlayed(this IMediaElem element)
        {
            // Needs both the fixed-time flag and a non-negative StartTime.
            return element.Cmd.HasFlag(TypeCmd.PLCMD_FIX_TIME) && !(element.StartTime < 0);
        }

        public static bool IsSkiped(this IMediaElem element)
        {
            return element.Cmd.HasFlag(TypeCmd.PLCMD_SKIP);
        }

        /// <summary>
        /// Turns every second separator into the first, finds the third separator from the end and
        /// returns what follows it upper-cased, that is the last three path segments. With first
        /// "\\": "C:/a/b/c/d.blk" becomes "C:\a\b\c\d.blk", then "B\C\D.BLK". With fewer than three
        /// separators the original FileName comes back unchanged and not upper-cased.
        /// </summary>
        private static string BlockId(this IScheduleBlock schedule_block, string first, string second)
        {
            var file_name = schedule_block.FileName.Replace(second, first);
            int pos = file_name.LastIndexOf(first, StringComparison.Ordinal);
            if (pos == -1)
                return schedule_block.FileName;
            pos = file_name.LastIndexOf(first, pos - 1, StringComparison.Ordinal);
            if (pos == -1)
                return schedule_block.FileName;
            pos = file_name.LastIndexOf(first, pos - 1, StringComparison.Ordinal);
            if (pos == -1)
                return schedule_block.FileName;
            return file_name.Substring(pos + 1).ToUpper();
        }

        /// <summary>
        /// Builds the identifier in backslash form.
        /// </summary>
        public static string LoudnessBlockId(this IScheduleBlock schedule_block)
        {
            return schedule_block.BlockId("\\", "/");
        }

        /// <summary>
        /// Builds the identifier in forward-slash form, so the two identifiers of one block differ
        /// only in separator.
        /// </summary>
        public static string PlayHistoryBlockId(this IScheduleBlock schedule_block)
        {
            return schedule_block.BlockId("/", "\\");
        }

        /// <summary>
        /// StartTime and blk.Time are used as millisecond offsets from midnight of sch_date. When
        /// the element hour and block hour straddle midnight the day shifts: a block at 23:50 with
        /// an element at 00:05 yields the next day at 00:05, and the reverse yields the previous
        /// day. Unplayed elements return DateTime.MinValue.
        /// </summary>
        public static DateTime GetFullStartTime(this IMediaElem el, IScheduleBlock blk, DateTime sch_date)
        {
            if (!el.IsPlayed())
                return DateTime.MinValue;

            var start = TimeSpan.FromMilliseconds(el.StartTime);
            var block_time = TimeSpan.FromMilliseconds(blk.Time);
            if (start.Hours == 0 && block_time.Hours == 23)
                return sch_date.Date + start + TimeSpan.FromDays(1);
            if (start.Hours == 23 && block_time.Hours == 0)
                return sch_date.Date + start - TimeSpan.FromDays(1);
            return sch_date.Date + start;
        }
    }

    /// <summary>
    /// Carries the operation, reason and comment handed to BeginEdit when an edit session starts.
    /// </summary>
    public class FileEditInfo
    {
        public string Operation;
        public string Reason;
        public string Comment;
    }
}
