namespace storm.controls.planningGrid
{
    /// <summary>The cell source of a PlanningGrid: the media plan it shows and the grid.</summary>
    internal interface IMediaCellSource : ICellSource
    {
        IMediaPlanSource MediaPlan { get; }
        PlanningGrid Grid { get; }
    }
}
