/*
 * Defines a plain record of an aired schedule block and extensions on play-history rows that work
 * out when a played element stopped.
 */
using Solrovan;
using System;

namespace LoudnessComponent.TaskScheduler
{
    public class AirBlock
    {
        public int ScheduleDbId;
        public string ScheduleName;
        public string BlockId;
        public DateTime PlanStartTime;
        public DateTime PlaybackStartTime;
        public DateTime PlaybackEndTime;
    }

    public static class PH_PLAY_HISTORY_Extension
    {
        /// <summary>
        /// A row qualifies only when PlaySize and ElemInBlockId are present and BlockId is
        /// non-empty.
        /// </summary>
        public static bool IsFullStopTimeAvailable(this LoudnessComponent.Models.PH_PLAY_HISTORY el)
        {
            if (el.PlaySize == null)
                return false;

            if (el.ElemInBlockId == null)
                return false;

            if (string.IsNullOrEmpty(el.BlockId))
                return false;


            return true;
        }
        /// <summary>
        /// Stop time is PlayTime plus PlaySize read as milliseconds, so 10:00:00 plus 90000 gives
        /// 10:01:30. Rows that fail the check throw instead.
        /// </summary>
        public static DateTime GetStopTime(this LoudnessComponent.Models.PH_PLAY_HISTORY el)
        {
            if (!el.IsFullStopTimeAvailable())
                throw new DigiAssException("This record can not be used for end time calculcation");

            return el.PlayTime + TimeSpan.FromMilliseconds(el.PlaySize.Value);
        }
    }
}
