namespace storm.controls.planningGrid
{
    /// <summary>
    /// The text styles of spot identifiers in the planning grid (PlanningGrid.TrailerStyles). The
    /// second name of a value is the planner's spelling.
    /// </summary>
    public enum PlanningGridStyleSettings
    {
        /// <summary>A spot whose release is not set.</summary>
        UnknownTrailer,
        Default = UnknownTrailer,
        /// <summary>A released (confirmed) spot.</summary>
        ConfirmedTrailer,
        Released = ConfirmedTrailer,
        /// <summary>A spot set as not released.</summary>
        ProbationTrailer,
        NotReleased = ProbationTrailer,
        /// <summary>A bonus spot.</summary>
        BonusTrailer,
        BonusRelease = BonusTrailer,
        /// <summary>Seconds of a block holding the plan's own spots.</summary>
        MediaPlanTrailerInTimeState,
        SpotInTimeState = MediaPlanTrailerInTimeState
    }
}
