namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// Gives the editor of an interval.
    /// </summary>
    public interface IEditionData
    {
        IMetadataControl GetControl(IntervalData interval);
    }
}
