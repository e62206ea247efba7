using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class RegionItem
    {
        public RegionItem(int networkId, string name)
        {
            // TODO(045)
        }
    }
}
