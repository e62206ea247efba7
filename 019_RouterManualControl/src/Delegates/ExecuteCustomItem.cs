using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager asks to execute an item (preset, macro).
    /// </summary>
    public delegate void ExecuteCustomItem(ICustomItem item);
}
