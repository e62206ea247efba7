using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The result of an asynchronous request (SuccessResult or ErrorResult).
    /// </summary>
    public delegate void AcyncResultEvent(object result);
}
