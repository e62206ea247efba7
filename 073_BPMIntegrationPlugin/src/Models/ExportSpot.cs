/*
 * Describes one spot: air time and duration, title, region, type, decimal values before and after
 * discounts, and its own ExportDiscount list.
 */
using System;
using System.Collections.Generic;

namespace BPMIntegrationPlugin.Models
{
    internal class ExportSpot
    {
        public DateTime AirTime { get; set; }

        public string SpotTitle { get; set; }

        public string Region { get; set; }

        public Decimal ValueBeforeDiscounts { get; set; }

        public Decimal ValueAfterDiscounts { get; set; }

        public string SpotType { get; set; }

        public TimeSpan AirDuration { get; set; }

        public List<ExportDiscount> Discounts { get; set; }
    }
}
