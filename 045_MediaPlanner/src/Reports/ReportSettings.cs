using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;
using Solrovan.Sys;

namespace MediaPlanner.Reports
{
    /// <summary>
    /// What ReportHelper builds: the report type (and template name for a custom report), the
    /// parameters object that supplies its data, and whether the parameters window is shown.
    /// </summary>
    public class ReportSettings
    {
        public IMediaPlannerComponent Component { get; set; }

        public ReportTypes ReportType { get; set; }

        /// <summary>
        /// Name of the template to use; empty takes the first template of the type.
        /// </summary>
        public string ReportName { get; set; }

        public IReportParams ReportParams { get; set; }

        public bool ShowReportView { get; set; }

        /// <summary>
        /// Asks the component for the right, which tells the user when it is refused.
        /// </summary>
        public bool CheckPermission(RIGHTS permission)
        {
            return Component.CheckPermission(permission, false);
        }
    }
}
