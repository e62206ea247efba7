using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The active matrix sent its pin configuration.
    /// </summary>
    public delegate void MatrixConfigReply(IMatrixControl matrixCtrl, List<MatrixPin> matrixPinItems);
}
