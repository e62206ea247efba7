using System;

namespace Solrovan.AirSchedule
{
    /// <summary>
    /// A schedule folder, holding one schedule a day. The caller owns an opened schedule and must
    /// dispose it.
    /// </summary>
    public interface IScheduleFolder : IScheduleInfo
    {
        ISchedule OpenSchedule(DateTime date);
        ISchedule OpenScheduleExclusive(DateTime date);
        /// <summary>
        /// Asks the host to open the coming days' schedules ahead of time.
        /// </summary>
        void AskOpenAhead();
    }
}
