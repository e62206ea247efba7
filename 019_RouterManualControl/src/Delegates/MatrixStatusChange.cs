using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A matrix control's status changed.
    /// </summary>
    public delegate void MatrixStatusChange(IMatrixStatus status);
}
