using System;
using System.Collections.Generic;
using System.Drawing;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A payment type of media plans (a row of the payment types table: name and colour).
    /// </summary>
    public class PaymentType
    {
        public PaymentType()
        {
        }

        /// <summary>
        /// The type a media plan row names by its payment_way id, with the name and default colour
        /// of that payment way.
        /// </summary>
        public PaymentType(short paymentWay)
            : this(MediaPlannerUtils.PaymentWayToString((PaymentWay)paymentWay), MediaPlannerUtils.GetPaymentTypeDefaultColor((PaymentWay)paymentWay))
        {
            Id = paymentWay;
        }

        public PaymentType(string name, Color color)
        {
            Name = name;
            Color = color;
        }

        public short Id { get; set; }

        public string Name { get; set; }

        public Color Color { get; set; }
    }
}
