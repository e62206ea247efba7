using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class PaymentType
    {
        public PaymentType()
        {
            // TODO(045)
        }

        public PaymentType(short paymentWay)
        {
            // TODO(045)
        }

        public PaymentType(string name, System.Drawing.Color color)
        {
            // TODO(045)
        }
    }
}
