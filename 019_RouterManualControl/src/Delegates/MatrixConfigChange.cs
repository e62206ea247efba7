using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A matrix control got a new pin configuration.
    /// </summary>
    public delegate void MatrixConfigChange(IMatrixControl matrixCtrl);
}
