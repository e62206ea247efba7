using D23API.Broadcasts.Models;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Рекламно выходная грань
    /// </summary>
    public class BaseCost : BusinessEntity
    {
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public BaseCost()
        {
            // Only the parameterless constructor sets these defaults; the Id constructor leaves
            // ShowType null and TariffType at its zero value.
            ShowType = SpotShowTypes.DefaultSpotShowTypes[0];
            TariffType = TariffScaleType.PerSecond;
        }
        /// <summary>
        ///  Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификтор</param>
        public BaseCost(int id)
            : base(id)
        {}

        /// <summary>
        /// Тарифная шкала
        /// </summary>
        public TariffScale TariffScale { get; set; }
        /// <summary>
        /// День
        /// </summary>
        public Day Day { get; set; }
        /// <summary>
        /// Час 
        /// </summary>
        public short Hour { get; set; }
        /// <summary>
        /// Стоимость
        /// </summary>
        public decimal Cost { get; set; }
        /// <summary>
        /// Тип показа
        /// </summary>
        public SpotShowType ShowType { get; set; }
        /// <summary>
        /// Тип тарификации
        /// </summary>
        public TariffScaleType TariffType { get; set; }
        /// <summary>
        /// Длительность блоков
        /// </summary>
        public int SpotDuration { get; set; }
        /// <summary>
        /// Эфирный рекламный блок объекта
        /// </summary>
        public IBroadcast Broadcast { get; set; }
    }
}
