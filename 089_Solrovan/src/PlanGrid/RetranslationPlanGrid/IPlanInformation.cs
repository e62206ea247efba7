using System.Collections.Generic;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// What a plan is made of: the folder that keeps the plans, its axes, the objects of its lines
    /// by line type, and the check of a loaded line or interval (false, with a message or none,
    /// leaves it out of the plan).
    /// </summary>
    public interface IPlanInformation
    {
        string PlanStoreFolder { get; }
        List<AxisInfo> GetAxises();
        IMetaData CreateLineObject(string line_type);
        bool Validate(IMetaData obj, out string message);
    }
}
