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
        Closed,

        /// <summary>
        /// The names callers give the status from which a plan has its second version (the
        /// version selector shows from Reserved on).
        /// </summary>
        Confirmed = Reserved,
        StateSigned = Reserved,
        Frozen_Released = Reserved,
        Worked = Reserved,

        /// <summary>
        /// The viewing grid lists other plans' spots above it.
        /// </summary>
        MPStatusLocked = Reserved,

        OnAir = ToAir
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
        MultiLocal,

        /// <summary>
        /// A plan of federal spots.
        /// </summary>
        Federal,

        /// <summary>
        /// A plan whose spots cannot be replaced.
        /// </summary>
        Metronew,

        Fed = Local,

        /// <summary>
        /// The names callers give a plan on one schedule; its players and profiles are linked
        /// (the card shows that page for Local only).
        /// </summary>
        SingleLocal = Local,
        Schedule = Local,
        OneSchedule = Local,
        Network = Local,
        OneLocal = Local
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
