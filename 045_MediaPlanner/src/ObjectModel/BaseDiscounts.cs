namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Основные скидки
    /// </summary>
    public enum BaseDiscounts
    {
        /// <summary>
        /// 1) Свободная позиция
        /// </summary>
        FreePositionDiscount = 1,

        /// <summary>
        /// 2) Первая позиция
        /// </summary>
        FirstPositionMarkup = 2,

        /// <summary>
        /// 3) Объемная
        /// 5) Объемная абсолютная
        /// </summary>
        AmountDiscount = 3,

        /// <summary>
        /// Сезонная скидка
        /// </summary>
        SeasonDiscount = 4,

        /// <summary>
        /// 6) Вторая позиция
        /// </summary>
        SecondPositionMarkup = 6,

        /// <summary>
        /// 7) Третья позиция
        /// </summary>
        ThirdPositionMarkup = 7,

        /// <summary>
        /// 8) Последняя позиция
        /// </summary>
        LastPositionMarkup = 8,

        /// <summary>
        /// Бонусная скидка
        /// </summary>
        BonusDiscount = 9,

        /// <summary>
        /// Скидка представителю креатива
        /// </summary>
        CovenanteeDiscount = 10,

        // The names 073's BPM export gives the discounts of the placements (Undefined: of no fixed
        // position) and the bonus spots' discount.
        Undefined = FreePositionDiscount, JingleTop = FirstPositionMarkup, JingleLastInProgramTop = SecondPositionMarkup,
        JingleOnlyInTV = ThirdPositionMarkup, JingleOnlyInBrightHous = LastPositionMarkup, ExceptAllTrailerDiscounts = BonusDiscount,

        /// <summary>
        /// Пользовательская скидка, зависит от учета объема
        /// </summary>
        CustomVolumeDiscount = 1000,

        /// <summary>
        /// Пользовательская скидка, не зависит от учета объема
        /// </summary>
        CustomSpotDiscount = 1001,

        /// <summary>
        /// The custom discounts a spot lists by id, as the cost calculation names them.
        /// </summary>
        AutoCompilationDiscount = CustomSpotDiscount
    }
}
