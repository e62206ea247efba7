using System;
using System.Collections.Generic;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public enum MenuItemsAvailableState
    {
        Addition,
        MultWrite,
        Read,
        Write
    }
}
