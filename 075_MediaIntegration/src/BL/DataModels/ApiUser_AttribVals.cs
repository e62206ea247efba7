/*
 * Link row joining one ApiUsers row to one ATTRIB_VALS row; ModelMapper converts it to and from
 * ApiUserCategory.
 */
using Solrovan;

namespace MediaIntegration.BL.DataModels
{
    public class ApiUser_AttribVals
    {
        public int id { get; set; }
        public int apiUserId { get; set; }
        public int attribValsId { get; set; }
        public virtual ApiUsers apiUser { get; set; }
        public virtual ATTRIB_VALS attribVals { get; set; }
    }
}
