using System;
using System.Drawing;

namespace RouterManualControl
{
    /// <summary>
    /// Title appearance shared by the indicators of a group.
    /// </summary>
    public interface IIndicatorGroupSettings : ICloneable
    {
        Color TextColor { get; set; }
        Font TextFont { get; set; }
    }
}
