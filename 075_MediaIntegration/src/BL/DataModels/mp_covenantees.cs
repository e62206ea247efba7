/*
 * Covenantee entity owned by one USERS row through the required users_id, with a required name of
 * at most 100 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class mp_covenantees
    {
        public int id { get; set; }
        public int users_id { get; set; }
        [Required]
        [StringLength(100)]
        public string name { get; set; }
    
        public virtual USERS USERS { get; set; }
    }
}
