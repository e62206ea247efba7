using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// An error reply to the request with this id.
    /// </summary>
    public delegate void MatrixError(string reqId, IReplyError error);
}
