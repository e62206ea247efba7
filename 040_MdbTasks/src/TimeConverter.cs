namespace MdbTasks
{
    /// <summary>
    /// A task's delays: seconds as whole days and the hours left over, and back.
    /// </summary>
    public static class TimeConverter
    {
        private const ulong SecondsPerHour = 3600;
        private const ulong SecondsPerDay = 24 * SecondsPerHour;

        public static int SecondsToDays(ulong seconds)
        {
            return (int)(seconds / SecondsPerDay);
        }

        /// <summary>
        /// The hours beyond the whole days (0-23).
        /// </summary>
        public static int SecondsToHours(ulong seconds)
        {
            return (int)(seconds % SecondsPerDay / SecondsPerHour);
        }

        public static ulong DaysHoursToSeconds(int days, int hours)
        {
            return (ulong)days * SecondsPerDay + (ulong)hours * SecondsPerHour;
        }

        public static string SecondsToText(ulong seconds)
        {
            return string.Format("{0} d {1} h", SecondsToDays(seconds), SecondsToHours(seconds));
        }
    }
}
