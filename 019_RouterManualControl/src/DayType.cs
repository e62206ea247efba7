using System;

namespace RouterManualControl
{
    /// <summary>
    /// Week days a schedule template is active on; stored as a number ("WeekDays").
    /// </summary>
    [Flags]
    public enum DayType
    {
        None = 0,
        Monday = 0x01,
        Tuesday = 0x02,
        Wednesday = 0x04,
        Thursday = 0x08,
        Friday = 0x10,
        Saturday = 0x20,
        Sunday = 0x40,
    }
}
