using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// Whether the routing a button stands for is the matrix's current routing.
    /// </summary>
    public delegate void CommutationEvent(IButtonData item, bool stateEquals);
}
