/*
 * Plain data entity with an integer id, a name, the vers and veri fields and an optional AddDate
 * timestamp; it has no logic of its own.
 */
namespace LoudnessComponent.Models
{
    using System;
    
    public partial class components
    {
        public virtual int id { get; set; }
        public virtual string name { get; set; }
        public virtual string vers { get; set; }
        public virtual Nullable<int> veri { get; set; }
        public virtual Nullable<System.DateTime> AddDate { get; set; }
    }
}
