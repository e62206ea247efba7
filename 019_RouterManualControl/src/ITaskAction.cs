using System;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// An action of a schedule template or a layout button (commutation, preset, macro).
    /// </summary>
    public interface ITaskAction : ICustomItem, IDefaultItemEvent2, ICloneable
    {
        string ActionName { get; }
        string Description { get; set; }
        TimeSpan StartTime { get; set; }
    }
}
