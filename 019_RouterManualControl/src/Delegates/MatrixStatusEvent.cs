using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A status reply of the matrix protocol.
    /// </summary>
    public delegate void MatrixStatusEvent(IMatrixStatus matrixStatus);
}
