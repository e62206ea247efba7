/*
 * Pairs a schedule block with its absolute start time on the schedule date. The time is read in
 * milliseconds from the block, and instances sort by that start time.
 */
using System;
using Solrovan.AirSchedule;
using Solrovan;

namespace TSRScheduleImportPlugin
{
    class BlkInfo:IComparable<BlkInfo>
    {
        public DateTime BlkTime;
        public IScheduleBlock Block;

        /// <summary>
        /// The end is the start plus the block Size in milliseconds. For example, a 10:00:00 start
        /// with Size 90000 ends at 10:01:30.
        /// </summary>
        public DateTime BlkEndTime { get { return BlkTime + TimeSpan.FromMilliseconds(Block.Size); } }

        public BlkInfo(IScheduleBlock block, DateTime schedule_date)
        {
            Block = block;
            // Time is an offset in milliseconds from midnight of the schedule date, so 36000000
            // gives 10:00 on that day.
            BlkTime = schedule_date.Date + TimeSpan.FromMilliseconds(Block.Time);
        }

        /// <summary>
        /// Создаем информационный блок без блока в файле!
        /// </summary>
        /// <param name="full_block_time"></param>
        public BlkInfo(DateTime full_block_time)
        {
            Block = null;
            BlkTime = full_block_time;
        }

        public int CompareTo(BlkInfo other)
        {
            return BlkTime.CompareTo(other.BlkTime);
        }
    }
}
