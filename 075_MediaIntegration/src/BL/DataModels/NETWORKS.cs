/*
 * Network entity with an id and a required name of at most 64 characters; SCHEDULES and
 * mp_tariff_scales rows refer to it through their nullable network_id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class NETWORKS
    {
        public NETWORKS()
        {
            // Both collections start empty so related rows can be added at once.
            this.SCHEDULES = new HashSet<SCHEDULES>();
            this.mp_tariff_scales = new HashSet<mp_tariff_scales>();
        }

        public int id { get; set; }
        [Required]
        [StringLength(64)]
        public string name { get; set; }
    
        public virtual ICollection<SCHEDULES> SCHEDULES { get; set; }
        public virtual ICollection<mp_tariff_scales> mp_tariff_scales { get; set; }
    }
}
