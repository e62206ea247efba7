namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// The editor of an interval's object.
    /// </summary>
    public interface IMetadataControl
    {
        IntervalData Interval { get; set; }
    }
}
