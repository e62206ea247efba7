/*
 * Tariff scale entity with an optional network and a name capped at 128 characters; each
 * ApiUser_Schedules row must name one tariff scale.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class mp_tariff_scales
    {
        public mp_tariff_scales()
        {
            this.ApiUser_Schedules = new HashSet<ApiUser_Schedules>();
        }

        public int id { get; set; }
        public Nullable<int> network_id { get; set; }
        /// <summary>
        /// No [Required] here, so a null name passes validation, unlike the names in NETWORKS and
        /// SCHEDULES.
        /// </summary>
        [StringLength(128)]
        public string name { get; set; }
    
        public virtual NETWORKS NETWORKS { get; set; }
        public virtual ICollection<ApiUser_Schedules> ApiUser_Schedules { get; set; }
    }
}
