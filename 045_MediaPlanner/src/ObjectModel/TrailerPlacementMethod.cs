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

        // The names 073's BPM export and 052's report give the placements.
        Default = Unbound, One = ClockBound, TwoSpliceInBlockEverywhere = FirstInBlock, TwoSpliceInProgram = SecondInBlock,
        TwoSpliceInProgramEverywhere = ThirdInBlock, TwoSpliceOnlyInNYC = LastInBlock,
        Upfront = FirstInBlock, UpfrontBetween = SecondInBlock, TrailerBetween = ThirdInBlock, Payback = LastInBlock,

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
