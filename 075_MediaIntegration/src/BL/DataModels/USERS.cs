/*
 * User entity with a required Login of at most 64 characters and a required FullName of at most
 * 128, owning mp_covenantees rows through their users_id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class USERS
    {
        public USERS()
        {
            // Starts empty so covenantees can be added to a new user.
            this.mp_covenantees = new HashSet<mp_covenantees>();
        }

        public int id { get; set; }
        [Required]
        [StringLength(64)]
        public string Login { get; set; }
        [Required]
        [StringLength(128)]
        public string FullName { get; set; }
    
        public virtual ICollection<mp_covenantees> mp_covenantees { get; set; }
    }
}
