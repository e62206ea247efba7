namespace MediaPlanner
{
    /// <summary>
    /// How phonograms are handled when their position becomes invalid.
    /// </summary>
    public enum PhonogramArrangeType
    {
        DoNothig,
        Delete,
        MoveNearest,
        MoveForward,

        /// <summary>
        /// No way chosen: nothing is relocated.
        /// </summary>
        unknown
    }
}
