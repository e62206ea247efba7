using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix host connected or disconnected.
    /// </summary>
    public delegate void MatrixEvent();
}
