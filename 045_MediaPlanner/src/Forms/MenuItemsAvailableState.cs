using System;
using System.Collections.Generic;

namespace MediaPlanner.Forms
{
    public enum MenuItemsAvailableState
    {
        Addition,
        MultWrite,
        Read,
        Write
    }
}
