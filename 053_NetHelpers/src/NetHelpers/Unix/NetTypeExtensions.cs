/*
 * Rounds dt plus min_time up to a multiple of d; 10:07 with d of five minutes gives 10:10.
 */
using System;

namespace NetHelpers.Unix
{
    public static class NetTypeExtensions
    {
        public static DateTime RoundUp(this DateTime dt, TimeSpan d, TimeSpan min_time)
        {
            return new DateTime(((dt.Ticks + d.Ticks + min_time.Ticks - 1) / d.Ticks) * d.Ticks);
        }
    }
}
