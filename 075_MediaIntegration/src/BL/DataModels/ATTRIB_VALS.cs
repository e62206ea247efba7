/*
 * Row-shaped data class for a named value with a MediaType and an attr_id. ModelMapper turns it
 * into a PhCategory and reaches it from ApiUsers either directly or through ApiUser_AttribVals
 * link rows.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Solrovan;

namespace MediaIntegration.BL.DataModels
{
    public class ATTRIB_VALS
    {
        public ATTRIB_VALS()
        {
            ApiUser_AttribVals = new HashSet<ApiUser_AttribVals>();
        }

        public int id { get; set; }
        [Required]
        [StringLength(260)]
        public string Name { get; set; }
        public MediaType Type { get; set; }
        public int attr_id { get; set; }

        public virtual ICollection<ApiUsers> ApiUsers { get; set; }
        public virtual ICollection<ApiUser_AttribVals> ApiUser_AttribVals { get; set; }
    }
}
