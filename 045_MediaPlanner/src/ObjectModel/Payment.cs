using System;
using System.Collections.Generic;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// A payment against an account (a row of the payments table).
    /// </summary>
    public class Payment : BusinessEntity
    {
        public Payment(int id)
            : base(id)
        {
        }

        public Account Account { get; set; }

        public DateTime PaymentDate { get; set; }

        public decimal Price { get; set; }

        public string OrderNumber { get; set; }

        public bool Barter { get; set; }
    }
}
