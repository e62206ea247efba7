using System;

namespace RouterManualControl
{
    /// <summary>
    /// The time interval a schedule is asked for.
    /// </summary>
    public interface IScheduleBase
    {
        DateTime Begin { get; set; }
        DateTime End { get; set; }
    }
}
