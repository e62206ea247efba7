using System;

namespace Solrovan.PlanGrid.RetranslationPlanGrid
{
    /// <summary>
    /// The object of a plan line: its id (the key of the line in a plan day) and its line type.
    /// </summary>
    public interface ILineObject : ILineData, ICloneable
    {
        string UID { get; }
        LineTypeInfo TypeInfo { get; }
    }
}
