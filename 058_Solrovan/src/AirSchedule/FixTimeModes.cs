namespace Solrovan.AirSchedule
{
    /// <summary>
    /// Fixed-time mode of a block; D3API.Common.ScheduleBlockHelper maps it to one of the
    /// BF_FIX_TIME_* bits of the block flags.
    /// </summary>
    public enum FixTimeModes
    {
        FT_NONE = 0,
        FT_EVERY_HOUR = 1,
        FT_FIXED_TIME_FIXED = 2,
        FT_FIXED_TIME_INTERVAL = 3,
    }
}
