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
        Simple
    }
}
