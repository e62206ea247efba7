using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// An indicator's pin became, or stopped being, the prelisten source.
    /// </summary>
    public delegate void UpdatePflEvent(bool active);
}
