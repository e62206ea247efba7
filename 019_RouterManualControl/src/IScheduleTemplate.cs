using System;
using System.Collections.Generic;
using MatrixTypes;

namespace RouterManualControl
{
    /// <summary>
    /// A schedule template of the matrix.
    /// </summary>
    public interface IScheduleTemplate : ICustomItem, IDefaultItemLoadEvent
    {
        string Description { get; set; }
        DateTime StartDate { get; set; }
        DateTime? EndDate { get; set; }
        TemplateType TemplateType { get; set; }
        bool IsActive { get; set; }
        List<ITaskAction> Actions { get; set; }
        DayType ActiveWeekDays { get; set; }
    }
}
