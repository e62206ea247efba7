using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A list of stored values the matrix sent, with the reply context of its request (null for a notice).
    /// </summary>
    public delegate void CustomItemReplyEventEx(object reply, ICustomItemEntity entity);
}
