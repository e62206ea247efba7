namespace storm.controls.planningGrid
{
    /// <summary>Reports a change of one ad block of an IMediaPlanSource.</summary>
    public delegate void MediaBlockEventHandler(object sender, MediaBlockEventArgs e);
}
