using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class GridBlockList : IDisposable
    {
        public GridBlockList(IEnumerable<GridBlock> blocks, DateTime date)
        {
            // TODO(045)
        }

        public void Dispose()
        {
            // TODO(045)
        }

        // TODO(045): a spot that could not be placed in a grid block of the day
        public class InvalidSpotInfo
        {
            public InvalidSpotInfo(GridBlockType blockType, DateTime spotDate, ReferenceSet<Phonogram>.ReferenceItem spot)
            {
                // TODO(045)
            }
        }
    }
}
