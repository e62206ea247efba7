namespace MediaPlanner.Utilities
{
    /// <summary>
    /// Типы шорткатов
    /// </summary>
    [System.Serializable]
    public enum ShortCutType
    {
        /// <summary>
        /// Members have no explicit values, so each takes its position number starting at 0.
        /// Inserting a member anywhere but the end shifts the numbers of all members after it,
        /// which matters wherever these values are kept as numbers.
        /// </summary>
        SpotInsert,
        SpotDelete,
        SpotsDelete,
        ReplaceSpots,
        SpotPlay,
        MarkSpotAsExitState,
        MarkSpotAsUnExitState,
        MarkSpotAsCommonState,
        MarkSpotAsBonused,
        UnMarkSpotAsBonused,
        SetSpotToAllPositionInHour,
        SetSpotToAllPositionInDay,
        SetSpotToFirstPosition,
        SetSpotToSecondPosition,
        SetSpotToThirdPosition,
        SetSpotToLastPosition,
        HorizontalViewType1,
        HorizontalViewType2,
        HorizontalViewType3,
        HorizontalViewType4,
        SelectAllHorizontalSpots,
        ShowGridEmptyRows,
        ShowGridConflictRows,

        /// <summary>
        /// These five are the spot-insert context menu items; IsContextMenuShortCut lists the same
        /// set.
        /// </summary>
        InsertSpotFirst,
        InsertSpotSecond,
        InsertSpotThird,
        InsertSpotFourth,
        InsertSpotFifth
    }
}
