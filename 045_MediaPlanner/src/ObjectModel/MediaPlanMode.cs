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
        /// The simple mode (the plan's spots only).
        /// </summary>
        Sb = Simple,

        /// <summary>
        /// The extended mode (the plan's spots and the grid's blocks).
        /// </summary>
        LbAndSb = Extended
    }
}
