using System;
using System.Drawing;

namespace RouterManualControl
{
    /// <summary>
    /// Title appearance of one indicator, used instead of the group's when it overrides it.
    /// </summary>
    public interface IIndicatorSettings : ICloneable
    {
        Color TextColor { get; set; }
        Font TextFont { get; set; }
        bool OverrideCmnSettings { get; set; }
    }
}
