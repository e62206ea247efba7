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
        /// Ordinary rounding, halves away from zero.
        /// </summary>
        ARM = MathPrecission
    }
}
