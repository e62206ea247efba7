using System;
using System.Collections.Generic;
using SourceGrid;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class MultiSelection
    {
        public MultiSelection(Grid grid)
        {
            // TODO(045)
        }
    }
}
