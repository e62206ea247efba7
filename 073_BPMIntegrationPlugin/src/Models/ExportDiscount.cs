/*
 * Holds one discount's title, type, numeric value, enabled flag, combination and region as
 * settable properties with no logic.
 */
using System;

namespace BPMIntegrationPlugin.Models
{
    internal class ExportDiscount
    {
        public string Title { get; set; }

        public string Type { get; set; }

        public double Value { get; set; }

        public bool Enabled { get; set; }

        public string Combination { get; set; }

        public string Region { get; set; }
    }
}
