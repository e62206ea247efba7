using System;
namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Класс представляет инкапсуляцию значения скидки
    /// </summary>
    public class DiscountValue : BusinessEntity, ICloneable
    {
        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public DiscountValue()
        {
            IsCollectable = false;
            // The Id constructor skips these defaults, so DiscountCombinationType is left at its
            // enum's zero value there.
            MinValue = MaxValue = DefaultValue = 0;
            DiscountCombinationType = DiscountCombinationType.Addition;
        }

        /// <summary>
        /// Инициализирует экземпляр класса с указанным идентификатором
        /// </summary>
        /// <param name="id">Идентификатор</param>
        public DiscountValue(int id)
            : base(id)
        {
        }

        /// <summary>
        /// Тарифная шкала
        /// </summary>
        public TariffScale TariffScale { get; set; }
        /// <summary>
        /// Имя значения скидки
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Стратегия применения скидки
        /// </summary>
        public DiscountApplyMethod ApplyMethod { get; set; }
        /// <summary>
        /// Значение скидки по умолчанию
        /// </summary>
        public double DefaultValue { get; set; }
        /// <summary>
        /// Минимально возможное значение скидки
        /// </summary>
        public double MinValue { get; set; }
        /// <summary>
        /// Максимально возможной значение скидки
        /// </summary>
        public double MaxValue { get; set; }
        /// <summary>
        /// Идентификатор типа скидки
        /// </summary>
        public int TypeId { get; set; }

        /// <summary>
        /// Тип скидки
        /// </summary>
        public DiscountType Type { get; set; }

        /// <summary>
        /// Способ комбинирования скидки значением
        /// </summary>
        public DiscountCombinationType DiscountCombinationType { get; set; }

		/// <summary>
		/// Устаревшая алгоритмическая часть расчету скидок
		/// </summary>
	    public bool UseInMaxDiscountCalculation { get; set; }

        /// <summary>
        /// Whether the value is collectable; a new value is not.
        /// </summary>
        public bool IsCollectable { get; set; }

        #region ICloneable Members
        /// <summary>
        /// Создает копию данного значения скидки
        /// </summary>
        /// <returns>Копия значения скидки</returns>
        public object Clone()
        {
            // Id and TypeId are not copied, so the clone has Id -1 and counts as new. TariffScale
            // and Type are shared by reference.
            var dv = new DiscountValue
            {
                ApplyMethod = ApplyMethod,
                DefaultValue = DefaultValue,
                MaxValue = MaxValue,
                MinValue = MinValue,
                Name = Name,
                TariffScale = TariffScale,
                Type = Type,
				DiscountCombinationType = DiscountCombinationType,
				UseInMaxDiscountCalculation = UseInMaxDiscountCalculation
            };

            return dv;
        }
        #endregion
    }
}
