using System;
using System.Collections.Generic;

namespace MediaPlanner
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public static class GridBlockConflictIcon
    {
    }
}
