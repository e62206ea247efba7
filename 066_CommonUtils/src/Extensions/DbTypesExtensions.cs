/*
 * Converts byte-array timestamps to and from ulong in the reverse of BitConverter's byte order,
 * and renders a DateTime as a single-quoted literal down to milliseconds.
 */
using System;
using System.Linq;

namespace CommonUtils.Extensions {
    public static class DbTypesExtensions {

        public static ulong TimeStampToULong(this byte[] time_stamp) {
            try {
                return BitConverter.ToUInt64(time_stamp.Reverse().ToArray(), 0);
            } catch (Exception) {
                return 0;
            }
        }

        public static byte[] TimeStampToByteArray(this ulong time_stamp) {
            return BitConverter.GetBytes(time_stamp).Reverse().ToArray();
        }

        public static string ToStringSqlFormat(this DateTime date_time) {
            return string.Format("'{0:yyyy-MM-dd HH:mm:ss.fff}'", date_time);
        }

    }
}
