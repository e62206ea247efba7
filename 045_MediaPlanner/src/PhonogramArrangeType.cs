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
        unknown = -1
    }
}
