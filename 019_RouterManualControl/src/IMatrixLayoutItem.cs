using System;
using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A filter of the pins the manual control shows, in their order.
    /// </summary>
    public interface IMatrixLayoutItem : ICustomItem, ICustomItemState, ICloneable
    {
        bool Active { get; set; }
        List<VisibleMatrixPin> VisiblePins { get; set; }
    }
}
