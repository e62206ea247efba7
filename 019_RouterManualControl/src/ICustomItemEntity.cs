using System.Collections.Generic;
using MatrixTypes;
using D3API.Common.Generic;

namespace RouterManualControl
{
    /// <summary>
    /// A list of items with the kind of event it came with and extra parameters (a reply, a notice, a manager's list).
    /// </summary>
    public interface ICustomItemEntity
    {
        ThreadSafeList<ICustomItem> Items { get; set; }
        EventType EventType { get; set; }
        Dictionary<string, object> CustomParams { get; set; }
    }
}
