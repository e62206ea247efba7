using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class PhonogramAttributeValue
    {
        public PhonogramAttributeValue(int id, PhonogramAttribute attribute)
        {
            // TODO(045)
        }
    }
}
