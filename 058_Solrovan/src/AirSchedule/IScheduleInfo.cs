namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Name and folder path of a schedule (an air schedule folder of the host).
    /// </summary>
    public interface IScheduleInfo
    {
        string Name { get; }
        string Path { get; }
    }
}
