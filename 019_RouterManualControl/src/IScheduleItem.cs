using System;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A done or pending item of the matrix schedule.
    /// </summary>
    public interface IScheduleItem : ICustomItem, IDefaultItemLoadEvent
    {
        string Description { get; set; }
        DateTime StartTime { get; set; }
        ExecResult ExecResult { get; set; }
        string TemplateId { get; set; }
        string TemplateActionId { get; set; }
        string ModifierId { get; set; }
        ITaskAction Action { get; set; }
        ExecType ExecType { get; }
    }
}
