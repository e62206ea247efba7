using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// An indicator got new meter values.
    /// </summary>
    public delegate void UpdateResultEvent(IIndicatorData indicator);
}
