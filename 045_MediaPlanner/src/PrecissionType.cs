namespace MediaPlanner
{
    /// <summary>
    /// Rounding mode: ordinary or banker's.
    /// </summary>
    public enum PrecissionType
    {
        /// <summary>
        /// Обычная математика округления
        /// </summary>
        MathPrecission,

        /// <summary>
        /// Банковская
        /// </summary>
        BankingPrecission,

        /// <summary>
        /// Arithmetic rounding, halves away from zero, as the tariff rounding names it.
        /// </summary>
        ARM = MathPrecission
    }
}
