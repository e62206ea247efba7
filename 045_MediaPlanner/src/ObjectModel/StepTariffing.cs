using System;
using System.Collections.Generic;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс для сравнения объектов тарифной сетки
    /// </summary>
    public class StepTariffingItemComparer : IComparer<StepTariffingItem>
    {
        /// <summary>
        /// Fixed in the constructor, so one comparer always sorts by a single key.
        /// </summary>
        private SortType CurrentSortType;

        /// <summary>
        /// Инициализирует экземпляр класса с указанным типом сортировки
        /// </summary>
        /// <param name="sortType">Тип сортировки</param>
        public StepTariffingItemComparer(SortType sortType)
        {
            CurrentSortType = sortType;
        }
        /// <summary>
        /// Сравнивает два объекта тарифной сетки
        /// </summary>
        /// <param name="object1">Объект для сравнения</param>
        /// <param name="object2">Объект для сравнения</param>
        /// <returns>Индекс больше нуля, если object1 больше object2. Индекс равен нулю, если object1 равен object2. Индекс меньше нуля, если object1 меньше object2.</returns>
        public int Compare(StepTariffingItem object1, StepTariffingItem object2)
        {
            // A null on either side compares as equal, so nulls are left where they are rather
            // than sorted to one end.
            if (object1 == null || object2 == null)
                return 0;

            switch (CurrentSortType)
            {
                case SortType.byId:
                    // Returns zero for equal keys, so ties compare as equal in both directions.
                    return object1.Id.CompareTo(object2.Id);
                case SortType.byScaleId:
                    return object1.TariffScaleId.CompareTo(object2.TariffScaleId);
                case SortType.byMinDuration:
                    return object1.MinDuration.CompareTo(object2.MinDuration);
                case SortType.byMaxDuration:
                    return object1.MaxDuration.CompareTo(object2.MaxDuration);
                case SortType.byRatio:
                    return object1.Ratio.CompareTo(object2.Ratio);
                // An unknown sort type treats every pair as equal.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Тип сортировки
        /// </summary>
        public enum SortType
        {
            /// <summary>
            /// По идентификатору
            /// </summary>
            byId,
            /// <summary>
            /// По идентификатору тарифной шкалы
            /// </summary>
            byScaleId,
            /// <summary>
            /// По минимальной длительности ролика
            /// </summary>
            byMinDuration,
            /// <summary>
            /// По максимальной длительности ролика
            /// </summary>
            byMaxDuration,
            /// <summary>
            /// По коэффициенту
            /// </summary>
            byRatio
        }
    }
    /// <summary>
    /// Класс для представления объекта тарифной сетки
    /// </summary>
    public class StepTariffingItem : BusinessEntity
    {
        private int tariffScaleId;
        /// <summary>
        /// Durations are decimal, but IsBorder compares them against a whole-number duration.
        /// </summary>
        private decimal minDuration, maxDuration;
        private decimal ratio;

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public StepTariffingItem() { }

        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public StepTariffingItem(int id) : base(id) { }
        
        /// <summary>
        /// Идентификатор тарифной шкалы
        /// </summary>
        public int TariffScaleId
        {
            set { tariffScaleId = value; }
            get { return tariffScaleId; }
        }
        /// <summary>
        /// Минимальная длительность ролика
        /// </summary>
        public decimal MinDuration
        {
            get { return minDuration; }
            set { minDuration = value; }
        }
        /// <summary>
        /// Максимальная длительность ролика
        /// </summary>
        public decimal MaxDuration
        {
            get { return maxDuration; }
            set { maxDuration = value; }
        }
        /// <summary>
        /// Значение коэффициента
        /// </summary>
        public decimal Ratio
        {
            get
            {
                return ratio;
            }
            set
            {
                ratio = value;
            }
        }
        /// <summary>
        /// Граница ли это тарифной сетки для указанной длительности ролика
        /// </summary>
        /// <param name="phDuration">Длительность ролика</param>
        /// <returns><code>true</code> - если указанная длительность лежит внутри интервала, иначе <code>false</code></returns>
        public bool IsBorder(int phDuration)
        {
            // The interval is half-open: min is included and max is excluded. A max equal to
            // Int16.MaxValue (32767) marks an open upper end that also accepts 32767 itself.
            // Example: min 10, max 20 accepts 10 through 19, and 20 falls to the next step.
            return minDuration <= phDuration
             && (phDuration < maxDuration || maxDuration == Int16.MaxValue);
        }

        /// <summary>
        /// Создает копию объекта тарифной сетки
        /// </summary>
        /// <returns>Копию</returns>
        public StepTariffingItem CreateCopy()
        {
            // Keeps the same Id, so the copy is equal to the original under BusinessEntity
            // equality.
            StepTariffingItem copy = new StepTariffingItem(this.Id);
            copy.MinDuration = this.minDuration;
            copy.MaxDuration = this.maxDuration;
            copy.Ratio = this.ratio;
            copy.TariffScaleId = this.tariffScaleId;
            return copy;
        }
    }
}
