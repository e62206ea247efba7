/*
 * Stored form of an integration API user, which ModelMapper converts to and from the ApiUser
 * model. Length limits apply to name (required, 128), details (1024) and apiKey (required, 256),
 * and configJson carries the serialized ApiUserConfig. Categories come from the ApiUser_AttribVals
 * link rows or, when there are none, from the single ATTRIB_VALS navigation.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MediaIntegration.BL.Models;

namespace MediaIntegration.BL.DataModels
{
    public class ApiUsers
    {
        /// <summary>
        /// All four collections start empty, so the mapper's foreach loops never meet a null
        /// collection on a freshly built row.
        /// </summary>
        public ApiUsers()
        {
            ApiUserHooks = new HashSet<ApiUserHooks>();
            ApiUser_AttribVals = new HashSet<ApiUser_AttribVals>();
            ApiUsers_PlayBlocks = new HashSet<ApiUsers_PlayBlocks>();
            ApiUser_Schedules = new HashSet<ApiUser_Schedules>();
        }

        public int id { get; set; }
        
        [Required]
        [StringLength(128)]
        public string name { get; set; }

        [StringLength(1024)]
        public string details { get; set; }
        public ApiUserType type { get; set; }

        [Required]
        [StringLength(256)]
        public string apiKey { get; set; }
        public int? networkId { get; set; }
        public int? covenanteeId { get; set; }
        public virtual mp_covenantees covenantee { get; set; }
        public string configJson { get; set; }
        public int? phCategoryId { get; set; }
        public int deleted { get; set; }
        public virtual ATTRIB_VALS ATTRIB_VALS { get; set; }
        public virtual ICollection<ApiUserHooks> ApiUserHooks { get; set; }
        public virtual ICollection<ApiUser_AttribVals> ApiUser_AttribVals { get; set; }
        public virtual ICollection<ApiUser_Schedules> ApiUser_Schedules { get; set; }
        public virtual ICollection<ApiUsers_PlayBlocks> ApiUsers_PlayBlocks { get; set; }
    }
}
