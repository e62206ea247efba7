/*
 * Places one clock in one grid day at hour_num; day_id and clock_id are the required foreign keys.
 */
namespace BroadcastBL.DataModel.Contexts
{
    public partial class GRID_CLOCK_POS
    {
        public int id { get; set; }
        public int day_id { get; set; }
        public int clock_id { get; set; }
        public int hour_num { get; set; }
    
        public virtual GRID_CLOCKS GRID_CLOCKS { get; set; }
        public virtual GRID_DAYS GRID_DAYS { get; set; }
    }
}
