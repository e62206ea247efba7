namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Whether a discount depends on order volume.
    /// </summary>
    public enum BaseDiscountType
    {
        /// <summary>
        /// Скидка зависит для учета объема заказа
        /// </summary>
        VolumeDiscount,

        /// <summary>
        /// Скидка не зависит от учет объема заказа
        /// </summary>
        SpotDiscount,

        // The names 052's report gives the two: common (volume) and bonus (spot) discounts.
        Cmn = VolumeDiscount, Bonus = SpotDiscount
    }
}
