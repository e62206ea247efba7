using System.Drawing;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// The object of an interval on a line's axis (e.g. a source the line is switched to): its
    /// id, colour, axis and line.
    /// </summary>
    public interface ISourceInfo : IMetaData
    {
        string UID { get; }
        Color BackgroundColor { get; set; }
        AxisInfo ParentAxis { get; }
        ILineObject ParentLine { get; set; }
    }
}
