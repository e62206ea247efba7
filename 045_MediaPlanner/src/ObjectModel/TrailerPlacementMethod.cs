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
        LastInBlock,

        /// <summary>
        /// No placement, the value read where the database gives none.
        /// </summary>
        Undefined = Unbound,
        Withinbreak = Unbound,
        BeforeFirstProductAfterLastProduct = Unbound,

        /// <summary>
        /// The first of the fixed positions in a block (first to last), which may clash.
        /// </summary>
        Static = FirstInBlock,
        AnotherBlock = FirstInBlock
    }
}
