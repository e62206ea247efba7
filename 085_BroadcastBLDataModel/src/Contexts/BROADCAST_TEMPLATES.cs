/*
 * Holds a recurring schedule rule for one broadcast: a required start_date, an open end when
 * end_date is null, a daily start time and duration, and four optional calendar selectors. The row
 * has no network column, so the converter reads the network through BROADCASTS.
 */
namespace BroadcastBL.DataModel.Contexts
{
    using System;
    
    public partial class BROADCAST_TEMPLATES
    {
        public int id { get; set; }
        public int broadcasts_id { get; set; }
        public System.DateTime start_date { get; set; }
        public Nullable<System.DateTime> end_date { get; set; }
        public System.TimeSpan start_time { get; set; }
        public System.TimeSpan duration { get; set; }
        public Nullable<int> week_day { get; set; }
        public Nullable<int> month_num { get; set; }
        public Nullable<int> month_day { get; set; }
        public Nullable<int> week { get; set; }
    
        public virtual BROADCASTS BROADCASTS { get; set; }
    }
}
