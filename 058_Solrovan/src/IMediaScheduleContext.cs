using Solrovan.AirSchedule;

namespace Solrovan
{
    /// <summary>
    /// The block, schedule and folder a media item was taken from (target of actions on a
    /// schedule element). ContextSchedule is null without a folder.
    /// </summary>
    public interface IMediaScheduleContext
    {
        IScheduleBlock ContextBlock { get; }
        ISchedule ContextSchedule { get; }
        IScheduleFolder ContextScheduleFolder { get; }
    }
}
