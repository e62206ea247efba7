using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A list of items the matrix sent (reply or notice).
    /// </summary>
    public delegate void CustomItemReplyEvent(ICustomItemEntity entity);
}
