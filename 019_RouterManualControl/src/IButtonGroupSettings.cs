using System;
using System.Drawing;

namespace RouterManualControl
{
    /// <summary>
    /// Appearance shared by the buttons of a group.
    /// </summary>
    public interface IButtonGroupSettings : ICloneable
    {
        int Columns { get; set; }
        Color TextColor { get; set; }
        Color ButtonColor { get; set; }
        Font TextFont { get; set; }
    }
}
