using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix that is in charge changed (main, reserve, or none).
    /// </summary>
    public delegate void ChangeActiveMatrixEvent(ActiveMatrixType matrixType);
}
