using System;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// Meter values of one pin, and the window that asked for them.
    /// </summary>
    public interface IMeterItem : ICustomItem, IDefaultItemLoadEvent, ICloneable
    {
        MatrixPin Pin { get; set; }
        string OwnerId { get; set; }
        float Left { get; set; }
        float Right { get; set; }
    }
}
