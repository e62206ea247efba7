using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// The matrix answered for an item (value, notice or timeout).
    /// </summary>
    public delegate void ReplyEvent(ICustomItem item);
}
