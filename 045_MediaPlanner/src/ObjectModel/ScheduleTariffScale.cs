using System;

namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Связка для обозначения принадлежности тарифных шкал к расписаниям
    /// </summary>
    [Serializable]
    public class ScheduleTariffScale : BusinessEntity, ICloneable
    {
        /// <summary>
        /// Id расписания
        /// </summary>
        public int ScheduleId { get; set; }
        /// <summary>
        /// Id шкалы 
        /// </summary>
        public int TariffScaleId { get; set; }

        /// <summary>
        /// Parameterless constructor leaves Id at -1 from the base class, so the instance counts as
        /// new until an Id is assigned.
        /// </summary>
        public ScheduleTariffScale()        
        {
        }
        /// <param name="id">Id экземпляра</param>
        public ScheduleTariffScale(int id) : base(id)
        { }


        /// <summary>
        /// Copies all three values into a fresh instance, so editing the clone leaves the original
        /// unchanged.
        /// </summary>
        public object Clone()
        {
            return new ScheduleTariffScale()
            {
                Id = Id,
                ScheduleId = ScheduleId,
                TariffScaleId = TariffScaleId
            };
        }
    }
}
