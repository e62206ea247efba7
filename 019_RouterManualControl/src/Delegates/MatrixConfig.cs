using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A configuration reply or change notice of the matrix protocol.
    /// </summary>
    public delegate void MatrixConfig(IMatrixEntity matrix);
}
