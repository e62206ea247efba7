using System;
using System.Globalization;
using System.IO;

namespace DJinUtils.D3API
{
    /// <summary>
    /// Helpers over the host's schedule files.
    /// </summary>
    public static class ScheduleHelper
    {
        /// <summary>
        /// A block file lies at schedule_folder\date\file: its parent folder's name is the
        /// schedule's date and the folder above it the schedule folder. For example
        /// "D:\Sched\2020-01-05\b1.blk" gives "D:\Sched" and 2020-01-05.
        /// </summary>
        public static bool TryParseBlockFileName(string blk_file_name, out string schedule_folder_path, out DateTime schedule_date)
        {
            schedule_folder_path = null;
            schedule_date = default(DateTime);
            if (string.IsNullOrEmpty(blk_file_name))
                return false;

            var parts = blk_file_name.Split('\\', '/');
            if (parts.Length < 3)
                return false;

            var date_name = parts[parts.Length - 2];
            if (!DateTime.TryParse(date_name, CultureInfo.InvariantCulture, DateTimeStyles.None, out schedule_date))
                return false;

            schedule_folder_path = string.Join("\\", parts, 0, parts.Length - 2);
            return true;
        }
    }
}
