namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Тип спота
    /// </summary>
    public enum SpotType
    {
        /// <summary>
        /// Показ сюжета
        /// </summary>
        ShowSpot = 0,

        /// <summary>
        /// Спонсирование выпусков новостей
        /// </summary>
        SponsoringSpot = 1,

        /// <summary>
        /// Врезка в блоки
        /// </summary>
        DirectInclusionSpot = 2,

        /// <summary>
        /// Пользоватейский
        /// </summary>
        CustomSpot = 3,

        /// <summary>
        /// The plain spot, as callers name the show spot.
        /// </summary>
        Spot = ShowSpot,
        Normal = ShowSpot
    }
}
