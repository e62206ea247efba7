/*
 * Link row putting one GRID_CLOCKS row on one GRID_DAYS row at the hour given by hour_num.
 */
namespace MediaIntegration.BL.DataModels
{
    public class GRID_CLOCK_POS
    {
        public int id { get; set; }
        public int day_id { get; set; }
        public int clock_id { get; set; }
        public int hour_num { get; set; }
        public byte[] stamp { get; set; }
        public virtual GRID_CLOCKS clock_ { get; set; }
        public virtual GRID_DAYS day_ { get; set; }
    }
}
