using System;
using System.Drawing;

namespace RouterManualControl
{
    /// <summary>
    /// Appearance and behaviour of one button.
    /// </summary>
    public interface IButtonSettings : ICloneable
    {
        Color TextColor { get; set; }
        Color ButtonColor { get; set; }
        Color HighlightColor { get; set; }
        Font TextFont { get; set; }
        bool OverrideCmnSettings { get; set; }
        bool ApproveAction { get; set; }
        ButtonType ButtonType { get; set; }
    }
}
