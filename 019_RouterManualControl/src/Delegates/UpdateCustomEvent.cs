using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A manager asks to save one item (its state says create, update or remove).
    /// </summary>
    public delegate void UpdateCustomEvent(ICustomItem item);
}
