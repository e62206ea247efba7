/*
 * Schedule entity with a required name of at most 128 characters and an optional network, plus the
 * ApiUser_Schedules rows that link it to API users.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class SCHEDULES
    {
        public SCHEDULES()
        {
            this.ApiUser_Schedules = new HashSet<ApiUser_Schedules>();
        }

        public int id { get; set; }
        [Required]
        [StringLength(128)]
        public string name { get; set; }
        /// <summary>
        /// Null when the schedule has no network; the context maps this side as optional.
        /// </summary>
        public Nullable<int> network_id { get; set; }
    
        public virtual ICollection<ApiUser_Schedules> ApiUser_Schedules { get; set; }
        public virtual NETWORKS NETWORKS { get; set; }
    }
}
