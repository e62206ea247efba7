using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// True when another matrix layout already has this layout's name.
    /// </summary>
    public delegate bool CheckLayoutName(IMatrixLayoutItem layoutItem);
}
