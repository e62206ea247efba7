using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A reply without error to the request with this id; returns the request's context.
    /// </summary>
    public delegate object MatrixNormalReplyEvent(string reqId);
}
