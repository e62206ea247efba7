namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Статус медиаплана
    /// </summary>
    public enum MediaPlanStatus : short
    {
        /// <summary>
        /// Предварительный
        /// </summary>
        None = 1,

        /// <summary>
        /// Согласованный
        /// </summary>
        Agreed = 2,

        /// <summary>
        /// Резервированный
        /// </summary>
        Reserved,

        /// <summary>
        /// Утвержденный
        /// </summary>
        Approved,

        /// <summary>
        /// В эфире
        /// </summary>
        ToAir,

        /// <summary>
        /// Блокированный
        /// </summary>
        Blocked,

        /// <summary>
        /// Закрытый (отменен)
        /// </summary>
        Closed
    }

    /// <summary>
    /// Тип мдиаплана
    /// </summary>
    public enum MediaPlanType
    {
        /// <summary>
        /// Локальный
        /// </summary>
        Local,

        /// <summary>
        /// Мультилокальный
        /// </summary>
        MultiLocal
    }

    /// <summary>
    /// Форма оплаты (теперь тоже тип в Medium должен быть)
    /// </summary>
    public enum PaymentWay : short
    {
        /// <summary>
        /// Натура
        /// </summary>
        Barter = 0,

        /// <summary>
        /// Промо
        /// </summary>
        Promo = 1,

        /// <summary>
        /// Агентская
        /// </summary>
        Agency = 2,
        
        /// <summary>
        /// Прямая продажа
        /// </summary>
        DirectSale = 3,

        RegionalSale = 4,
    }
}
