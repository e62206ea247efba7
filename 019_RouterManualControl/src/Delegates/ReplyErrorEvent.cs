using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix refused a request for an item.
    /// </summary>
    public delegate void ReplyErrorEvent(ICustomItem item, IReplyError error);
}
