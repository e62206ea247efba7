namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Where a trailer is placed in a block.
    /// </summary>
    public enum TrailerPlacementMethod
    {
        Unbound,
        ClockBound,
        FirstInBlock,
        SecondInBlock,
        ThirdInBlock,
        LastInBlock
    }
}
