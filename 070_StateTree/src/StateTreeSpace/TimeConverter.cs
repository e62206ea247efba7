/*
 * Converts between DateTime ticks and Windows FILETIME ticks by shifting by the tick count of the
 * FILETIME epoch. Both units are 100-nanosecond intervals, and no time zone adjustment is made.
 */
using System;

namespace StateTree.StateTreeSpace
{
    public class TimeConverter
    {
        private static DateTime startDate = new DateTime(1601, 1, 1);

        private TimeConverter()
        {
        }

        public static long FromTicksToFileTimeTicks(long ticks)
        {
            return ticks - startDate.Ticks;
        }

        public static long FromFileTimeTicksToTicks(long ticks)
        {
            return ticks + startDate.Ticks;
        }
    }
}
