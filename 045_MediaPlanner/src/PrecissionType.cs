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
        BankingPrecission
    }
}
