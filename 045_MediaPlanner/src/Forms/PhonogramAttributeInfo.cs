using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Forms
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class PhonogramAttributeInfo
    {
        public PhonogramAttributeInfo(PhonogramAttribute attribute)
        {
            // TODO(045)
        }
    }
}
