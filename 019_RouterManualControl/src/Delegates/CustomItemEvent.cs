using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager asks to load its items, or has loaded them.
    /// </summary>
    public delegate void CustomItemEvent(ICustomItemEntity entity);
}
