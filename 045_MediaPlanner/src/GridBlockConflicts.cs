using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class GridBlockConflicts
    {
        public GridBlockConflicts(GridBlock block)
        {
            // TODO(045)
        }
    }
}
