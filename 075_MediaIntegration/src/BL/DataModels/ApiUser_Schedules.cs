/*
 * Link row pairing an ApiUsers row with a schedule and a tariff scale; mapping it to
 * ApiUserSchedule reads both navigation properties, so both must be loaded.
 */
namespace MediaIntegration.BL.DataModels
{
    public class ApiUser_Schedules
    {
        public int id { get; set; }
        public int apiUserId { get; set; }
        public int scheduleId { get; set; }
        public int tariffScaleId { get; set; }
        public virtual ApiUsers ApiUsers { get; set; }
        public virtual SCHEDULES SCHEDULES { get; set; }
        public virtual mp_tariff_scales mp_tariff_scales { get; set; }
    }
}
