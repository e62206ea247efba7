/*
 * Name, duration, position and numeric identifiers of one media item, with Count as its run length
 * in weeks.
 */
namespace EltaLix
{
    public class MediaInfo
    {
        public string Name { get; set; }
        public int Duration { get; set; }
        public string Position { get; set; }
        public int LiveNumber { get; set; }
        public int PhId { get; set; }

        /// <summary>Период выхода (в неделях)</summary>
        public int Count { get; set; }
    }
}
