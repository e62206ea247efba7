using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class OperationType
    {
        public OperationType(string name)
        {
            // TODO(045)
        }

        public OperationType(MediaPlanner.Utilities.ShortCutType shortCut)
        {
            // TODO(045)
        }
    }
}
