namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Extended or simple editing mode.
    /// </summary>
    public enum MediaPlanMode
    {
        /// <summary>
        /// расширенный режим
        /// </summary>
        Extended,

        /// <summary>
        /// Простой режим
        /// </summary>
        Simple,

        /// <summary>
        /// The names a new plan's mode is given under (the simplified check gives Sb).
        /// </summary>
        LbAndSb = Extended,
        Sb = Simple
    }
}
