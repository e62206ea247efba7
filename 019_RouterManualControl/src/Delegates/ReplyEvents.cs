using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix answered for several items.
    /// </summary>
    public delegate void ReplyEvents(List<ICustomItem> items);
}
