using System;
using System.Collections.Generic;

namespace MediaPlanner
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class LockEditor
    {
        public LockEditor(MediaPlannerControl component, string name)
        {
            // TODO(045)
        }
    }
}
