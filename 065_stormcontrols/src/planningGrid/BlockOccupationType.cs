namespace storm.controls.planningGrid
{
    /// <summary>
    /// What an ad block cell shows. The other names of a value are the spellings of the planner's
    /// forms.
    /// </summary>
    public enum BlockOccupationType
    {
        /// <summary>The identifiers of the plan's spots, counting every plan's spots for the fill.</summary>
        OccupationEmpty = 0,
        None = OccupationEmpty,
        BlockOccupancy = OccupationEmpty,
        PhotobreakPassability = OccupationEmpty,
        Block = OccupationEmpty,
        /// <summary>Seconds taken in the block.</summary>
        OccupiedSeconds = 1,
        Occupied = OccupiedSeconds,
        Occupant = OccupiedSeconds,
        FillSeconds = OccupiedSeconds,
        Duration = OccupiedSeconds,
        /// <summary>Seconds left in the block.</summary>
        FreeSeconds = 2,
        Free = FreeSeconds,
        FreeDuration = FreeSeconds,
        /// <summary>The identifiers of the plan's spots, counting only this plan's spots.</summary>
        OnlyCurrentSpots = 3,
        Medicaplan = OnlyCurrentSpots,
        Interruption = OnlyCurrentSpots,
        FreeState = OnlyCurrentSpots
    }
}
