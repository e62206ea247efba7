using System;
using System.Collections.Generic;
using MediaPlanner.ObjectModel;

namespace MediaPlanner.Reports
{
    // TODO(045): skeleton written from its callers (kind, namespace, constructors); members still to add.
    public class ExtendedReport : IReportParams
    {
        public ExtendedReport(MediaPlannerControl component, ReportTypes reportType)
        {
            // TODO(045)
        }

        // TODO(045): IReportParams
        public string GetValue(string key)
        {
            return null; // TODO(045)
        }

        public Dictionary<string, System.Xml.XmlDocument> GetTable()
        {
            return null; // TODO(045)
        }

        public void UpdateWindowParams(Report report)
        {
            // TODO(045)
        }

        public bool IsDevided
        {
            get { return false; } // TODO(045)
        }

        public string ReportName
        {
            get { return null; } // TODO(045)
        }
    }
}
