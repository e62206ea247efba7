using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class Position
    {
        public Position()
        {
            // TODO(045)
        }

        public Position(int id)
        {
            // TODO(045)
        }
    }
}
