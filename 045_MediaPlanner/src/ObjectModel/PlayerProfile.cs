using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class PlayerProfile
    {
        public PlayerProfile()
        {
            // TODO(045)
        }

        public PlayerProfile(int id)
        {
            // TODO(045)
        }
    }
}
