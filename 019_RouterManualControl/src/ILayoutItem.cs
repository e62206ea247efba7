using System;
using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A layout of the meters window: groups of indicators and buttons.
    /// </summary>
    public interface ILayoutItem : ICustomItem, ICustomItemState, ICommonValueLocationPath, ICloneable
    {
        List<IGroup> Groups { get; set; }
    }
}
