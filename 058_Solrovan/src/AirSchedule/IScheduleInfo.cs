namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Name, folder path and database id of a schedule (an air schedule folder of the host).
    /// </summary>
    public interface IScheduleInfo
    {
        string Name { get; }
        string Path { get; }
        uint DbId { get; }
        /// <summary>
        /// Advanced settings of the schedule (e.g. its "video_channel" node); may be null.
        /// </summary>
        IValueContainer AdvancedNode { get; }
    }
}
