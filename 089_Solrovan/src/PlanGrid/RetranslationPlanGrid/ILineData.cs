namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// A plan line's object that makes the intervals of its axes: a new one for an axis type, or
    /// a copy of another interval moved onto this line.
    /// </summary>
    public interface ILineData : IMetaData
    {
        IMetaData CreateInterval(string axistype);
        IMetaData CreateInterval(IMetaData source);
    }
}
