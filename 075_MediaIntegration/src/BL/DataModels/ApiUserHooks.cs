/*
 * Data row for one callback hook of an ApiUsers row: a URL of at most 2048 characters plus
 * free-form configuration JSON.
 */
using System.ComponentModel.DataAnnotations;

namespace MediaIntegration.BL.DataModels
{
    public class ApiUserHooks
    {
        public int id { get; set; }
        public int apiUserId { get; set; }

        [StringLength(2048)]
        public string url { get; set; }
        public string configJson { get; set; }
        public virtual ApiUsers ApiUsers { get; set; }
    }
}
