using Solrovan.AirSchedule;

namespace D3API.Common.BlockHandler
{
    /// <summary>
    /// Target of a block handler action: the schedule block it runs on and the block's file.
    /// </summary>
    public class BlockToProcess
    {
        public IScheduleBlock Block { get; set; }
        public string BlockFileName { get; set; }
    }
}
