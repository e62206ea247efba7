using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager asks to remove several items.
    /// </summary>
    public delegate void UpdateCustomEvents(List<ICustomItem> items);
}
