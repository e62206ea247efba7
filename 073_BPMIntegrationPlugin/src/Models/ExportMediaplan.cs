/*
 * Groups a media plan's identifiers, title, status, date range and modify date with its lists of
 * ExportSpot and ExportDiscount entries.
 */
using System;
using System.Collections.Generic;

namespace BPMIntegrationPlugin.Models
{
    internal class ExportMediaPlan
    {
        public int MdbId { get; set; }
        public Guid CovenanteeId {get;set;}
        public string Title { get; set; }
        public int Status { get; set; }
        public DateTime BeginDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Null until assigned, like Discounts, because no constructor creates either list.
        /// </summary>
        public List<ExportSpot> Spots { get; set; }

        public List<ExportDiscount> Discounts { get; set; }

        public DateTime ModifyDate { get; set; }

    }
}
