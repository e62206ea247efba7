namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Where a block was cloned from: the database block and its timestamp.
    /// </summary>
    public interface IBlockCloneInfo
    {
        bool Active { get; }
        uint DbId { get; }
        ulong DbTimestamp { get; }
        uint RepeaterCrc { get; }
    }
}
