namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Вид применения скидки
    /// </summary>
    public enum DiscountApplyType
    {
        /// <summary>
        /// Скидка
        /// </summary>
        Discount,

        /// <summary>
        /// Наценка
        /// </summary>
        Margin,

        /// <summary>
        /// Скидка не указано
        /// </summary>
        None,

        /// <summary>
        /// The discount, subtracted, as the cost calculation names it.
        /// </summary>
        Rebate = Discount
    }
}
