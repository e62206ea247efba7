using System;

namespace Solrovan.DateConverter
{
    public static class DateTimeConvertion
    {
        public static long ToCTime(this DateTime dt)
        {
            // FILETIME counts 100 ns ticks since 1601; subtracting the 1970 offset and dividing by
            // 10,000,000 gives Unix seconds, e.g. 1970-01-02 UTC gives 86400. Local times are
            // converted to UTC first.
            return (dt.ToFileTimeUtc() - delta_1970_1601) / NanoToSec;
        }
        public static DateTime FromCTime(long ctime_seconds, DateTimeKind kind = DateTimeKind.Unspecified)
        {
            // No time zone conversion is applied; the seconds are added to 1970-01-01 and the
            // caller's kind is attached unchanged, e.g. 86400 gives 1970-01-02 00:00.
            return new DateTime(ctime_seconds* NanoToSec + Date_1970.Ticks, kind);
        }
        public static DateTime Date_1601 = new DateTime(1601, 1, 1);
        public static DateTime Date_1970 = new DateTime(1970, 1, 1);
        //EPOCH time delta (100 nanosec)
        public static long delta_1970_1601 = Date_1970.Ticks - Date_1601.Ticks;
        /// <summary>
        /// The unit is actually 100 ns ticks: 10,000,000 ticks make one second.
        /// </summary>
        public const long NanoToSec = 10000000L; // Nanosec to sec in Win

        /// <summary>
        /// DataTime represented as int64, from value of *.ToFileTime
        /// </summary>
        /// <param name="ticks"></param>
        /// <returns></returns>
        public static DateTime DateTimeFromInt64(long ticks)
        {
            return DateTime.FromFileTimeUtc(ticks);
        }

        /// <summary>
        /// Converts datetime to int64
        /// </summary>        
        /// <param name="date"></param>
        /// <returns></returns>
        public static long Int64FromDateTime(DateTime date)
        {
            return date.ToFileTimeUtc();
        }

    }
}
