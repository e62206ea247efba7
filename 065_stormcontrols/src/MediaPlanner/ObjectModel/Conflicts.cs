namespace MediaPlanner.ObjectModel
{
    /// <summary>
    /// Kinds of conflict the media planner finds when spots are placed (ConflictValue, and the
    /// planner's ConflictBlock). The members are the ones the planner names.
    /// </summary>
    public enum Conflicts
    {
        AttributeConflict,
        VoiceRepeatConflict,
        OneClientConflict,
        TwoSpotsWithFirstPositionInBlock,
        TwoSpotsWithSecondPositionInBlock,
        SeveralSpotsWithThirdPositionInBlock,
        SeveralSpotsWithLastPositionInBlock,
        SeveralSpotsInBlock,
        PhonogramBroadcastNotEqualsToBlockBroadcast,
        PhWithBroadcastInBlockWithoutBroadcast,
        PhWithoutBroadcastInBlockWithBroadcast,
        LengthOverflow,
        OutOfPackage,
        PhonogramFrequencyNotEqualsToChannelDefaultValue,
        PhLabelsExists,
        PhonogramDurationEqualsZero,
        FilenameAbsent,
        ProcessFailure,
        OverTime,
        ManyAdvertise,
        UnlinkedTrailer,
        AssignedToZeroPlan,
        InvalidTags,
        ShortingInPlan,
        ShortingInSeason,
        BlockShortage,
        BlockTag,
        Blocking,
        CommercialMatch
    }
}
